// Stand-in for the NGUI pack: its label, its random helper and the inventory example's item,
// database and equipment classes, with the members the scripts use.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : Component
{
	public string text = "";
}

public static class NGUITools
{
	/// <summary>Both ends are included.</summary>
	public static int RandomRange(int min, int max)
	{
		return Random.Range(min, max + 1);
	}
}

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body }

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvGameItem
{
	public enum Quality { Ruined, Broken, Cracked, Worn, Plain, Sound, Fine, Good, Superb, Rare, Epic, Mythic }

	public int id;
	public InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}
}

public class InvDatabase : MonoBehaviour
{
	/// <summary>The enabled databases.</summary>
	public static List<InvDatabase> list = new List<InvDatabase>();
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id == id)
					return item;
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	/// <summary>One place per InvBaseItem.Slot.</summary>
	public InvGameItem[] equippedItems = new InvGameItem[4];

	/// <summary>Puts the item into its base item's slot and returns the item it replaced.</summary>
	public InvGameItem Equip(InvGameItem item)
	{
		int slot = (int)item.baseItem.slot;
		InvGameItem replaced = equippedItems[slot];
		equippedItems[slot] = item;
		return replaced;
	}
}

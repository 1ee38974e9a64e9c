using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This component demonstrates how to randomly equip a new item each time the target object is clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Only the first database is used; an empty item list does nothing.
		List<InvBaseItem> list = InvDatabase.list[0].items;
		if (list.Count == 0) return;

		int maxQualities = 12;

		// Pick a random index
		int index = Random.Range(0, list.Count);

		// Choose an item using the random index
		InvBaseItem bi = list[index];

		// Create a new item
		InvGameItem item = new InvGameItem(bi.id, bi);

		// Random quality and item level is always nice
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQualities);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

		// Finally, equip this item
		equipment.Equip(item);
	}
}

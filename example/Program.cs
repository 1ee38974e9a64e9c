// The start: does the engine's part for the scripts. It builds the game's scene in code, delivers a
// player's clicks typed as commands, one a line, runs a frame after each and prints the screen.
// The command line lists the item ids for EquipItems.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the scene that Build makes in static fields, so that Do, Print and the tests all reach the
/// same objects. Each Build replaces every one of them.
/// </summary>
public static class Program
{
	/// <summary>
	/// Seconds of game time per frame. The wait command turns seconds into frames with it, so wait
	/// 1.5 runs 15 frames plus the one frame that every command runs.
	/// </summary>
	public const float FrameLength = 0.1f;
	/// <summary>Rounds the sniper rifle loads from its reserve at a time.</summary>
	public const int Magazine = 5;
	public static GameObject Game;
	public static MissionManagement Mission;
	public static GameObject Equipment;
	/// <summary>
	/// The equipment line that Print showed last. Print shows the line again only when it changes.
	/// Build clears it, so a new scene's first Print shows any item that is already equipped.
	/// </summary>
	static string shownEquipment = "";

	/// <summary>
	/// Panels start inactive; Build passes true only for the main menu, which is the screen the
	/// first Print shows.
	/// </summary>
	static GameObject Panel(string name, bool active = false)
	{
		GameObject panel = new GameObject(name);
		panel.SetActive(active);
		return panel;
	}

	static Text Label(string name)
	{
		return new GameObject(name).AddComponent<Text>();
	}

	/// <summary>
	/// Every enemy carries an FSM named AIFSM. Describe reads its events and the tests look it up
	/// by that name.
	/// </summary>
	static GameObject Enemy(string name)
	{
		GameObject enemy = new GameObject(name);
		enemy.AddComponent<PlayMakerFSM>().FsmName = "AIFSM";
		return enemy;
	}

	/// <summary>Builds the game's scene, as the scene file would hold it.</summary>
	public static void Build(params int[] itemIDs)
	{
		// Drops the previous scene's objects and pending calls, so that a second Build, as each
		// test does, starts empty. Each GameObject made after this point registers itself with the
		// loop.
		EngineLoop.NewScene();
		Game = new GameObject("Game");
		// Game holds only MissionManagement, so each message that Do sends to Game lands on it.
		MissionManagement m = Mission = Game.AddComponent<MissionManagement>();
		m.mainmenu = Panel("MainMenu", true);
		m.missionselect = Panel("MissionSelect");
		m.pausePanel = Panel("Pause");
		m.successPanel = Panel("Success");
		m.failPanel = Panel("Fail");
		m.resultPanel = Panel("Result");
		m.top_panel = Panel("Top");
		m.exitPanel = Panel("Exit");
		m.nextbutton = new GameObject("Next");
		m.ExhibitionCamera = Panel("ExhibitionCamera");
		m.MissionBriefUI = Panel("MissionBrief");
		// The briefing panel carries the Animator whose IsMI flags Print reads and the UILabel
		// whose text Print shows.
		m.MissionBriefUI.AddComponent<Animator>();
		m.MissionBriefUI.AddComponent<ChangeAnimation>().BriefUI = m.MissionBriefUI.AddComponent<UILabel>();

		m.Player = new GameObject("Player");
		m.Player.AddComponent<CharacterController>();
		// Guns[0] is the sniper rifle that the fire command uses; Guns[1] is the pistol.
		m.Player.AddComponent<GunHanddle>().Guns = new[] { new GameObject("SniperRifle").AddComponent<Gun>(), new GameObject("Pistol").AddComponent<Gun>() };
		Camera fpsCamera = new GameObject("FPSCamera").AddComponent<Camera>();
		fpsCamera.gameObject.AddComponent<AudioListener>();
		m.Player.AddComponent<FPSController>().FPSCamera = fpsCamera;
		m.Player.AddComponent<FPSInputController>();
		m.Player.AddComponent<FPSStatus>();
		m.Player.AddComponent<TouchController>().touchZones = new[] { new TouchZone(), new TouchZone(), new TouchZone() };
		m.ActionCamera = new GameObject("ActionCamera");
		m.ActionCamera.AddComponent<AS_ActionCamera>();
		m.GunViewCamera = new GameObject("GunViewCamera").AddComponent<Camera>();
		// Ten positions spaced 100 apart on x. For example, SniperPos[1] sits at (100, 20, 0).
		m.SniperPos = new Transform[10];
		for (int i = 0; i < 10; i++)
		{
			m.SniperPos[i] = new GameObject("SniperPos" + (i + 1)).transform;
			m.SniperPos[i].position = new Vector3(100 * i, 20, 0);
		}

		m.LeftSniperBullet_Text = Label("Bullets");
		m.LeftGunBullet_Text = Label("PistolBullets");
		m.Display_text = Label("Message");
		m.LeftMissionTime = Label("Time");
		m.LeftEnemy = Label("Enemies");
		m.GameScore_text = Label("Score");
		m.headshotcount_ui = Label("HeadShots");
		m.bodyshotcount_ui = Label("BodyShots");
		m.leftammo_ui = Label("AmmoLeft");
		m.lefttime_ui = Label("TimeLeft");
		m.Score_ui = Label("ResultScore");
		// The order matters: indexes 0 and 1 are sound on and off, 2 and 3 are music on and off.
		// Both buttons start on their "on" sprite.
		m.sprites = new[] { "sound on", "sound off", "music on", "music off" }.Select(n => new Sprite { name = n }).ToArray();
		m.soundbuttonImage = new GameObject("SoundButton").AddComponent<Image>();
		m.soundbuttonImage.sprite = m.sprites[0];
		m.musicbuttonImage = new GameObject("MusicButton").AddComponent<Image>();
		m.musicbuttonImage.sprite = m.sprites[2];
		// Lock1 to Lock10. Print lists the active ones as locked mission numbers, counting from 1.
		m.LockSprites = Enumerable.Range(1, 10).Select(i => new GameObject("Lock" + i)).ToArray();
		m.googleAnalytics = new GameObject("Analytics").AddComponent<GoogleAnalyticsV3>();
		// Stays empty until a mission spawns its enemies; Print lists enemies only when there are
		// some.
		m.Enemies = new GameObject[0];

		// Enemy prefabs per mission; mission 1's six are the collapsing targets, and mission 3
		// takes four more from the scene by their tag.
		int[] counts = { 6, 2, 1, 4, 5, 3, 3, 1, 1, 1 };
		for (int i = 0; i < 10; i++)
		{
			int mission = i + 1;
			// Reflection stores each array in the public field mission1 to mission10, so those
			// field names must match; GetField would give null otherwise, and SetValue would
			// throw. For example, counts[3] = 4 fills mission4 with M4Enemy1 to M4Enemy4.
			typeof(MissionManagement).GetField("mission" + mission).SetValue(m, Enumerable.Range(1, counts[i]).Select(k => Enemy("M" + mission + "Enemy" + k)).ToArray());
		}
		// These four soldiers stay in the scene, tagged Mission3, and belong to no mission array.
		for (int k = 1; k <= 4; k++)
			Enemy("M3Soldier" + k).tag = "Mission3";
		// The first mission-4 enemy gets a second FSM, disabled and named SetCanBool, and the
		// second enemy gets an Animator; Describe reports both.
		PlayMakerFSM canAttack = m.mission4[0].AddComponent<PlayMakerFSM>();
		canAttack.FsmName = "SetCanBool";
		canAttack.enabled = false;
		m.mission4[1].AddComponent<Animator>();

		// Only ids 10, 11 and 12 resolve in this database. The ids from the command line go to
		// EquipItems.
		InvDatabase db = new GameObject("ItemDatabase").AddComponent<InvDatabase>();
		db.items.Add(new InvBaseItem { id = 10, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 1, maxItemLevel = 5 });
		db.items.Add(new InvBaseItem { id = 11, name = "Shield", slot = InvBaseItem.Slot.Shield, minItemLevel = 3, maxItemLevel = 8 });
		db.items.Add(new InvBaseItem { id = 12, name = "Armor", slot = InvBaseItem.Slot.Body, minItemLevel = 5, maxItemLevel = 10 });
		Equipment = new GameObject("Equipment");
		InvEquipment equipment = Equipment.AddComponent<InvEquipment>();
		Equipment.AddComponent<EquipItems>().itemIDs = itemIDs;
		Equipment.AddComponent<EquipRandomItem>().equipment = equipment;
		shownEquipment = "";
	}

	/// <summary>Runs one command as the engine delivers a click, then one frame.</summary>
	public static void Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// An empty line sends nothing but still runs the frame at the end.
		if (words.Length == 0) {}
		else if (words[0] == "kill")
			Game.SendMessage("DeadResult", new DeadEnemyResult { shootstate = words.Length > 1 && words[1] == "head" });
		else if (words[0] == "fire")
		{
			// Acts as the gun kit does. When no round is loaded, up to Magazine rounds move from
			// Clip: Clip 7 loads 5 and leaves 2, and the next reload loads those 2. AIactionStart
			// is sent only when a round was loaded; a disabled rifle does nothing.
			Gun sniper = Mission.Player.GetComponent<GunHanddle>().Guns[0];
			if (sniper.enabled && sniper.AmmoIn == 0)
			{
				sniper.AmmoIn = Math.Min(Magazine, sniper.Clip);
				sniper.Clip -= sniper.AmmoIn;
			}
			if (sniper.enabled && sniper.AmmoIn > 0)
			{
				sniper.AmmoIn--;
				Game.SendMessage("AIactionStart");
			}
		}
		else if (words[0] == "click")
			Equipment.SendMessage("OnClick");
		else if (words[0] == "wait")
		{
			// wait 1.5 gives Round(1.5 / 0.1) = 15 frames, and the frame after the branches adds
			// one more. A value under 0.05 runs no extra frame.
			for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameLength); i > 0; i--)
				EngineLoop.Frame(FrameLength);
		}
		else if (words.Length > 1)
		{
			// Any other word with an argument becomes a message to Game. An integer goes as an int
			// and anything else as a float, so OnMissionSelect 3 passes 3 and OtherCanAttack 1.5
			// passes 1.5f.
			int number;
			Game.SendMessage(words[0], int.TryParse(words[1], out number) ? (object)number : float.Parse(words[1], CultureInfo.InvariantCulture));
		}
		else
			Game.SendMessage(words[0]);
		// Every command ends with one frame, including wait and commands no script receives.
		EngineLoop.Frame(FrameLength);
	}

	static void Print()
	{
		MissionManagement m = Mission;
		// Shown panels are listed in this order; the result panel and the cameras are not printed.
		GameObject[] panels = { m.mainmenu, m.missionselect, m.MissionBriefUI, m.top_panel, m.pausePanel, m.successPanel, m.failPanel, m.exitPanel };
		Console.WriteLine("screen: " + string.Join(" ", panels.Where(p => p.activeSelf).Select(p => p.name)));
		if (m.mainmenu.activeSelf || m.pausePanel.activeSelf)
			Console.WriteLine("  " + m.soundbuttonImage.sprite.name + " (volume " + AudioListener.volume + "), " + m.musicbuttonImage.sprite.name);
		if (m.missionselect.activeSelf)
			Console.WriteLine("  locked: " + string.Join(" ", Enumerable.Range(0, 10).Where(i => m.LockSprites[i].activeSelf).Select(i => i + 1)));
		if (m.MissionBriefUI.activeSelf)
		{
			Animator animator = m.MissionBriefUI.GetComponent<Animator>();
			// Names the IsMI flags that are set, such as IsMI4 after the fourth mission is chosen,
			// then the briefing text with its line breaks removed.
			Console.WriteLine("  " + string.Join(" ", Enumerable.Range(1, 10).Select(i => "IsMI" + i).Where(animator.GetBool)) + ": " + m.MissionBriefUI.GetComponent<UILabel>().text.Replace("\n", ""));
		}
		if (m.top_panel.activeSelf)
			Console.WriteLine("  time " + m.LeftMissionTime.text + "  enemies " + m.LeftEnemy.text + "  score " + m.GameScore_text.text + "  bullets " + m.LeftSniperBullet_Text.text);
		if (m.Display_text.text != "")
			Console.WriteLine("  message: " + m.Display_text.text.Replace("\n", ""));
		if (m.successPanel.activeSelf || m.failPanel.activeSelf)
			Console.WriteLine("  head shots " + m.headshotcount_ui.text + "  body shots " + m.bodyshotcount_ui.text + "  ammo " + m.leftammo_ui.text + "  time " + m.lefttime_ui.text + "  score " + m.Score_ui.text + (m.nextbutton.activeSelf ? "  [Next]" : ""));
		if (m.Enemies.Length > 0)
			Console.WriteLine("  enemies: " + string.Join(" | ", m.Enemies.Select(Describe)));
		// Empty slots are skipped, so only equipped items appear.
		string equipped = string.Join(", ", Equipment.GetComponent<InvEquipment>().equippedItems.Where(e => e != null).Select(e => e.baseItem.name + " id " + e.id + " " + e.quality + " level " + e.itemLevel));
		if (equipped != shownEquipment)
			Console.WriteLine("  equipped: " + equipped);
		shownEquipment = equipped;
	}

	static string Describe(GameObject enemy)
	{
		// A null slot prints as "-". A destroyed enemy is still a reference, so the bool check
		// after the null check is what catches it.
		if (enemy == null)
			return "-";
		if (!enemy)
			return enemy.name + " destroyed";
		// A rotation.w below 1 means the enemy has turned away from identity, as the first-stage
		// targets do.
		string text = enemy.name + (enemy.activeSelf ? "" : " hidden") + (enemy.transform.rotation.w < 1 ? " turned" : "");
		PlayMakerFSM ai = enemy.GetPlayMakerFsmByName("AIFSM"), canAttack = enemy.GetPlayMakerFsmByName("SetCanBool");
		Animator animator = enemy.GetComponent<Animator>();
		// Every enemy made by Enemy, and each copy of one, carries an AIFSM, so ai is looked up
		// without a null check.
		if (ai.events != null)
			text += " " + string.Join("+", ai.events);
		if (canAttack != null && canAttack.enabled)
			text += " SetCanBool on";
		if (animator != null && animator.GetFloat("Speed") != 0)
			text += " Speed " + animator.GetFloat("Speed");
		return text;
	}

	static void Main(string[] args)
	{
		// Each argument must parse as an int, or startup throws. The first frame runs Start before
		// anything is printed.
		Build(args.Select(int.Parse).ToArray());
		EngineLoop.Frame(FrameLength);
		Print();
		string line;
		// Stops at the end of input, or once Application.Quit has set quitRequested, as onExitYes
		// does.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			// When input comes from a file, each command is echoed so that the printed transcript
			// shows it.
			if (Console.IsInputRedirected)
				Console.WriteLine("> " + line);
			Do(line);
			Print();
		}
	}
}

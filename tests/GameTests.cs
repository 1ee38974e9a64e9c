/*
 * Plays the game through Program.Do exactly as the console would, then checks panels, labels,
 * enemies, GlobalInfo state and saved PlayerPrefs. Every test shares static state: the scene in
 * Program, MainGameInfo, EngineLoop's lists and the PlayerPrefs file. For that reason parallel
 * runs are disabled, and the constructor resets all of them. Output swaps Console.Out so that logs
 * and analytics lines can be checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Info = GlobalInfo.MainGameInfo;
using Level = GlobalInfo.GameLevel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh: the example's scene, no saved progress, the shared state as at
// launch, and the first frame.
public class GameTests
{
	/// <summary>
	/// A shortcut to the MissionManagement that the latest Build made.
	/// </summary>
	static MissionManagement M { get { return Program.Mission; } }

	public GameTests()
	{
		// With the file gone, PlayerPrefs.GetInt gives its defaults, so progress saved by an
		// earlier test cannot unlock missions here.
		File.Delete(PlayerPrefs.file);
		Start();
	}

	static void Start(params int[] itemIDs)
	{
		// Reflection resets every MainGameInfo field to its type's default (0, false, FirstStage),
		// and the next line restores the three flags that start true. A new field with another
		// launch value has to be set there as well.
		foreach (FieldInfo field in typeof(Info).GetFields())
			field.SetValue(null, Activator.CreateInstance(field.FieldType));
		Info.missionend = Info.soundFlag = Info.musicFlag = true;
		Program.Build(itemIDs);
		// This first frame runs Start on the scene's behaviours, as Main does before its first
		// Print.
		EngineLoop.Frame(Program.FrameLength);
	}

	static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Program.Do(line);
	}

	static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// The finally block puts the console back even when the action throws, so later tests
		// still write to the real output.
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	[Fact]
	public void PlayShowsMissionSelectAndBothBacksReturn()
	{
		Do("MainMenuPlayButtonRelease");
		Assert.True(M.missionselect.activeSelf);
		Assert.False(M.mainmenu.activeSelf);
		Do("onBackPress");
		Assert.True(M.mainmenu.activeSelf);
		Assert.False(M.missionselect.activeSelf);
		Do("MainMenuPlayButtonRelease", "OnMissionSelectBackButton");
		Assert.True(M.mainmenu.activeSelf);
		Assert.False(M.missionselect.activeSelf);
	}

	[Fact]
	public void SelectingAMissionShowsItsBriefingSpawnsItsEnemiesAndLogsTheScreen()
	{
		// OnMissionSelect takes a zero-based index: 3 selects ForthStage, the IsMI4 briefing and
		// clones of mission4's four prefabs.
		string log = Output(() => Do("MainMenuPlayButtonRelease", "OnMissionSelect 3"));
		Assert.Contains("Level_4", log);
		Assert.Equal(Level.ForthStage, Info.currentLevel);
		Assert.True(M.MissionBriefUI.activeSelf);
		Assert.StartsWith("4 soldiers are protecting", M.MissionBriefUI.GetComponent<UILabel>().text);
		Assert.True(M.MissionBriefUI.GetComponent<Animator>().GetBool("IsMI4"));
		Assert.Equal(new[] { "M4Enemy1(Clone)", "M4Enemy2(Clone)", "M4Enemy3(Clone)", "M4Enemy4(Clone)" }, M.Enemies.Select(e => e.name));
	}

	[Fact]
	public void PlayClosesTheBriefingAndStartsTheMissionAtItsSniperPosition()
	{
		// Index 1 is the second mission. Its enemies appear only after play, and it starts at
		// SniperPos[1].
		Do("OnMissionSelect 1");
		Assert.Empty(M.Enemies);
		Do("ScenePlayButtonRelease");
		Assert.False(M.MissionBriefUI.activeSelf);
		Assert.False(M.MissionBriefUI.GetComponent<Animator>().GetBool("IsMI2"));
		Assert.Equal(2, M.Enemies.Length);
		Assert.Equal(M.SniperPos[1].position, M.Player.transform.position);
		Assert.True(M.Player.GetComponent<CharacterController>().enabled);
		Assert.True(M.top_panel.activeSelf);
		Assert.Equal("2/2", M.LeftSniperBullet_Text.text);
		Assert.Equal("2", M.LeftEnemy.text);
		Assert.Equal("39", M.LeftMissionTime.text);
		Assert.False(Info.missionend);
	}

	[Fact]
	public void TheThirdMissionJoinsItsSpawnedEnemyWithTheTaggedSoldiersAtStart()
	{
		Do("OnMissionSelect 2");
		Assert.Empty(M.Enemies);
		Do("ScenePlayButtonRelease");
		// Enemies[0] is the spawned prefab; the next four are the scene soldiers tagged Mission3.
		Assert.Equal("M3Enemy1(Clone)", M.Enemies[0].name);
		Assert.Equal(new[] { "Mission3", "Mission3", "Mission3", "Mission3" }, M.Enemies.Skip(1).Select(e => e.tag));
	}

	[Fact]
	public void TheClockCountsDownAndTimeOutFailsTheMission()
	{
		// Each Do adds its own frame, so after play and wait 4 about 4.2 s of frames have run, and
		// the label then reads 10.
		Do("OnMissionSelect 0", "ScenePlayButtonRelease", "wait 4");
		Assert.Equal("10", M.LeftMissionTime.text);
		// Time Out shows first, and the fail panel opens only about 2 s later, which is why the
		// last wait is needed.
		Do("wait 11");
		Assert.Equal("Time Out", M.Display_text.text);
		Assert.False(M.failPanel.activeSelf);
		Do("wait 2");
		Assert.True(M.failPanel.activeSelf);
	}

	[Fact]
	public void KillsScoreAndTheLastEndsInSuccessWithTheEndBonus()
	{
		// A head shot scores 100 here, and the remaining body shot brings the total to 150 before
		// the end bonus.
		Do("OnMissionSelect 1", "ScenePlayButtonRelease", "kill head");
		Assert.Equal("100", M.GameScore_text.text);
		Assert.Equal("1", M.LeftEnemy.text);
		Do("kill body");
		Assert.Equal("Good job", M.Display_text.text);
		Assert.Equal("1", M.headshotcount_ui.text);
		Assert.Equal("1", M.bodyshotcount_ui.text);
		Assert.Equal("2", M.leftammo_ui.text);
		// 10 per bullet left, 5 per second left.
		Assert.Equal((150 + (int)(2 * 10 + Info.missiontime * 5f)).ToString(), M.Score_ui.text);
		Assert.False(M.successPanel.activeSelf);
		Do("wait 2");
		Assert.True(M.successPanel.activeSelf);
		// A win moves currentLevel from SecondStage to ThirdStage and saves 2 as EasternmaxLevel.
		Assert.Equal(Level.ThirdStage, Info.currentLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("EasternmaxLevel"));
	}

	[Fact]
	public void TheFirstShotWakesEveryEnemyAndAnEmptyClipFailsWithEnemiesLeft()
	{
		Do("OnMissionSelect 1", "ScenePlayButtonRelease", "fire");
		// The first shot gives each enemy's AIFSM SetActionStart and then toSoldierBehaviour, in
		// that order.
		Assert.All(M.Enemies, e => Assert.Equal(new[] { "SetActionStart", "toSoldierBehaviour" }, e.GetPlayMakerFsmByName("AIFSM").events));
		// The second fire empties the rifle; Out of Ammo shows after about 2 s of frames, not
		// after 1.5.
		Do("fire", "wait 1.5");
		Assert.Equal("", M.Display_text.text);
		Do("wait 0.5");
		Assert.Equal("Out of Ammo", M.Display_text.text);
		// Rounds loaded from the reserve still count.
		Do("OnMissionSelect 4", "ScenePlayButtonRelease", "fire", "fire", "wait 2");
		Assert.False(Info.missionend);
	}

	[Fact]
	public void AnEmptyClipWithNoEnemyLeftIsSuccessAndAMissionEndStopsThePendingCheck()
	{
		Do("OnMissionSelect 0", "ScenePlayButtonRelease", "fire", "TargetCollapsedResult 0", "AIactionStart", "wait 2");
		Assert.Equal("Good job", M.Display_text.text);
		// ProcessGame 10 ends the mission while its ammo check is still pending. After replay and
		// play, that old check must not end the new mission.
		Do("OnMissionSelect 1", "ScenePlayButtonRelease", "fire", "fire", "ProcessGame 10", "RePlayButtonPress", "ScenePlayButtonRelease", "wait 2");
		Assert.False(Info.missionend);
	}

	[Fact]
	public void FirstStageTargetsTurnOnceTheFirstGroupIsDownAndTheSecondGroupEndsIt()
	{
		// A turn of -80 degrees about x, expected on targets 4 to 6 once the first three are down
		// and kept after the last one falls.
		Quaternion turned = Quaternion.AngleAxis(-80, new Vector3(1, 0, 0));
		Do("OnMissionSelect 0", "ScenePlayButtonRelease", "TargetCollapsedResult 0", "TargetCollapsedResult 1");
		Assert.Equal(Quaternion.identity, M.Enemies[3].transform.rotation);
		Do("TargetCollapsedResult 2");
		// Three collapsed targets give 150, which is 50 each.
		Assert.Equal("150", M.GameScore_text.text);
		Assert.All(M.Enemies.Skip(3), e => Assert.Equal(turned, e.transform.rotation));
		Do("TargetCollapsedResult 3", "TargetCollapsedResult 4");
		Assert.Equal("", M.Display_text.text);
		Do("TargetCollapsedResult 5");
		Assert.Equal("Good job", M.Display_text.text);
		Assert.All(M.Enemies.Skip(3), e => Assert.Equal(turned, e.transform.rotation));
	}

	[Fact]
	public void TargetsAndOtherCanAttackDoNothingInOtherStages()
	{
		// In the second mission, TargetCollapsedResult changes neither the enemy count nor the
		// score, and OtherCanAttack prints nothing.
		Do("OnMissionSelect 1", "ScenePlayButtonRelease", "TargetCollapsedResult 0");
		Assert.Equal("2", M.LeftEnemy.text);
		Assert.Equal("0", M.GameScore_text.text);
		Assert.Equal("", Output(() => Do("OtherCanAttack 1")));
	}

	[Fact]
	public void OtherCanAttackLetsTheFourthStageEnemiesAttackOnce()
	{
		// The float becomes the second enemy's animator Speed, and the first enemy's SetCanBool
		// FSM is enabled. A second call with 3 leaves Speed at 1.5.
		Do("OnMissionSelect 3", "ScenePlayButtonRelease", "OtherCanAttack 1.5");
		Assert.True(M.Enemies[0].GetPlayMakerFsmByName("SetCanBool").enabled);
		Assert.Equal(1.5f, M.Enemies[1].GetComponent<Animator>().GetFloat("Speed"));
		Do("OtherCanAttack 3");
		Assert.Equal(1.5f, M.Enemies[1].GetComponent<Animator>().GetFloat("Speed"));
	}

	[Fact]
	public void ProcessGameFromOtherCallersEndsTheMissionOnlyOnce()
	{
		// 10 is fail_playerdead in MissionEndState. The later 7, success_cleared, changes neither
		// the message nor the score, and only the fail panel opens.
		Do("OnMissionSelect 0", "ScenePlayButtonRelease", "ProcessGame 10");
		Assert.Equal("Failed", M.Display_text.text);
		string score = M.Score_ui.text;
		Do("ProcessGame 7");
		Assert.Equal("Failed", M.Display_text.text);
		Assert.Equal(score, M.Score_ui.text);
		Do("wait 2");
		Assert.True(M.failPanel.activeSelf);
		Assert.False(M.successPanel.activeSelf);
	}

	[Fact]
	public void PauseStopsTheClockAndResumeRestartsIt()
	{
		// Pausing deactivates the Player, and 5 s of waiting leave the time label as it was. After
		// resume, wait 1 runs 11 frames, which take it down by exactly 1.
		Do("OnMissionSelect 0", "ScenePlayButtonRelease", "wait 2", "PauseButtonPress");
		Assert.True(M.pausePanel.activeSelf);
		Assert.False(M.Player.activeSelf);
		string left = M.LeftMissionTime.text;
		Do("wait 5");
		Assert.Equal(left, M.LeftMissionTime.text);
		Do("ResumeButtonPress", "wait 1");
		Assert.True(M.top_panel.activeSelf);
		Assert.Equal((int.Parse(left) - 1).ToString(), M.LeftMissionTime.text);
	}

	[Fact]
	public void NextGoesOnReplayReplaysTheWonMissionAndHomeDestroysTheEnemies()
	{
		// 7 ends the fifth mission in success, so Next shows and leads to the sixth mission's
		// briefing. Replay after a win stays on SixthStage.
		Do("OnMissionSelect 4", "ScenePlayButtonRelease", "ProcessGame 7", "wait 2");
		Assert.True(M.nextbutton.activeSelf);
		Do("OnNextButtonReleased");
		Assert.Equal(Level.SixthStage, Info.currentLevel);
		Assert.True(M.MissionBriefUI.GetComponent<Animator>().GetBool("IsMI6"));
		Do("ScenePlayButtonRelease", "ProcessGame 7", "wait 2", "RePlayButtonPress");
		Assert.Equal(Level.SixthStage, Info.currentLevel);
		GameObject[] spawned = M.Enemies;
		Do("OnHomeButtonRelease");
		Assert.True(M.mainmenu.activeSelf);
		// Assert.False(e) uses UnityEngine.Object's bool conversion, which is true only for a live
		// object, so every spawned enemy must have been destroyed.
		Assert.All(spawned, e => Assert.False(e));
	}

	[Fact]
	public void ALossReplaysTheSameMissionAndTheTenthHidesNextAndDoesNotAdvance()
	{
		// 8 is time_over, and replay after it keeps FifthStage. The tenth mission hides Next, and
		// winning it leaves currentLevel at tenthStage.
		Do("OnMissionSelect 4", "ScenePlayButtonRelease", "ProcessGame 8", "wait 2", "RePlayButtonPress");
		Assert.Equal(Level.FifthStage, Info.currentLevel);
		Do("OnMissionSelect 9", "ScenePlayButtonRelease");
		Assert.False(M.nextbutton.activeSelf);
		Do("kill head", "wait 2");
		Assert.Equal(Level.tenthStage, Info.currentLevel);
		Do("RePlayButtonPress");
		Assert.Equal(Level.tenthStage, Info.currentLevel);
	}

	[Fact]
	public void WinningUnlocksTheNextMissionAndTheNextStartReadsItBack()
	{
		// With no saved progress, only mission 1's lock is hidden. Start rebuilds the scene
		// without deleting the file, so the unlock saved by the win is read back.
		Assert.False(M.LockSprites[0].activeSelf);
		Assert.True(M.LockSprites[1].activeSelf);
		Do("OnMissionSelect 0", "ScenePlayButtonRelease", "ProcessGame 7", "wait 2");
		Assert.False(M.LockSprites[1].activeSelf);
		Start();
		Assert.False(M.LockSprites[1].activeSelf);
		Assert.True(M.LockSprites[2].activeSelf);
	}

	[Fact]
	public void ExitAsksNoReturnsAndYesQuits()
	{
		Do("onExitPress");
		Assert.True(M.exitPanel.activeSelf);
		Assert.False(M.mainmenu.activeSelf);
		Do("onExitNo");
		Assert.True(M.mainmenu.activeSelf);
		Assert.False(M.exitPanel.activeSelf);
		Assert.False(Application.quitRequested);
		// onExitYes only sets Application.quitRequested; the process keeps going, and it is Main's
		// loop that stops on it.
		Do("onExitYes");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void MoreAndRateOpenTheStore()
	{
		// OpenURL prints "open" and the address, so the captured log holds both store addresses.
		string log = Output(() => Do("onMoreButtonRelease", "onRateButtonRelease"));
		Assert.Contains("open https://play.google.com/store/apps/developer?id=Sample+Game+Studio", log);
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.sniper.game", log);
	}

	[Fact]
	public void SoundAndMusicTogglesSwitchTheirSpritesAndTheVolume()
	{
		// Sound off sets AudioListener.volume to 0 and sound on sets it back to 1; the music
		// toggle only swaps its sprite.
		Do("onSoundButtonRelease", "onMusicButtonRelease");
		Assert.Same(M.sprites[1], M.soundbuttonImage.sprite);
		Assert.Equal(0, AudioListener.volume);
		Assert.Same(M.sprites[3], M.musicbuttonImage.sprite);
		Do("onSoundButtonRelease", "onMusicButtonRelease");
		Assert.Same(M.sprites[0], M.soundbuttonImage.sprite);
		Assert.Equal(1, AudioListener.volume);
		Assert.Same(M.sprites[2], M.musicbuttonImage.sprite);
	}

	[Fact]
	public void EquipItemsEquipsTheKnownIdsWarnsForTheOthersAndGoes()
	{
		// Of 10, 99 and 12, only 99 is not in the database and draws the warning. The other two
		// are equipped with levels inside their base item's range, and EquipItems is gone from the
		// object afterwards.
		Assert.Contains("Can't resolve the item ID of 99", Output(() => Start(10, 99, 12)));
		InvGameItem[] items = Program.Equipment.GetComponent<InvEquipment>().equippedItems.Where(i => i != null).ToArray();
		Assert.Equal(new[] { 10, 12 }, items.Select(i => i.id));
		Assert.All(items, i => Assert.InRange(i.itemLevel, i.baseItem.minItemLevel, i.baseItem.maxItemLevel));
		Assert.Null(Program.Equipment.GetComponent<EquipItems>());
	}

	[Fact]
	public void AClickEquipsARandomItemWithItsBaseItemsIdAndNothingWithoutEquipment()
	{
		// click sends OnClick to Equipment, which equips one item. Once equipment is null, a
		// second click must print nothing.
		Do("click");
		InvGameItem item = Assert.Single(Program.Equipment.GetComponent<InvEquipment>().equippedItems, i => i != null);
		Assert.Equal(item.baseItem.id, item.id);
		Assert.InRange(item.itemLevel, item.baseItem.minItemLevel, item.baseItem.maxItemLevel);
		Program.Equipment.GetComponent<EquipRandomItem>().equipment = null;
		Assert.Equal("", Output(() => Do("click")));
	}
}

using System;
using System.IO;
using UnityEngine;
using Xunit;
using Info = GlobalInfo.MainGameInfo;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh: the example's scene, no saved progress, the shared state as at
// launch, and the first frame.
public class GameTests
{
	static MissionManagement M { get { return Program.Mission; } }

	public GameTests()
	{
		File.Delete(PlayerPrefs.file);
		Start();
	}

	static void Start(params int[] itemIDs)
	{
		typeof(Info).TypeInitializer.Invoke(null, null);
		Program.Build(itemIDs);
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
}

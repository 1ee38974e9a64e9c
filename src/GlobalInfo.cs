namespace GlobalInfo
{
	public enum GameLevel
	{
		FirstStage = 0,
		SecondStage,
		ThirdStage,
		ForthStage,
		FifthStage,
		SixthStage,
		SeventhStage,
		EighthStage,
		NinthStage,
		tenthStage,
		elevenStage
	}

	public enum MissionEndState
	{
		success_allEnemyheadshot = 6,
		success_cleared = 7,
		time_over = 8,
		runoutammo = 9,
		fail_playerdead = 10
	}

	/// <summary>
	/// State shared across the game. missionend starts true: no mission runs in the main menu.
	/// </summary>
	public static class MainGameInfo
	{
		public static GameLevel currentLevel;
		public static float missiontime;
		public static int LeftEnemy;
		public static int score;
		public static int LeftBullet;
		public static int maxLevelIndex;
		public static int currentPresetIndex;
		public static bool missionend = true;
		public static bool soundFlag = true;
		public static bool musicFlag = true;
	}
}

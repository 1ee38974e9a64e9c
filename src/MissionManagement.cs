/*
 * Runs the mission flow of a sniper game: main menu, mission select, a briefing view, live play,
 * then a success or fail panel with replay, next and home. State is shared through
 * GlobalInfo.MainGameInfo, chiefly currentLevel, missiontime, LeftEnemy, score, missionend and
 * maxLevelIndex, and the private tables are indexed by level 0 to 9. The usual order is
 * OnMissionSelect, then ScenePlayButtonRelease, which calls PreParePlayer and Initialize and
 * clears missionend last so that Update starts the countdown. Kills, target hits, timeout and an
 * empty gun all lead to ProcessGame, which acts once per mission and shows a result panel two
 * seconds later.
 */
using UnityEngine;
using System.Collections;
using GlobalInfo;
using UnityEngine.UI;
using System.Collections.Generic;

public class MissionManagement : MonoBehaviour
{
	public GameObject[] mission1;
	public GameObject[] mission2;
	public GameObject[] mission3;
	public GameObject[] mission4;
	public GameObject[] mission5;
	public GameObject[] mission6;
	public GameObject[] mission7;
	public GameObject[] mission8;
	public GameObject[] mission9;
	public GameObject[] mission10;
	
	/// <summary>
	/// These per-level tables are indexed by (int)currentLevel, so they hold ten entries.
	/// LeftSniperAmmo becomes gun 0's reserve at mission start and is the right-hand number of the
	/// bullet label.
	/// </summary>
	private int[] LeftSniperAmmo = new int[10]{1,2,5,6,5,5,2,2,2,1};
	private int[] LeftPistolAmmo = new int[10]{0,0,0,0,0,0,3,3,3,3};
	
	private float[] MissionTimes = new float[10]{15,40,60,120,120,35,30,25,25,23};
	private int[] LeftEnemyCount = new int[10]{1,2,4,4,5,3,3,1,1,1};
	/// <summary>
	/// Used only on the first stage. Targets 0 to 2 form the first group and 3 to 5 the second, and
	/// Initialize resets both counts to 3 for level 0.
	/// </summary>
	private int LeftFirstTargetCount = 3;
	private int LeftSecondTargetCount = 3;
	
	public Transform[] SniperPos;
	
	public GameObject missionselect;
	public GameObject mainmenu;
	public GameObject pausePanel;
	public GameObject successPanel;
	public GameObject failPanel;
	public GameObject resultPanel;
	public GameObject top_panel;
	public GameObject Player;
	public GameObject ActionCamera;
	public AudioSource playerAudioSource ;
	public Camera GunViewCamera;
	
	public Text LeftSniperBullet_Text;
	public Text LeftGunBullet_Text;
	public Text Display_text;
	
	public GameObject ExhibitionCamera;
	public GameObject MissionBriefUI;
	//Select menu
	public GameObject[] LockSprites;
	public GameObject exitPanel;
	public Image soundbuttonImage;
	public Image musicbuttonImage;
	
	public Sprite[] sprites;
	
	public GameObject nextbutton;
	
	public Text LeftMissionTime;
	public Text LeftEnemy;
	
	public Text GameScore_text;
	private float score;
	public GameObject[] Enemies;
	private int HeadShotCount;
	private int BodyShotcount;
	/// <summary>
	/// False until the first AIactionStart call of a mission wakes the enemies; later calls check
	/// the ammo instead.
	/// </summary>
	private bool firstFlag = false;
	private bool otherTellFlag = false;
	
	/// <summary>
	/// Holds the result of the last ProcessGame. RePlayButtonPress reads it to undo the level step
	/// made by Show_successPanel.
	/// </summary>
	private bool MissionSuccessState = false;
	
	private float startTime;
	private bool startFlag = false;

	//UI
	public Text headshotcount_ui;
	public Text bodyshotcount_ui;
	public Text leftammo_ui;
	public Text lefttime_ui;
	public Text Score_ui;

	public GoogleAnalyticsV3 googleAnalytics;
	#region UNITY_MONO_METHODS

	void Start()
	{
		// Restores the highest unlocked level. PlayerPrefs.GetInt returns 0 when the key is
		// missing, so a fresh install has only the first mission open.
		GlobalInfo.MainGameInfo.maxLevelIndex = PlayerPrefs.GetInt("EasternmaxLevel");
	}
	#endregion

	/// <summary>
	/// Resets per-mission state for level no. Gun 0 starts with its whole allowance as reserve and
	/// nothing loaded, so total ammo equals the table entry: on level 2 that is Clip 5 and AmmoIn
	/// 0, and the label reads 5/5.
	/// </summary>
	void Initialize(int no)
	{
		Player.GetComponent<CharacterController>().enabled = true;
		Player.GetComponent<GunHanddle>().Guns[0].Clip = LeftSniperAmmo[no];
		Player.GetComponent<GunHanddle>().Guns[0].AmmoIn = 0; 
		Player.GetComponent<GunHanddle>().Guns[0].InitializeState();
		if(no == 0)
		{
			LeftFirstTargetCount = 3;
			LeftSecondTargetCount = 3;
		}
		// The last level has no following mission, so the next button is hidden there.
		if(no ==9)
		{
			nextbutton.SetActive(false);
		}
		else
		{
			nextbutton.SetActive(true);
		}
		GlobalInfo.MainGameInfo.missiontime = MissionTimes[no];
		GlobalInfo.MainGameInfo.LeftEnemy = LeftEnemyCount[no];
		GlobalInfo.MainGameInfo.score = 0;
		score = 0.0f;
		otherTellFlag = false;
		LeftEnemy.text = GlobalInfo.MainGameInfo.LeftEnemy.ToString();
		GameScore_text.text = "0";
		firstFlag = false;
		MissionSuccessState = false;
		HeadShotCount = 0;
		BodyShotcount = 0;
		GlobalInfo.MainGameInfo.missiontime = MissionTimes[no];
		GlobalInfo.MainGameInfo.LeftEnemy = LeftEnemyCount[no];
		LeftMissionTime.text = GlobalInfo.MainGameInfo.missiontime.ToString();
		LeftEnemy.text = GlobalInfo.MainGameInfo.LeftEnemy.ToString();
		startTime = Time.time;
		GlobalInfo.MainGameInfo.currentPresetIndex = 0;
		ShowBulletcount();
		ActionCamera.SendMessage("TimeSet",1,SendMessageOptions.DontRequireReceiver);
		ActionCamera.GetComponent<AS_ActionCamera>().ClearTarget();
		ActionCamera.SetActive(true);
		Player.GetComponent<GunHanddle>().SwitchGun(0);
	}
	/// <summary>
	/// Fills Enemies with the objects of level i, cloning each prefab in that level's array. Level
	/// 2 is different: slot 0 is a clone of mission3[0] and slots 1 to 4 are existing scene objects
	/// tagged Mission3, so that array has a fixed length of 5 and holds at most four tagged
	/// objects.
	/// </summary>
	void InstantiateObject(int i)
	{
		switch(i)
		{
		case 0:
			Enemies = new GameObject[mission1.Length];
			for(int j = 0;j< mission1.Length;j++)
			{
				Enemies[j] = Instantiate(mission1[j]) as GameObject;
			}
			break;
		case 1:
			Enemies = new GameObject[mission2.Length];
			for(int j = 0;j< mission2.Length;j++)
			{
				Enemies[j] = Instantiate(mission2[j]) as GameObject;
			}
			break;
		case 2:
			Enemies = new GameObject[5];
			Enemies[0] = Instantiate(mission3[0]) as GameObject;
			GameObject[] gos = GameObject.FindGameObjectsWithTag("Mission3");
			for(int k = 1;k< gos.Length+1 ;k++)
			{
				Enemies[k] = gos[k-1];
			}
			break;	
		case 3:
			Enemies = new GameObject[mission4.Length];
			for(int j = 0;j< mission4.Length;j++)
			{
				Enemies[j] = Instantiate(mission4[j]) as GameObject;
			}
			break;	
		case 4:
			Enemies = new GameObject[mission5.Length];
			for(int j = 0;j< mission5.Length;j++)
			{
				Enemies[j] = Instantiate(mission5[j]) as GameObject;
			}
			break;	
		case 5:
			Enemies = new GameObject[mission6.Length];
			for(int j = 0;j< mission6.Length;j++)
			{
				Enemies[j] = Instantiate(mission6[j]) as GameObject;
			}
			break;	
		case 6:
			Enemies = new GameObject[mission7.Length];
			for(int j = 0;j< mission7.Length;j++)
			{
				Enemies[j] = Instantiate(mission7[j]) as GameObject;
			}
			break;	
		case 7:
			Enemies = new GameObject[mission8.Length];
			for(int j = 0;j< mission8.Length;j++)
			{
				Enemies[j] = Instantiate(mission8[j]) as GameObject;
			}
			break;	
		case 8:
			Enemies = new GameObject[mission9.Length];
			for(int j = 0;j< mission9.Length;j++)
			{
				Enemies[j] = Instantiate(mission9[j]) as GameObject;
			}
			break;	
		case 9:
			Enemies = new GameObject[mission10.Length];
			for(int j = 0;j< mission10.Length;j++)
			{
				Enemies[j] = Instantiate(mission10[j]) as GameObject;
			}
			break;	
		}
	}
	
	/// <summary>
	/// Destroys each entry that is still alive; Unity's object-to-bool test skips null and already
	/// destroyed entries. On level 2 this also destroys the tagged scene objects, not only the
	/// clones.
	/// </summary>
	void CleanObject()
	{
		for(int i = 0;i<Enemies.Length ;i++)
		{
			if(Enemies[i])
			Destroy(Enemies[i]);
		}
	}

	#region UPDATE

	/// <summary>
	/// Remaining time is MissionTimes[level] minus the time since startTime. On level 0 (15 s),
	/// after 6.4 s it is 8.6 and the label shows 8, since the cast truncates. Time.time follows
	/// Time.timeScale, so a pause freezes the countdown.
	/// </summary>
	void Update()
	{
		ShowAvailableButtons();
		if(!GlobalInfo.MainGameInfo.missionend)
		{
			GlobalInfo.MainGameInfo.missiontime = MissionTimes[(int)GlobalInfo.MainGameInfo.currentLevel] - Time.time+startTime;
			if(GlobalInfo.MainGameInfo.missiontime <=0)
			{
				// ProcessGame returns at once once missionend is set, so this fires only once.
				ProcessGame((int)GlobalInfo.MissionEndState.time_over);
			}
			else
			{
				LeftMissionTime.text = ((int)GlobalInfo.MainGameInfo.missiontime).ToString();
			}
		}
	}
	#endregion
	/// <summary>
	/// Refreshes the bullet label, then acts by phase. The first call of a mission sends both FSM
	/// events to each enemy, skipping slot 0 on elevenStage. Every later call starts the delayed
	/// check once gun 0 is empty.
	/// </summary>
	public void AIactionStart()
	{
		ShowBulletcount();
		if(!firstFlag)
		{
			int startIndex = 0;
			if(GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.elevenStage)
			{
				startIndex = 1;
			}
			for(int i = startIndex;i< Enemies.Length;i++)
			{
				Enemies[i].SendFSMEvent("AIFSM","SetActionStart");
				Enemies[i].SendFSMEvent("AIFSM","toSoldierBehaviour");
			}
			
			firstFlag = true;
		}
		else
		{	
			if(GetTotalAmmo() == 0)
			{
				StartCoroutine("ProcessGameByLeftBullet");
			}
		}
	}
	/// <summary>
	/// Shows gun 0's current total over the level's starting allowance; on level 1 with one round
	/// left it reads 1/2.
	/// </summary>
	void ShowBulletcount()
	{
		LeftSniperBullet_Text.text = (Player.GetComponent<GunHanddle>().Guns[0].Clip+Player.GetComponent<GunHanddle>().Guns[0].AmmoIn).ToString() + "/" + LeftSniperAmmo[(int)GlobalInfo.MainGameInfo.currentLevel];
	}
	/// <summary>
	/// Acts only on ForthStage, and once per mission: it enables the FSM named SetCanBool on enemy
	/// 0 and passes spd to enemy 1's Animator Speed.
	/// </summary>
	public void OtherCanAttack(float spd)
	{
		if(GlobalInfo.MainGameInfo.currentLevel == GameLevel.ForthStage)
		{
			if(otherTellFlag )
			{
				
				return;
			}
			Enemies[0].GetPlayMakerFsmByName("SetCanBool").enabled = true;
			Enemies[1].GetComponent<Animator>().SetFloat("Speed",spd);
			otherTellFlag = true ;
		}
	}
	/// <summary>
	/// After the delay, an empty field counts as success, otherwise as out of ammo.
	/// </summary>
	IEnumerator ProcessGameByLeftBullet()
	{
		// If the mission ends during this wait, StopAllCoroutines in OnMissionEnd cancels the
		// check. Otherwise a result that is already in makes ProcessGame ignore it.
		yield return new WaitForSeconds(2.0f);
		if(GlobalInfo.MainGameInfo.LeftEnemy == 0)
		{
			ProcessGame((int)GlobalInfo.MissionEndState.success_cleared);
		}
		else
		{
			ProcessGame((int)GlobalInfo.MissionEndState.runoutammo);
		}
		
	}
	public int GetTotalAmmo()
	{
		int num = 0;
		Gun[] guns = Player.GetComponent<GunHanddle>().Guns;
		// Only gun 0 is counted: its reserve (Clip) and its loaded rounds (AmmoIn).
		for(int i = 0;i<1;i++)
		{
			num += guns[i].Clip + guns[i].AmmoIn;
		}
		return num;
	}
	/// <summary>
	/// Counts one kill. A headshot (shootstate true) adds 100 and a body shot 50, so two headshots
	/// and one body shot give 250. The kill that brings LeftEnemy to 0 ends the mission in success.
	/// </summary>
	public void DeadResult(DeadEnemyResult res)
	{
		GlobalInfo.MainGameInfo.LeftEnemy--;
		LeftEnemy.text = GlobalInfo.MainGameInfo.LeftEnemy.ToString();
		if(res.shootstate)
		{
			HeadShotCount++;
			GlobalInfo.MainGameInfo.score+=100;
		}
		else
		{
			BodyShotcount++;
			GlobalInfo.MainGameInfo.score+=50;
		}
		GameScore_text.text = GlobalInfo.MainGameInfo.score.ToString();
		if(GlobalInfo.MainGameInfo.LeftEnemy == 0)
		{
			ProcessGame((int)GlobalInfo.MissionEndState.success_cleared);
		}
	}
	/// <summary>
	/// Target hits count only on FirstStage, and each adds 50 and one kill. Ids 0 to 2 belong to
	/// the first group and 3 to 5 to the second; any other id changes only the score and the count.
	/// </summary>
	public void TargetCollapsedResult(int no)
	{
		if(GlobalInfo.MainGameInfo.currentLevel != GlobalInfo.GameLevel.FirstStage)
			return;
		GlobalInfo.MainGameInfo.LeftEnemy--;
		LeftEnemy.text = GlobalInfo.MainGameInfo.LeftEnemy.ToString();
		GlobalInfo.MainGameInfo.score += 50;
		GameScore_text.text = GlobalInfo.MainGameInfo.score.ToString();
		switch(no)
			{
			case 0:
			case 1:
			case 2:
				LeftFirstTargetCount--;
				break;
			case 3:
			case 4:
			case 5:
				LeftSecondTargetCount--;
				break;
			}
		
		// Once the first group is down and no second-group target has fallen, targets 3 to 5 are
		// rotated -80 degrees about x.
		if(LeftFirstTargetCount == 0 && LeftSecondTargetCount== 3)
		{
			for(int i =3;i<6;i++)
			{
				Enemies[i].transform.Rotate(new Vector3(1f,0.0f,0.0f),-80.0f);
				
			}
			
		}
		// Clearing the second group ends the mission in success; LeftEnemy is not checked here.
		if(LeftSecondTargetCount == 0)
		{
			ProcessGame((int)GlobalInfo.MissionEndState.success_cleared);
		}
	}
	

	//Result_part
	public void ProcessGame(int missionendstate)
	{

		// Only the first end state of a mission is processed, because missionend stays true until
		// PreParePlayer starts the next one.
		if(GlobalInfo.MainGameInfo.missionend)
			return;

		// Each state sets the banner text and MissionSuccessState, and schedules the matching
		// panel by Invoke two seconds later. Invoke runs on scaled time, so a pause delays it. Any
		// other value shows no text and no panel but still ends the mission.
		GlobalInfo.MissionEndState state = (GlobalInfo.MissionEndState)missionendstate;
		string uimessage = string.Empty;
		switch(state)
		{
		case GlobalInfo.MissionEndState.success_allEnemyheadshot:
			uimessage = "Excellent!\n Good job";
			Invoke("Show_successPanel",2f);
			MissionSuccessState = true;
			break;
		case GlobalInfo.MissionEndState.success_cleared:
			uimessage = "Good job";
			Invoke("Show_successPanel",2f);
			MissionSuccessState = true;
			break;
		case GlobalInfo.MissionEndState.time_over:
			uimessage = "Time Out";
			MissionSuccessState = false;
			Invoke("Show_failPanel",2f);
			break;
		case GlobalInfo.MissionEndState.runoutammo:
			uimessage = "Out of Ammo";
			MissionSuccessState = false;
			Invoke("Show_failPanel",2f);
			break;
		case GlobalInfo.MissionEndState.fail_playerdead:
			uimessage = "Failed";
			MissionSuccessState = false;
			Invoke("Show_failPanel",2f);
			break;
		default:
			break;
		}
		
		
		headshotcount_ui.text = HeadShotCount.ToString();
		bodyshotcount_ui.text = BodyShotcount.ToString();
		leftammo_ui.text = GetTotalAmmo().ToString();
		lefttime_ui.text = ((int)GlobalInfo.MainGameInfo.missiontime).ToString();
		GlobalInfo.MainGameInfo.LeftBullet = GetTotalAmmo();
		// Adds a bonus of 10 per bullet left and 5 per second left, truncated: 2 bullets and 12.7
		// s add 20 + 63.5, which becomes 83.
		GlobalInfo.MainGameInfo.score += (int)(GlobalInfo.MainGameInfo.LeftBullet*10 + GlobalInfo.MainGameInfo.missiontime*5f);
		Score_ui.text = GlobalInfo.MainGameInfo.score.ToString();
		Display_text.text = uimessage;
		GlobalInfo.MainGameInfo.missionend = true;
		OnMissionEnd();

	}
	/// <summary>
	/// MenuUI
	/// </summary>
	public void MainMenuPlayButtonRelease()
	{
		AdmobAd.Instance().LoadInterstitialAd(false);
		mainmenu.SetActive(false);
		missionselect.SetActive(true);
	}
	
	/// <summary>
	/// Starts the briefing for level no. Setting missionend halts the countdown and blocks results
	/// until PreParePlayer clears it, and the FPS camera and its listener are off while the
	/// briefing camera runs. The analytics name is one-based, so no 0 gives Level_1.
	/// </summary>
	public void OnMissionSelect(int no)
	{
		AdmobAd.Instance().HideBannerAd();
		GlobalInfo.MainGameInfo.currentLevel = (GlobalInfo.GameLevel)no;
		
		GlobalInfo.MainGameInfo.missionend = true;
		
		Player.GetComponent<FPSController>().FPSCamera.enabled = false;
		Player.GetComponent<FPSController>().FPSCamera.transform.GetComponent<AudioListener>().enabled = false;
		ExhibitionPlay(no);
		string levelstr = "Level_" + (no+1).ToString();
		CallGoogleAnalytics(levelstr);
	}
	
	void ExhibitionPlay(int no)
	{
		AdmobAd.Instance().LoadInterstitialAd(false);
		missionselect.transform.gameObject.SetActive(false);
		ExhibitionCamera.SetActive(true);
		MissionBriefUI.SetActive(true);
		
		// Levels 1 and 2 are spawned only when play starts, in ScenePlayButtonRelease; all other
		// levels are spawned now, during the briefing.
		if(no == 1 || no == 2)
		{
		}
		else
		{
			InstantiateObject(no);
		}
		
		Time.timeScale = 1;
	}
	
	public void ScenePlayButtonRelease()
	{
		ExhibitionCamera.SetActive(false);
		MissionBriefUI.SetActive(false);
		if(GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.SecondStage ||GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.ThirdStage)
		{
			InstantiateObject((int)GlobalInfo.MainGameInfo.currentLevel);
		}
		PreParePlayer((int)GlobalInfo.MainGameInfo.currentLevel);
		
	}
	
	/// <summary>
	/// Places the player at the level's SniperPos pose, enables control and guns, then resets
	/// mission state through Initialize. missionend is cleared last, so the countdown and result
	/// handling resume only after setup.
	/// </summary>
	public void PreParePlayer(int no)
	{
		if(no == 0 || no == 1)
		{
		}
		else
		{
			Player.GetComponent<TouchController>().touchZones[2].Enable();
		}
		
		Player.transform.rotation = SniperPos[no].rotation;
		Player.transform.position = SniperPos[no].position;
		for(int i = 0;i<Player.GetComponent<GunHanddle>().Guns.Length ;i++)
		{
			Player.GetComponent<GunHanddle>().Guns[i].enabled = true ;	
		}
		GlobalInfo.MainGameInfo.LeftEnemy = LeftEnemyCount[(int)GlobalInfo.MainGameInfo.currentLevel];
		
		Player.GetComponent<FPSInputController>().enabled = true;
		Player.GetComponent<FPSController>().enabled = true;
		Player.GetComponent<FPSController>().initRot();
		Player.GetComponent<GunHanddle>().enabled = true;
		Player.GetComponent<TouchController>().enabled = true;
		Player.GetComponent<FPSController>().FPSCamera.enabled = true;
		Player.GetComponent<FPSController>().FPSCamera.transform.GetComponent<AudioListener>().enabled = true;
		Player.GetComponent<FPSStatus>().Initialize();
		
		Initialize(no);
		firstFlag = false;
		GunViewCamera.enabled = true;
		top_panel.SetActive(true);
		GlobalInfo.MainGameInfo.missionend = false;
		Time.timeScale = 1;
	}

	/// <summary>
	/// Freezes the player after a result or when leaving a mission. It re-activates the player in
	/// case a pause hid it, disables control and guns, destroys every Bullet-tagged object, hides
	/// the top panel and gun view, and stops pending coroutines such as the ammo check.
	/// </summary>
	public void OnMissionEnd()
	{

		Player.SetActive(true);
		Player.GetComponent<FPSInputController>().enabled = false;
		Player.GetComponent<FPSController>().enabled = false;
		Player.GetComponent<GunHanddle>().enabled = false;
		Player.GetComponent<TouchController>().enabled = false;
		Player.GetComponent<CharacterController>().enabled = false;
		for(int i = 0;i< Player.GetComponent<GunHanddle>().Guns.Length ;i++)
		{
			Player.GetComponent<GunHanddle>().Guns[i].enabled = false;
		}
		GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
		for(int i =0;i< bullets.Length ;i++)
		{
			Destroy(bullets[i]);
		}
		top_panel.SetActive(false);
		Player.GetComponent<FPSController>().FPSCamera.GetComponent<AudioListener>().enabled = true;
		
		ActionCamera.GetComponent<AS_ActionCamera>().CameraRestore();
		GunViewCamera.enabled = false;
		StopAllCoroutines();



	}
	
	//pause part

	public void PauseButtonPress()
	{
		// Time.timeScale 0 halts the countdown, which runs on Time.time, and any pending result
		// Invoke until ResumeButtonPress.
		AdmobAd.Instance().LoadInterstitialAd(false);
		pausePanel.transform.gameObject.SetActive(true);
		pausePanel.SetActive(true);
		successPanel.SetActive(false);
		failPanel.SetActive(false);
		top_panel.SetActive(false);
		Player.SetActive(false);
		ActionCamera.SetActive(false);
		Time.timeScale = 0;
	}
	public void ResumeButtonPress()
	{
		pausePanel.transform.gameObject.SetActive(false);
		pausePanel.SetActive(false);
		successPanel.SetActive(false);
		failPanel.SetActive(false);
		top_panel.SetActive(true);
		Player.SetActive(true);
		Time.timeScale = 1;
		ActionCamera.SetActive(true);
	}
	/// <summary>
	/// Show_successPanel has already stepped currentLevel forward unless on tenthStage, so a replay
	/// after success steps it back to the mission just played. After a failure the level is
	/// unchanged. Old enemies are destroyed and the briefing restarts through OnMissionSelect.
	/// </summary>
	public void RePlayButtonPress()
	{
		if(MissionSuccessState)
		{
			if(GlobalInfo.MainGameInfo.currentLevel != GlobalInfo.GameLevel.tenthStage)
			GlobalInfo.MainGameInfo.currentLevel -= 1;
			else
			GlobalInfo.MainGameInfo.currentLevel =  GlobalInfo.MainGameInfo.currentLevel;
			
		}
		CleanObject();
		
		pausePanel.transform.gameObject.SetActive(false);
		pausePanel.SetActive(false);
		successPanel.SetActive(false);
		failPanel.SetActive(false);
		OnMissionEnd();
		ActionCamera.SetActive(true);
		OnMissionSelect((int)GlobalInfo.MainGameInfo.currentLevel);
	}
	/// <summary>
	/// currentLevel was already advanced by Show_successPanel, so this opens the briefing of the
	/// following mission.
	/// </summary>
	public void OnNextButtonReleased()
	{
		CleanObject();
		pausePanel.SetActive(false);
		successPanel.SetActive(false);
		failPanel.SetActive(false);
		successPanel.transform.gameObject.SetActive(false);
		Player.SetActive(true);
		Time.timeScale = 1;
		OnMissionSelect((int)GlobalInfo.MainGameInfo.currentLevel);
	}
	public void OnHomeButtonRelease()
	{
		CleanObject();
		pausePanel.SetActive(false);
		successPanel.SetActive(false);
		failPanel.SetActive(false);
		Time.timeScale = 1;
		ActionCamera.SetActive(true);
		mainmenu.SetActive(true);
		GlobalInfo.MainGameInfo.missionend = true;
		OnMissionEnd();
	}
	/// <summary>
	/// Advances the level except on tenthStage and saves the highest level reached; finishing level
	/// 3 with maxLevelIndex 3 sets both to 4 and stores 4. All enemies are then hidden.
	/// </summary>
	public void Show_successPanel()
	{
		if(GlobalInfo.MainGameInfo.currentLevel != GlobalInfo.GameLevel.tenthStage)
		{
			GlobalInfo.MainGameInfo.currentLevel += 1;
		}
		GlobalInfo.MainGameInfo.maxLevelIndex = Mathf.Max((int)GlobalInfo.MainGameInfo.currentLevel,GlobalInfo.MainGameInfo.maxLevelIndex);
		PlayerPrefs.SetInt("EasternmaxLevel",GlobalInfo.MainGameInfo.maxLevelIndex);
		successPanel.SetActive(true);
		pausePanel.SetActive(false);
		failPanel.SetActive(false);
		for(int i =0;i<Enemies.Length;i++)
		{
			Enemies[i].SetActive(false);
		}
		Display_text.text = string.Empty;
		AdmobAd.Instance().LoadInterstitialAd(false);
	}
	public void Show_failPanel()
	{
		pausePanel.SetActive(false);
		failPanel.SetActive(true);
		successPanel.SetActive(false);
		for(int i =0;i<Enemies.Length;i++)
		{
			Enemies[i].SetActive(false);
		}
		Display_text.text = string.Empty;
		
		AdmobAd.Instance().LoadInterstitialAd(false);
	}
	
	public void OnMissionSelectBackButton()
	{
		missionselect.SetActive(false);
		mainmenu.SetActive(true);
	}

	/// <summary>
	/// Runs every frame; unlocks the missions up to maxLevelIndex that have a lock sprite and locks
	/// the rest of the first five.
	/// </summary>
	void ShowAvailableButtons()
	{
		// With maxLevelIndex 2, sprites 0 to 2 are hidden and sprites 3 and 4 are shown; sprites
		// from index 5 on are never switched on here.
		for(int i = 0;i<=GlobalInfo.MainGameInfo.maxLevelIndex && i<LockSprites.Length;i++)
		{
			LockSprites[i].SetActive(false);
		}
		for(int i = GlobalInfo.MainGameInfo.maxLevelIndex+1 ;i<5;i++)
		{
			LockSprites[i].SetActive(true);
		}
	}


	public void onExitPress()
	{
		
		AdmobAd.Instance().LoadInterstitialAd(false);
		mainmenu.SetActive(false);
		exitPanel.SetActive(true);
	}
	public void onExitYes()
	{
		Application.Quit();
	}
	public void onExitNo()
	{
		exitPanel.SetActive(false);
		mainmenu.SetActive(true);
	}
	public void onBackPress()
	{
		missionselect.SetActive(false);
		mainmenu.SetActive(true);
	}
	public void onMoreButtonRelease()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Game+Studio");
	}
	public void onRateButtonRelease()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sniper.game");
	}
	/// <summary>
	/// Mutes or restores all sound through AudioListener.volume; sprites 0 and 1 mark the on and
	/// off states.
	/// </summary>
	public void onSoundButtonRelease()
	{
		
		GlobalInfo.MainGameInfo.soundFlag = !GlobalInfo.MainGameInfo.soundFlag;
		if(GlobalInfo.MainGameInfo.soundFlag)
		{
			soundbuttonImage.sprite = sprites[0];
			AudioListener.volume = 1;
		}
		else
		{
			soundbuttonImage.sprite = sprites[1];
			AudioListener.volume = 0;
		}
	}
	/// <summary>
	/// Only the flag and the button sprite change here: sprite 2 for on and sprite 3 for off.
	/// </summary>
	public void onMusicButtonRelease()
	{
		GlobalInfo.MainGameInfo.musicFlag = !GlobalInfo.MainGameInfo.musicFlag;
		if(GlobalInfo.MainGameInfo.musicFlag)
		{
			musicbuttonImage.sprite = sprites[2];
		}
		else
		{
			musicbuttonImage.sprite = sprites[3];
		}
	}
	public void CallGoogleAnalytics(string name)
	{
		googleAnalytics.LogScreen(name);
	}
}

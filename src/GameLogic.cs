/*
 * Runs one level's flow. Start finds the persistent GeneralLoop object, creating it from a prefab
 * if it is absent. It then reads the level number from the scene name and prepares the start, lost
 * and win screens at zero scale. Every frame, Update drives those screens from the
 * IsShowStartScreen, IsGameOverScreen and IsWinScreen flags and handles taps on UI buttons.
 * ActivateFinish records progress and calls CalculScore, which saves stars and times to
 * PlayerPrefs and, on a connected Android build, submits Google Play scores.
 * LoopGeneral.PreviousScene links runs, so a replay of the same level skips the start screen.
 */
using UnityEngine;

public class GameLogic : MonoBehaviour
{
	public int TotalBabies;
	public int FoundBabies;
	public int CurrentLevel;
	public int NextLevel;
	/// <summary>
	/// Level description split on '|'; entries 0 and 1 fill the start screen's two message lines.
	/// </summary>
	private string[] Msg;
	public Sprite[] Stars;
	
	public bool IsShowStartScreen = true;
	
	public GameObject GameOverScreen;
	public GameObject StartScreen;
	public GameObject WinScreen;
	
	private Transitions T;
	private Chrono ChronoData;
	private FunctionsGenerals Func;
	
	public bool HasStartScreen;
	/// <summary>
	/// Set once the start screen begins hiding; it keeps the hide from repeating and starts the
	/// deactivation countdown in Update.
	/// </summary>
	public bool IsHideStartScreen;
	
	
	public bool IsGameOverScreen;
	public bool HasGameOverScreen;
	public bool IsHideGameOverScreen;
	
	public bool IsWinScreen;
	public bool HasWinScreen;
	public bool IsHideWinScreen;
	
	/// <summary>
	/// Vertical offset added to the camera centre when the lost and win screens glide into place.
	/// </summary>
	private float TopMargeMenu = 0f;
	/// <summary>
	/// SmoothDamp velocity, passed by ref and shared by the lost and win screen motions.
	/// </summary>
	private Vector3 velocity = Vector3.zero;
	/// <summary>
	/// Camera position from the previous frame; the start screen appears only once the camera has
	/// moved less than 0.1 units since then.
	/// </summary>
	private Vector3 PreviousCamPos;
	/// <summary>
	/// Time.time deadline after which the lost screen opens; 0 means none is pending.
	/// </summary>
	public float DelayGameOverScreen;
	
	/// <summary>
	/// Seconds the start screen stays active after being moved away, before it is deactivated (2,
	/// set in Start).
	/// </summary>
	private float DelayerDisable;
	private float DelayerDisableTimer;
	
	private GameObject Pause;
	private GameObject Menu;
	
	public bool IsInfiniteLevel = false;
	
	public static float PreviousPipeY;
	
	
	/// <summary>
	/// Rolled once per scene load in Start; when true, the lost and win screens show an
	/// interstitial ad.
	/// </summary>
	private bool ShowAdMob = true;
	
	private AudioClip AudioClip_Click;
	private AudioSource AudioSource;
	
	private LoopGeneral LoopGeneral;
	
	public string LeaderBoardName;
	
	// GooglePlay
	
	private GooglePlay_Leaderboards GooglePlay_Leaderboards;
	private GooglePlay_Achievements GooglePlay_Achievements;
	private AdMob AdMob;
	
	private BuildingFor BuildingFor;
	
	
	void Start()
	{
		// GeneralLoop must exist before the lookups below; if the scene lacks it, a copy is made
		// from Resources and renamed so GameObject.Find can locate it.
		if(GameObject.Find("GeneralLoop")==null)
		{
			print("GeneralLoop Not Found! So it will be created");
			GameObject GL = Instantiate(Resources.Load("Prefabs/GeneralLoop")) as GameObject;
			GL.name = "GeneralLoop";
		}
		
		BuildingFor = GameObject.Find("GeneralLoop").GetComponent<BuildingFor>();
		
		T = gameObject.AddComponent("Transitions") as Transitions;		
		ChronoData = GameObject.Find("Timer").GetComponent("Chrono") as Chrono;

		Func = gameObject.AddComponent("FunctionsGenerals") as FunctionsGenerals;
		
		// The scene name must be a whole number or int.Parse throws; NextLevel becomes the scene
		// name loaded by the next-lvl button.
		CurrentLevel = int.Parse(Application.loadedLevelName);
		NextLevel = CurrentLevel + 1;
		
		TotalBabies = GameObject.FindGameObjectsWithTag("baby").Length;
		
		LoopGeneral = GameObject.Find("GeneralLoop").GetComponent("LoopGeneral") as LoopGeneral;
		
		// Fade in only when arriving from another scene; a restart of this level leaves
		// PreviousScene equal to this level.
		if(LoopGeneral.PreviousScene != Application.loadedLevel)
		{
			T.TransitionIn(1.0f);
		}
		
		// GooglePlay
		
		if(BuildingFor.Android)
		{
			GooglePlay_Leaderboards = GameObject.Find("GeneralLoop").GetComponent<GooglePlay_Leaderboards>();
			
			// Without a leaderboard name set in the inspector, the scene name is used as the key
			// for the Google Play id lookup.
			if(LeaderBoardName == string.Empty)
			{
				LeaderBoardName = Application.loadedLevelName;
			}
			
			LeaderBoardName = GooglePlay_Leaderboards.ReturnGP_Id(LeaderBoardName);
			
			GooglePlay_Achievements  = GameObject.Find("GeneralLoop").GetComponent<GooglePlay_Achievements>();
		}	
		
		AdMob = GameObject.Find("GeneralLoop").GetComponent<AdMob>();
		
		// Random.Range with ints excludes 100, so the roll is 0 to 99; a table value of 30
		// preloads ads for the 31 rolls 0 through 30.
		int AdRatioChance = Random.Range(0, 100); 
		
		int tmpCurrentLevel = int.Parse(Application.loadedLevelName);
		
		// Level numbers above 1000 use the table's entry 0 instead of their own index.
		if(tmpCurrentLevel > 1000)
		{
			tmpCurrentLevel = 0;
		}
		
		if(AdRatioChance <= LoopGeneral.AdOnWinPerCentageChange[tmpCurrentLevel])
		{
			ShowAdMob = true;
			AdMob.PreloadInterstitialAd("End Of Level");
		}
		else
		{
			ShowAdMob = false;
		}
		
		StartScreen = GameObject.FindGameObjectWithTag("IntroLevelScreen");
		
		DataStartScreen();
		
		
		GameOverScreen = GameObject.FindGameObjectWithTag("LostLevelScreen");
		WinScreen = GameObject.FindGameObjectWithTag("WinLevelScreen");
		
		// Screens start at zero scale so they stay invisible until MenuShowFX sets scale 1.
		StartScreen.transform.localScale = new Vector3(0f,0f,0f);
		GameOverScreen.transform.localScale = new Vector3(0f,0f,0f);
		WinScreen.transform.localScale = new Vector3(0f,0f,0f);
		
		HideShowTimer(false);
		HideShowBabiesCounter(false);
		
		PreviousCamPos = new Vector3(0, 0, 0);
		DelayerDisable = 2f;
		
		// Pause and Menu stay hidden while the start screen is up and are enabled when it hides.
		Pause = GameObject.Find("Pause");
		Pause.SetActive(false);
		
		Menu = GameObject.Find("Menu");
		Menu.SetActive(false);
		
		AudioSource = gameObject.AddComponent<AudioSource>();
		AudioClip_Click = Resources.Load("Sounds/clickmenu") as AudioClip;
		
		// The description needs at least one '|' so that both Msg[0] and Msg[1] exist.
		Msg = LoopGeneral.Return_LevelDescription().Split(new char[]{'|'});
		
		StartScreen.transform.FindChild("msg-1").GetComponent<TextMesh>().text = Msg[0];
		StartScreen.transform.FindChild("msg-2").GetComponent<TextMesh>().text = Msg[1];
	}
	
	void Update()
	{
		// When the previous scene is this same level, play starts at once without the start
		// screen. The lost or win screen sets PreviousScene this way before a restart.
		if(LoopGeneral.PreviousScene == Application.loadedLevel)
		{
			if(IsShowStartScreen == true)
			{
				IsShowStartScreen = false;
				StartPlayLogic();
			}
		}
		
		
		// These calls run every frame; their Has... flags make the one-time setup run once per
		// showing.
		HideShowStartScreen(IsShowStartScreen);

		// Example: with DelayGameOverScreen set to Time.time + 2, the lost screen opens two
		// seconds later and stays open, since this code never clears the flag.
		if(Time.time > DelayGameOverScreen && DelayGameOverScreen != 0f)
		{
			IsGameOverScreen = true;
		}
		
		HideShowGameOverScreen(IsGameOverScreen);
		
		HideShowWinScreen(IsWinScreen);
		
		if(Input.GetMouseButtonDown(0))
		{
			// Only colliders on the UI layer are tested; a zero-direction 2D raycast returns the
			// collider under the tapped point.
			int mask = 1 << LayerMask.NameToLayer("UI");
			
			RaycastHit2D hit = Physics2D.Raycast( Camera.main.ScreenToWorldPoint( Input.mousePosition ), Vector2.zero, Mathf.Infinity, mask );
			
			
			if( hit.collider != null && hit.collider.gameObject.transform.name == "start")
			{
				// StartPlayLogic clears IsShowStartScreen, so the next frame's
				// HideShowStartScreen(false) moves the screen away.
				StartPlayLogic();
			}
			
			
			if( hit.collider != null && hit.collider.gameObject.transform.name == "quit")
			{
				// Time scale is reset to 1 before loading so the next scene does not start paused
				// or slowed.
				Time.timeScale = 1;
				FunctionsGenerals.PlaySoundFx(AudioSource, AudioClip_Click, 1f, Random.Range(1f, 1.3f), false);
				StartCoroutine(T.LoadLevel("start-screen", 1, false));
			}
			
			if( hit.collider != null && hit.collider.gameObject.transform.name == "restart")
			{
				Time.timeScale = 1;
				FunctionsGenerals.PlaySoundFx(AudioSource, AudioClip_Click, 1f, Random.Range(1f, 1.3f), false);
				StartCoroutine(T.LoadLevel(Application.loadedLevelName, 1, false));
			}
			
			
			if( hit.collider != null && hit.collider.gameObject.transform.name == "next-lvl")
			{
				FunctionsGenerals.PlaySoundFx(AudioSource, AudioClip_Click, 1f, Random.Range(1f, 1.3f), false);
				StartCoroutine(T.LoadLevel("" + NextLevel, 3, false));
			}
		}
		
		// Saved after HideShowStartScreen has run, so the next frame compares against this frame's
		// camera position.
		PreviousCamPos = Camera.main.transform.position;
		
		// Counts down DelayerDisable seconds from the moment of hiding, then deactivates the start
		// screen.
		if(IsHideStartScreen == true)
		{
			DelayerDisableTimer -= Time.deltaTime;
			
			if(DelayerDisableTimer < 0f)
			{
				StartScreen.SetActive(false);
			}
		}		
	}
	
	/// <summary>
	/// Starts the timer, shows the HUD counters, clears the start-screen flag and counts a played
	/// level; reached from the start button or directly on a same-level restart.
	/// </summary>
	void StartPlayLogic()
	{
		ChronoData.TimerOn = true;
		HideShowTimer(true);
		HideShowBabiesCounter(true);
		
		IsShowStartScreen = false;
		
		FunctionsGenerals.AddPlayedLevels();
		
		FunctionsGenerals.PlaySoundFx(AudioSource, AudioClip_Click, 1f, Random.Range(1f, 1.3f), false);
	}
	
	void CalculScore()
	{
		float ratio;
		int TimeResult = ChronoData.ScoreTime();
		
		if(FoundBabies > 0 && TotalBabies > 0)
		{
			ratio = (float) FoundBabies / (float) TotalBabies;
		}
		else if(TotalBabies == 0)
		{
			ratio = 1f;
		}
		else
		{
			ratio = 0f;
		}
		
		// Example: finding 3 of 4 gives 0.75 and so 2 stars. Finding 2 of 4 gives exactly 0.5,
		// which is not above 0.5, so 1 star. A level with no babies always earns 3.
		if(ratio == 1f)
		{
			PlayerPrefs.SetInt ("CurrentStarsLevel-" + CurrentLevel, 3);
		}
		else if(ratio > 0.5f)
		{
			PlayerPrefs.SetInt ("CurrentStarsLevel-" + CurrentLevel, 2);
		}
		else
		{
			PlayerPrefs.SetInt ("CurrentStarsLevel-" + CurrentLevel, 1);
		}
		
		// StarsLevel keeps the best result, so it only ever rises.
		if(PlayerPrefs.GetInt("CurrentStarsLevel-" + CurrentLevel) > PlayerPrefs.GetInt("StarsLevel-" + CurrentLevel))
		{
			PlayerPrefs.SetInt ("StarsLevel-" + CurrentLevel, PlayerPrefs.GetInt ("CurrentStarsLevel-" + CurrentLevel));
		}
		
		
		// A stored time of 0 means no best yet, since GetInt returns 0 for a missing key, so the
		// first result becomes the best.
		if(PlayerPrefs.GetInt("TimeLevel-" + CurrentLevel) == 0)
		{
			PlayerPrefs.SetInt ("TimeLevel-" + CurrentLevel, TimeResult);
		}
			
		PlayerPrefs.SetInt ("CurrentTimeLevel-" + CurrentLevel, TimeResult);
		
		
		// Lower is better for time, so the best is replaced only by a smaller value.
		if(PlayerPrefs.GetInt("CurrentTimeLevel-" + CurrentLevel) < PlayerPrefs.GetInt("TimeLevel-" + CurrentLevel))
		{
			PlayerPrefs.SetInt ("TimeLevel-" + CurrentLevel, PlayerPrefs.GetInt ("CurrentTimeLevel-" + CurrentLevel));
		}
		
		
		//GooglePlayerConnection
		if(BuildingFor.Android && GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			// TimerResult is split on ':' into three numbers, the third counted in hundredths.
			// Example: 1:05:42 gives (5 + 60) * 1000 + 420 = 65420 milliseconds.
			string[] TimeParts = ChronoData.TimerResult.Split(new char[]{':'});
			
			int minutes_Scoretime = int.Parse(TimeParts[0]);
			int secondes_Scoretime = int.Parse(TimeParts[1]);
			int mileSecondes_Scoretime = int.Parse(TimeParts[2]);
			
			mileSecondes_Scoretime = ((secondes_Scoretime + minutes_Scoretime * 60) * 1000) + (mileSecondes_Scoretime * 10);
			
			if(LeaderBoardName != string.Empty)
			{
				SA_Singleton<GooglePlayManager>.instance.submitScoreById( LeaderBoardName, mileSecondes_Scoretime);
			}
			
			
			string Leaderboards_GamesWon = GooglePlay_Leaderboards.ReturnGP_Id("games_won");
			
			int GamesWon = 0;
			
			// The running total is read back from the loaded leaderboard and incremented; if that
			// leaderboard is not loaded, it counts from 0 and 1 is submitted.
			GPLeaderBoard LeaderBoardGamesWon = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(Leaderboards_GamesWon);
			
			if(LeaderBoardGamesWon != null)
			{
				GamesWon = (int) LeaderBoardGamesWon.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).score;
			}
			
			
			GamesWon++;
			
			SA_Singleton<GooglePlayManager>.instance.submitScoreById( Leaderboards_GamesWon, GamesWon);
			
			
			// Saved birdies add this level's finds to the stored total, which then feeds the
			// birdies achievement check.
			if(FoundBabies > 0)
			{
				string Leaderboards_SavedBirdies = GooglePlay_Leaderboards.ReturnGP_Id("saved_birdies");
				
				int Birdies = 0;
				
				GPLeaderBoard LeaderBoardBirdies = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(Leaderboards_SavedBirdies);
				
				if(LeaderBoardBirdies != null)
				{
					Birdies = (int) LeaderBoardBirdies.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).score;
				}
				
				
				Birdies += FoundBabies;
				
				SA_Singleton<GooglePlayManager>.instance.submitScoreById( Leaderboards_SavedBirdies, Birdies);
				
				GooglePlay_Achievements.Check_Achievement_Birdies(Birdies);
			}
			
			GooglePlay_Achievements.Check_Achievement_Stage(CurrentLevel);
			GooglePlay_Achievements.Check_Achievement_3Stars();
		}
	}
	
	/// <summary>
	/// Called when the level is completed. It makes the Finish collider a trigger and raises the
	/// HigherLevel unlock to NextLevel if that is higher. It then counts the win and scores the
	/// run.
	/// </summary>
	public void ActivateFinish()
	{
		GameObject Finish = GameObject.FindGameObjectWithTag("Finish");
		Finish.transform.collider2D.isTrigger = true;
		
		if(PlayerPrefs.GetInt("HigherLevel") < NextLevel)
		{
			PlayerPrefs.SetInt ("HigherLevel", NextLevel);
		}
		
		FunctionsGenerals.AddWonLevels();
		
		CalculScore();
	}
	
	
	/// <summary>
	/// Called every frame. Showing waits for the camera to settle, does a one-time setup, then
	/// keeps the screen centred on the camera. Hiding moves the screen away once and starts the
	/// deactivation countdown.
	/// </summary>
	public void HideShowStartScreen(bool Show)
	{
		if(StartScreen)
		{
			if(Show == true)
			{
				
				if (Vector3.Distance(Camera.main.transform.position, PreviousCamPos) < 0.1f && HasStartScreen == false)
				{
					ChronoData.TimerOn = false;
					HideShowTimer(false);
					HideShowBabiesCounter(false);
					
					HasStartScreen = true;
					
					MenuShowFX(StartScreen);
					
					Pause.SetActive(false);
					Menu.SetActive(false);
					
					// Parenting to the camera keeps the screen in view while the camera moves; its
					// position is also recentred every frame below.
					StartScreen.transform.parent = Camera.main.transform;
				}
				StartScreen.transform.position = new Vector3(Camera.main.transform.position.x,
											   	             Camera.main.transform.position.y,
															 StartScreen.transform.position.z
                											);
			}
			else if(Show == false)
			{
				HasStartScreen = false;
				if( IsHideStartScreen == false)
				{
					MenuHideFX(StartScreen);
					IsHideStartScreen = true;
					DelayerDisableTimer = DelayerDisable;
					
					Pause.SetActive(true);
					Menu.SetActive(true);
					
					StartScreen.transform.parent = null;
				}
			}
		}
	}
	
	/// <summary>
	/// One-time setup per showing is guarded by HasGameOverScreen; after that, the screen glides
	/// toward the camera centre each frame with SmoothDamp over about 0.1 seconds.
	/// </summary>
	public void HideShowGameOverScreen(bool Show)
	{	
		if(Show == true)
		{
			if(HasGameOverScreen == false)
			{
				if(ShowAdMob == true)
				{
					AdMob.Show_AdMob_Interstisials();
				}
				
				GameOverScreen.SetActive(true);
				
				ChronoData.TimerOn = false;
				HideShowTimer(false);
				HideShowBabiesCounter(false);
				
				HasGameOverScreen = true;
				
				if(IsInfiniteLevel == true)
				{
					DataInfiniteLevel();
				}
				
				MenuShowFX(GameOverScreen);
				
				Pause.SetActive(false);
				Menu.SetActive(false);
				
				
				// Recording this level as the previous scene makes a restart skip the fade-in and
				// the start screen.
				LoopGeneral.PreviousScene = Application.loadedLevel;
				
			}
			
			GameOverScreen.transform.position = Vector3.SmoothDamp(GameOverScreen.transform.position,
			                                                       new Vector3(Camera.main.transform.position.x,
			                                                                   Camera.main.transform.position.y + TopMargeMenu,
			                                                                   GameOverScreen.transform.position.z),
			                                                       ref velocity, 0.1f);
	
		}
		else if(Show == false)
		{
			// While not shown, the screen is deactivated every frame and its guard reset, so a
			// later show runs the setup again.
			GameOverScreen.SetActive(false);
			HasGameOverScreen = false;
			
			if(IsHideGameOverScreen == false)
			{
				IsHideGameOverScreen = true;
			}
		}
	}
	
	
	/// <summary>
	/// Same pattern as the lost screen, but the scores come from DataWinScreen, which reads the
	/// PlayerPrefs values that CalculScore writes.
	/// </summary>
	public void HideShowWinScreen(bool Show)
	{
		if(Show == true)
		{
			if(HasWinScreen == false)
			{
				if(ShowAdMob == true)
				{
					AdMob.Show_AdMob_Interstisials();
				}
				
				WinScreen.SetActive(true);
				
				ChronoData.TimerOn = false;
				HideShowTimer(false);
				HideShowBabiesCounter(false);
				
				HasWinScreen = true;
				
				DataWinScreen();
				
				MenuShowFX(WinScreen);
				
				Pause.SetActive(false);
				Menu.SetActive(false);
				
				
				LoopGeneral.PreviousScene = Application.loadedLevel;
			}
			
			WinScreen.transform.position = Vector3.SmoothDamp(WinScreen.transform.position,
			                                                       new Vector3(Camera.main.transform.position.x,
			                                                                   Camera.main.transform.position.y + TopMargeMenu,
			                                                                   WinScreen.transform.position.z),
			                                                       ref velocity, 0.1f);
	
		}
		else if(Show == false)
		{
			WinScreen.SetActive(false);
			HasWinScreen = false;
			
			if(IsHideWinScreen == false)
			{
				IsHideWinScreen = true;
			}
		}
	}
	
	/// <summary>
	/// On infinite levels, shows the best gate count; otherwise shows the title, best stars and
	/// best time. Stars is indexed by the stored count, which is 0 when the level was never
	/// finished, so it needs sprites for 0 to 3.
	/// </summary>
	public void DataStartScreen()
	{
		string TimeResult = "None";
			
		if(IsInfiniteLevel == true)
		{
			StartScreen.transform.FindChild("BestScore").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("GatesLevel-" + CurrentLevel).ToString();
		}
		else
		{
			StartScreen.transform.FindChild("title").GetComponent<TextMesh>().text = "Stage " + CurrentLevel;
			StartScreen.transform.FindChild("stars").GetComponent<SpriteRenderer>().sprite = Stars[PlayerPrefs.GetInt("StarsLevel-" + CurrentLevel)];
			
			TimeResult = Func.Time2Screen(PlayerPrefs.GetInt("TimeLevel-" + CurrentLevel));
			
			StartScreen.transform.FindChild("time").GetComponent<TextMesh>().text = TimeResult;
		}
		
		
		if(BuildingFor.Android)
		{
			print("Start LeaderBoardName " + LeaderBoardName);
		}
	}
	
	
	/// <summary>
	/// Shows this run's stars and time beside the stored bests.
	/// </summary>
	public void DataWinScreen()
	{
		WinScreen.transform.FindChild("title").GetComponent<TextMesh>().text = "Stage " + CurrentLevel;
		
		WinScreen.transform.FindChild("current-stars").GetComponent<SpriteRenderer>().sprite = Stars[PlayerPrefs.GetInt("CurrentStarsLevel-" + CurrentLevel)];
		WinScreen.transform.FindChild("current-time").GetComponent<TextMesh>().text = Func.Time2Screen(PlayerPrefs.GetInt("CurrentTimeLevel-" + CurrentLevel));
		
		WinScreen.transform.FindChild("stars").GetComponent<SpriteRenderer>().sprite = Stars[PlayerPrefs.GetInt("StarsLevel-" + CurrentLevel)];
		WinScreen.transform.FindChild("time").GetComponent<TextMesh>().text = Func.Time2Screen(PlayerPrefs.GetInt("TimeLevel-" + CurrentLevel));
		
		
	}
	/// <summary>
	/// Records the gate count of an infinite run: the first result is stored and submitted, and
	/// later ones only when they beat the best.
	/// </summary>
	public void DataInfiniteLevel()
	{
		int GatesCounter = GameObject.Find("GatesCounter").GetComponent<GatesCounter>().Score;
		
		GameOverScreen.transform.FindChild("Score").GetComponent<TextMesh>().text = GatesCounter.ToString();
		
		if(PlayerPrefs.GetInt("GatesLevel-" + CurrentLevel) == 0)
		{
			PlayerPrefs.SetInt ("GatesLevel-" + CurrentLevel, GatesCounter);
			
			if(BuildingFor.Android && GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
			{
				if(LeaderBoardName != string.Empty)
				{
					SA_Singleton<GooglePlayManager>.instance.submitScoreById( LeaderBoardName, GatesCounter);
				}
			}
		}
		
		PlayerPrefs.SetInt ("CurrentGatesLevel-" + CurrentLevel, GatesCounter);
		
		// Example: with a best of 5, a score of 8 is stored and submitted. With no best stored, a
		// score of 7 is written above and this test (7 > 7) fails, so it is not sent twice.
		if(PlayerPrefs.GetInt("CurrentGatesLevel-" + CurrentLevel) > PlayerPrefs.GetInt("GatesLevel-" + CurrentLevel))
		{
			PlayerPrefs.SetInt ("GatesLevel-" + CurrentLevel, PlayerPrefs.GetInt ("CurrentGatesLevel-" + CurrentLevel));
			
			if(BuildingFor.Android && GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED && GatesCounter > 1)
			{
				if(LeaderBoardName != string.Empty)
				{
					SA_Singleton<GooglePlayManager>.instance.submitScoreById( LeaderBoardName, GatesCounter);
				}
			}
		}
		
		GameOverScreen.transform.FindChild("BestScore").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("GatesLevel-" + CurrentLevel).ToString();
		
		HideShowGatesCounter(false);
	}
	
	public void MenuShowFX(GameObject Stuff)
	{
		Stuff.transform.localScale = new Vector3(1f, 1f, 1f);
	}
	
	/// <summary>
	/// Hiding moves the object far off-screen rather than deactivating it.
	/// </summary>
	public void MenuHideFX(GameObject Stuff)
	{
		Stuff.transform.position = new Vector3(4000f, 4000f, Stuff.transform.position.z); 
	}
	
	/// <summary>
	/// Looks the HUD objects up by name on each call, so objects named Timer and TimerShadow must
	/// exist in the scene.
	/// </summary>
	public void HideShowTimer(bool Show)
	{
		GameObject.Find("Timer").transform.renderer.enabled = Show;
		GameObject.Find("TimerShadow").transform.renderer.enabled = Show;
	}
	
	public void HideShowBabiesCounter(bool Show)
	{
		GameObject.Find("BabiesCounter").transform.renderer.enabled = Show;
		GameObject.Find("BabiesCounterShadow").transform.renderer.enabled = Show; 
		GameObject.Find("BabyLogo").transform.renderer.enabled = Show;
	}
	
	public void HideShowGatesCounter(bool Show)
	{
		GameObject.Find("GatesCounter").transform.renderer.enabled = Show;
		GameObject.Find("GatesShadow").transform.renderer.enabled = Show;
	}
}

/*
 * Register resets the engine, builds the GeneralLoop prefab with its ad, leaderboard and
 * achievement settings, stores it and the Enemy and Rock prefabs as assets, and adds scenes 1, 2,
 * 3 and 1001, all laid out by Level, plus an empty start-screen. Level places the camera, the HUD,
 * three screens made by Screen, the babies, the finish, GameLogic and the helper objects the
 * scripts find by name or tag. Play, Tap, Enter, Win and Lose drive Engine in frames of 1/32 s.
 * Main runs one session and prints screen texts, PlayerPrefs and what reached the plugin. Register
 * must come first, because it also clears PlayerPrefs and time.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does Unity's part for the scripts: the scenes as the scene files would hold them, the assets,
/// and a player who plays level 1 and loses the infinite level.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Public so the tests can change the prefab's settings directly.
	/// </summary>
	public static GameObject GeneralLoop;
	static GameObject Enemy;
	static GameObject Rock;
	
	public static void Register()
	{
		Engine.Reset();
		GeneralLoop = new GameObject("GeneralLoop");
		GeneralLoop.AddComponent<BuildingFor>().Android = true;
		LoopGeneral Loop = GeneralLoop.AddComponent<LoopGeneral>();
		// Index 0 serves 1001 and indexes 1 to 3 serve levels 1 to 3, as LoopGeneral reads them;
		// for example, scene 2 reads "Mind the enemies" and "on the way home".
		Loop.AdOnWinPerCentageChange = new int[] { 100, 100, 100, 100 };
		Loop.LevelDescription1 = new string[] { "Pass every gate", "Find the babies", "Mind the enemies", "Faster now" };
		Loop.LevelDescription2 = new string[] { "as long as you can", "and reach the nest", "on the way home", "the nest is far" };
		GeneralLoop.AddComponent<AdMob>();
		GooglePlay_Leaderboards Boards = GeneralLoop.AddComponent<GooglePlay_Leaderboards>();
		Boards.Names = new string[] { "1", "2", "1001", "games_won", "saved_birdies" };
		Boards.Ids = new string[] { "board-1", "board-2", "board-1001", "board-won", "board-birdies" };
		GooglePlay_Achievements Achievements = GeneralLoop.AddComponent<GooglePlay_Achievements>();
		// Each threshold pairs with the id at its index, so a count of 3 birdies reaches 1 but not
		// 50 and unlocks birdies-1 only.
		Achievements.BirdiesThresholds = new int[] { 1, 50 };
		Achievements.BirdiesIds = new string[] { "birdies-1", "birdies-50" };
		Achievements.StageThresholds = new int[] { 1, 2 };
		Achievements.StageIds = new string[] { "stage-1", "stage-2" };
		Achievements.StarsThresholds = new int[] { 1, 3 };
		Achievements.StarsIds = new string[] { "3stars-1", "3stars-3" };
		GeneralLoop.AddComponent<GooglePlay>();
		// AddAsset takes the object off the scene list, so scene loads never destroy it and
		// GameObject.Find never returns it.
		Engine.AddAsset("Prefabs/GeneralLoop", GeneralLoop);
		Engine.AddAsset("Sounds/clickmenu", new AudioClip());
		Enemy = new GameObject("Enemy");
		Make("Enemy1", Enemy.transform, 0f, 0f).AddComponent<Enemy1>();
		Engine.AddAsset("Prefabs/Enemy", Enemy);
		Rock = new GameObject("Rock");
		Engine.AddAsset("Prefabs/Rock", Rock);
		// Scene indices follow registration order: 1, 2, 3 and 1001 get 0 to 3, and start-screen
		// gets 4.
		foreach(string Name in new string[] { "1", "2", "3", "1001" })
		{
			Engine.AddScene(Name, Level);
		}
		Engine.AddScene("start-screen", delegate { });
	}
	
	static void Level()
	{
		GameObject Camera = Make("Main Camera", null, 0f, 0f);
		Camera.transform.position = new Vector3(0f, 0f, -10f);
		Camera.tag = "MainCamera";
		Camera.AddComponent<Camera>();
		// Scene names above 1000 mark the infinite level: 1001 gives true, and 1 to 3 give false.
		bool Infinite = int.Parse(Application.loadedLevelName) > 1000;
		foreach(string Name in new string[] { "Timer", "TimerShadow", "BabiesCounter", "BabiesCounterShadow", "BabyLogo", "GatesCounter", "GatesShadow" })
		{
			// The two gate objects exist only in the infinite level; the other five HUD objects
			// are made in every level.
			if(Infinite || !Name.StartsWith("Gates"))
			{
				Make(Name, null, 0f, 0f).AddComponent<Renderer>();
			}
		}
		GameObject.Find("Timer").AddComponent<TextMesh>();
		GameObject.Find("Timer").AddComponent<Chrono>();
		if(Infinite)
		{
			GameObject.Find("GatesCounter").AddComponent<TextMesh>();
			GameObject.Find("GatesCounter").AddComponent<GatesCounter>();
		}
		Make("Pause", null, 0f, 0f);
		Make("Menu", null, 0f, 0f);
		Screen("IntroLevelScreen", 0f, "title", "stars", "time", "msg-1", "msg-2", "BestScore", "start");
		Screen("LostLevelScreen", 1f, "Score", "BestScore", "quit", "restart");
		Screen("WinLevelScreen", 2f, "title", "current-stars", "current-time", "stars", "time", "quit", "restart", "next-lvl");
		for(int i = 0; i < 3; i++)
		{
			Make("Baby", null, 3f * i, 5f).tag = "baby";
		}
		GameObject Finish = Make("Finish", null, 20f, 0f);
		Finish.tag = "Finish";
		Finish.AddComponent<Collider2D>();
		GameLogic Logic = Make("GameLogic", null, 0f, 0f).AddComponent<GameLogic>();
		// Indexed by star count 0 to 3; the tests expect Stars[2] on the intro after a stored best
		// of two stars.
		Logic.Stars = new Sprite[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		Logic.LeaderBoardName = "";
		Logic.IsInfiniteLevel = Infinite;
		Make("PoolManager", null, 0f, 0f).AddComponent<PoolManager>();
		GameObject Alert = Make("Alert", null, 0f, 0f);
		Alert.AddComponent<SpriteRenderer>();
		Alert.AddComponent<Bipper>();
		Alerter Alerter = Alert.AddComponent<Alerter>();
		Alerter.Pos = new Vector3(1f, 2f, 5f);
		Alerter.Sprite = new Sprite();
		Alerter.BippingSpeed = 0.25f;
		Alerter.StaysOn = 3f;
		// Placed at y -5 with a y margin of 0.5; the tests expect 64 clones at y -4.5, -4.0 and so
		// on up to 27.
		GameObjectsArray Array = Make("GameObjectsArray", null, 0f, -5f).AddComponent<GameObjectsArray>();
		Array.GO = Enemy;
		Array.GOAlt = Rock;
		Array.Margins = new Vector3(2f, 0.5f, 0f);
		GameObject Fps = Make("FPS", null, 0f, 0f);
		Fps.AddComponent<TextMesh>();
		Fps.AddComponent<HUDFPS>();
		Make("GarbageCollectManager", null, 0f, 0f).AddComponent("GarbageCollectManager");
	}
	
	// A screen at its own depth, and its children: the sprites, texts and, on the UI layer, the buttons at y -2.
	static void Screen(string Tag, float Z, params string[] Children)
	{
		GameObject Screen = Make(Tag, null, 0f, 0f);
		Screen.transform.position = new Vector3(0f, 0f, Z);
		Screen.tag = Tag;
		float ButtonX = -2f;
		foreach(string Name in Children)
		{
			// Buttons take x -2, 0 and 2 in the order listed, so on the win screen they are quit,
			// restart and next-lvl, while start sits alone at -2.
			bool Button = Name == "start" || Name == "quit" || Name == "restart" || Name == "next-lvl";
			GameObject Child = Make(Name, Screen.transform, Button ? ButtonX : 0f, Button ? -2f : 0f);
			if(Button)
			{
				// Layer 5 is UI in LayerMask.NameToLayer's table, and Physics2D.Raycast matches
				// layers by that bit of the mask.
				Child.layer = 5;
				Child.AddComponent<Collider2D>();
				ButtonX += 2f;
			}
			else if(Name.EndsWith("stars"))
			{
				// Both stars and current-stars end in "stars" and get a sprite; every other
				// non-button child gets text.
				Child.AddComponent<SpriteRenderer>();
			}
			else
			{
				Child.AddComponent<TextMesh>();
			}
		}
	}
	
	static GameObject Make(string Name, Transform Parent, float X, float Y)
	{
		GameObject Made = new GameObject(Name);
		// The parent is set first and the local position second, so X and Y end up relative to the
		// parent and z is 0.
		Made.transform.parent = Parent;
		Made.transform.localPosition = new Vector3(X, Y, 0f);
		return Made;
	}
	
	// Frames of 1/32 s, a length that floats hold exactly.
	public static void Play(float Seconds)
	{
		// 1/32 is a power of two, so Played steps exactly: Play(1f) runs 32 frames, Play(0.5f)
		// runs 16 and Play(0.01f) runs one.
		for(float Played = 0f; Played < Seconds; Played += 1f / 32f)
		{
			Engine.Step(1f / 32f);
		}
	}
	
	// Taps a button of the open screen: start and quit sit at x -2, restart at 0, next-lvl at 2.
	public static void Tap(float X)
	{
		// Step clears the tap at the end of the frame, so one short frame delivers it exactly
		// once.
		Engine.Tap(X, -2f);
		Play(0.01f);
	}
	
	public static GameLogic Enter(string Level)
	{
		Application.LoadLevel(Level);
		Play(0.5f);
		return Logic();
	}
	
	// Enters level 1, taps start, plays, then finishes with the babies found, as the game's other scripts would.
	public static GameLogic Win(int Found)
	{
		GameLogic Played = Enter("1");
		Tap(-2f);
		Play(1f);
		Played.FoundBabies = Found;
		Played.ActivateFinish();
		Played.IsWinScreen = true;
		Play(1f);
		return Played;
	}
	
	// Enters the infinite level, taps start, passes the gates and loses.
	public static GameLogic Lose(int Gates)
	{
		GameLogic Played = Enter("1001");
		Tap(-2f);
		// The gate count is written straight into the counter, and DelayGameOverScreen is set half
		// a second past now, inside the following second of play.
		GameObject.Find("GatesCounter").GetComponent<GatesCounter>().Score = Gates;
		Played.DelayGameOverScreen = Time.time + 0.5f;
		Play(1f);
		return Played;
	}
	
	public static GameLogic Logic()
	{
		return GameObject.Find("GameLogic").GetComponent<GameLogic>();
	}
	
	public static string Text(GameObject Screen, string Child)
	{
		return Screen.transform.FindChild(Child).GetComponent<TextMesh>().text;
	}
	
	public static string Posted(string LeaderBoardId)
	{
		GPLeaderBoard Board = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LeaderBoardId);
		// A board that never got a score comes back null and prints as "nothing".
		return Board == null ? "nothing" : Board.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).score.ToString();
	}
	
	static void Main(string[] Args)
	{
		int Found = Args.Length > 0 ? int.Parse(Args[0]) : 2;
		int Gates = Args.Length > 1 ? int.Parse(Args[1]) : 7;
		Register();
		// Set after Register, which clears PlayerPrefs; with FPSOnOff 0 the tests expect no FPS
		// object.
		PlayerPrefs.SetInt("FPSOnOff", 1);
		GameObject Intro = Enter("1").StartScreen;
		Console.WriteLine("Intro: " + Text(Intro, "title") + ", best time " + Text(Intro, "time") + ", " + Text(Intro, "msg-1") + " / " + Text(Intro, "msg-2"));
		GameObject Win = Scenes.Win(Found).WinScreen;
		Console.WriteLine("Win: " + Text(Win, "title") + ", time " + Text(Win, "current-time") + ", best " + Text(Win, "time") + ", stars " + PlayerPrefs.GetInt("CurrentStarsLevel-1") + " (best " + PlayerPrefs.GetInt("StarsLevel-1") + ")");
		Console.WriteLine("Stored: played levels " + PlayerPrefs.GetInt("PlayedLevels") + ", won levels " + PlayerPrefs.GetInt("WonLevels") + ", higher level " + PlayerPrefs.GetInt("HigherLevel"));
		Console.WriteLine("Posted: level time " + Posted("board-1") + " ms, games won " + Posted("board-won") + ", saved birdies " + Posted("board-birdies") + ", achievements " + string.Join(" ", SA_Singleton<GooglePlayManager>.instance.UnlockedAchievements));
		Tap(2f);
		Play(3.5f);
		Console.WriteLine("Next level: scene " + Application.loadedLevelName + ", intro " + Text(Logic().StartScreen, "title"));
		GameObject Lost = Lose(Gates).GameOverScreen;
		Console.WriteLine("Lost infinite level: gates " + Text(Lost, "Score") + ", best " + Text(Lost, "BestScore") + ", posted " + Posted("board-1001"));
		Console.WriteLine("Ads shown: " + GameObject.Find("GeneralLoop").GetComponent<AdMob>().ShownInterstitials);
		Play(2f);
		Console.WriteLine("Alerter: despawned under PoolManager " + (GameObject.Find("PoolManager").transform.FindChild("Alert") != null));
		GameObject[] Made = GameObject.FindGameObjectsWithTag("Untagged");
		Console.WriteLine("GameObjectsArray: " + Made.Count(g => g.name == "Enemy(Clone)") + " enemies, " + Made.Count(g => g.name == "Rock(Clone)") + " rocks");
		TextMesh Fps = GameObject.Find("FPS").GetComponent<TextMesh>();
		Console.WriteLine("HUDFPS: " + Fps.text + ", green " + (Fps.color.g == 1f && Fps.color.r == 0f));
		Console.WriteLine("GarbageCollectManager: " + GC.CollectionCount(GC.MaxGeneration) + " full collections in " + Time.frameCount + " frames");
	}
}

/*
 * xUnit tests that play the game scripts through Scenes on the engine stub and check screens,
 * PlayerPrefs, posted scores, achievements, ads and helper objects. The constructor calls
 * Scenes.Register, which resets all of the engine's static state, so every test starts with empty
 * PlayerPrefs and no scene loaded. Because that state is static and shared, parallel test runs are
 * turned off.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	public GameTests()
	{
		Scenes.Register();
	}
	
	static Chrono Timer()
	{
		return GameObject.Find("Timer").GetComponent<Chrono>();
	}
	
	[Fact]
	public void EnteringShowsTheIntro()
	{
		PlayerPrefs.SetInt("StarsLevel-2", 2);
		// 6542 hundredths are 65.42 s, which the intro is expected to show as 1:05:42 beside the
		// two-star sprite.
		PlayerPrefs.SetInt("TimeLevel-2", 6542);
		GameLogic Logic = Scenes.Enter("2");
		Assert.Equal(new Vector3(1f, 1f, 1f), Logic.StartScreen.transform.localScale);
		Assert.Equal("Stage 2", Scenes.Text(Logic.StartScreen, "title"));
		Assert.Same(Logic.Stars[2], Logic.StartScreen.transform.FindChild("stars").GetComponent<SpriteRenderer>().sprite);
		Assert.Equal("1:05:42", Scenes.Text(Logic.StartScreen, "time"));
		Assert.Equal("Mind the enemies/on the way home", Scenes.Text(Logic.StartScreen, "msg-1") + "/" + Scenes.Text(Logic.StartScreen, "msg-2"));
		Assert.False(GameObject.Find("Timer").transform.renderer.enabled || GameObject.Find("BabyLogo").transform.renderer.enabled);
		Assert.Null(GameObject.Find("Pause") ?? GameObject.Find("Menu"));
		// An Alpha strictly between 0.1 and 0.9 half a second in means the fade started on entry
		// is still running.
		Assert.InRange(Logic.GetComponent<Transitions>().Alpha, 0.1f, 0.9f);
	}
	
	[Fact]
	public void TappingStartPlays()
	{
		GameLogic Logic = Scenes.Enter("1");
		Scenes.Tap(-2f);
		Scenes.Play(1f);
		Assert.Equal(100, Timer().ScoreTime());
		Assert.True(GameObject.Find("Timer").transform.renderer.enabled && GameObject.Find("BabiesCounter").transform.renderer.enabled);
		Assert.NotNull(GameObject.Find("Pause"));
		// Right after start the intro is moved out to x 4000 but is still active; 1.5 s later it
		// is expected to be switched off.
		Assert.Equal(4000f, Logic.StartScreen.transform.position.x);
		Assert.True(Logic.StartScreen.activeSelf);
		Scenes.Play(1.5f);
		Assert.False(Logic.StartScreen.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayedLevels"));
		Assert.True(Logic.GetComponent<AudioSource>().isPlaying);
	}
	
	[Fact]
	public void FinishingShowsTheWinScreen()
	{
		GameLogic Logic = Scenes.Win(3);
		Assert.True(GameObject.FindGameObjectWithTag("Finish").GetComponent<Collider2D>().isTrigger);
		Assert.Equal(2, PlayerPrefs.GetInt("HigherLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("WonLevels"));
		Assert.Equal(3, PlayerPrefs.GetInt("StarsLevel-1"));
		Assert.False(Timer().TimerOn);
		Assert.Equal(100, PlayerPrefs.GetInt("TimeLevel-1"));
		Assert.True(Logic.WinScreen.activeSelf);
		Assert.Equal(2f, Logic.WinScreen.transform.position.z);
		Assert.Equal("Stage 1", Scenes.Text(Logic.WinScreen, "title"));
		Assert.Equal("0:01:00", Scenes.Text(Logic.WinScreen, "current-time"));
		Assert.Same(Logic.Stars[3], Logic.WinScreen.transform.FindChild("current-stars").GetComponent<SpriteRenderer>().sprite);
	}
	
	/// <summary>
	/// The rows expect at least one star even when no babies are found, and three stars when a
	/// level has none to find.
	/// </summary>
	[Theory]
	[InlineData(3, 3, 3)]
	[InlineData(2, 3, 2)]
	[InlineData(1, 2, 1)]
	[InlineData(0, 3, 1)]
	[InlineData(0, 0, 3)]
	public void StarsFollowTheShareOfBabiesFound(int Found, int Total, int Stars)
	{
		GameLogic Logic = Scenes.Enter("1");
		Logic.TotalBabies = Total;
		Logic.FoundBabies = Found;
		Logic.ActivateFinish();
		Assert.Equal(Stars, PlayerPrefs.GetInt("CurrentStarsLevel-1"));
	}
	
	/// <summary>
	/// A stored 0 counts as no record and gives way to the new 100, a stored 1 beats 100 and stays,
	/// and 999999 is replaced; the stored 3 stars must survive a one-baby win.
	/// </summary>
	[Theory]
	[InlineData(0, false)]
	[InlineData(1, true)]
	[InlineData(999999, false)]
	public void BestsKeepTheLowestTimeAndMostStars(int StoredTime, bool Kept)
	{
		PlayerPrefs.SetInt("TimeLevel-1", StoredTime);
		PlayerPrefs.SetInt("StarsLevel-1", 3);
		Scenes.Win(1);
		Assert.Equal(Kept ? StoredTime : 100, PlayerPrefs.GetInt("TimeLevel-1"));
		Assert.Equal(3, PlayerPrefs.GetInt("StarsLevel-1"));
	}
	
	[Fact]
	public void LosingTheInfiniteLevelKeepsAndPostsTheBestGates()
	{
		GameLogic Logic = Scenes.Lose(7);
		Assert.True(Logic.GameOverScreen.activeSelf);
		Assert.False(Timer().TimerOn);
		Assert.Equal("7", Scenes.Text(Logic.GameOverScreen, "BestScore"));
		Assert.Equal("7", GameObject.Find("GatesCounter").GetComponent<TextMesh>().text);
		Assert.Equal("7", Scenes.Posted("board-1001"));
		// A worse run shows its own 3 but keeps the best and the board at 7, and the later 9
		// replaces both.
		Logic = Scenes.Lose(3);
		Assert.Equal("3", Scenes.Text(Logic.GameOverScreen, "Score"));
		Assert.Equal("7", Scenes.Text(Logic.GameOverScreen, "BestScore"));
		Assert.Equal("7", Scenes.Posted("board-1001"));
		Scenes.Lose(9);
		Assert.Equal(9, PlayerPrefs.GetInt("GatesLevel-1001"));
		Assert.Equal("9", Scenes.Posted("board-1001"));
	}
	
	[Fact]
	public void ScreenButtonsLoadTheirScenes()
	{
		Scenes.Win(3);
		// Restart sits at x 0 and reloads the same level, next-lvl at x 2 moves to level 2, and
		// after a forced game over, quit at x -2 loads start-screen.
		Scenes.Tap(0f);
		Scenes.Play(1.1f);
		Assert.Equal("1", Application.loadedLevelName);
		Assert.True(Timer().TimerOn);
		Scenes.Logic().IsWinScreen = true;
		Scenes.Play(0.5f);
		Scenes.Tap(2f);
		Scenes.Play(3.5f);
		Assert.Equal("2", Application.loadedLevelName);
		Assert.Equal(new Vector3(1f, 1f, 1f), Scenes.Logic().StartScreen.transform.localScale);
		Scenes.Logic().DelayGameOverScreen = Time.time;
		Scenes.Play(0.5f);
		Scenes.Tap(-2f);
		Scenes.Play(1.1f);
		Assert.Equal("start-screen", Application.loadedLevelName);
	}
	
	[Fact]
	public void StartingSignsIn()
	{
		SA_Singleton<GooglePlayConnection>.instance.disconnect();
		Scenes.Enter("1");
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
	}
	
	[Fact]
	public void WinningPostsScoresAndAchievements()
	{
		Scenes.Win(3);
		// The level time goes out in milliseconds, so 100 hundredths post as 1000. Three babies
		// reach only birdies-1, stage 1 only stage-1, and one three-star level only 3stars-1.
		Assert.Equal("1000", Scenes.Posted("board-1"));
		Assert.Equal("1", Scenes.Posted("board-won"));
		Assert.Equal("3", Scenes.Posted("board-birdies"));
		Assert.Equal(new string[] { "3stars-1", "birdies-1", "stage-1" }, SA_Singleton<GooglePlayManager>.instance.UnlockedAchievements.OrderBy(a => a));
		Scenes.Win(0);
		Assert.Equal("2", Scenes.Posted("board-won"));
		Assert.Equal("3", Scenes.Posted("board-birdies"));
	}
	
	[Fact]
	public void NothingIsPostedUnmappedDisconnectedOrOffAndroid()
	{
		// With the first name no longer "1", level 1 maps to string.Empty, and that id is expected
		// to get nothing. The later wins, made while disconnected or off Android, must not raise
		// games won past 1.
		Scenes.GeneralLoop.GetComponent<GooglePlay_Leaderboards>().Names[0] = "unmapped";
		Scenes.Win(3);
		Assert.Equal("nothing", Scenes.Posted(""));
		SA_Singleton<GooglePlayConnection>.instance.disconnect();
		Scenes.Win(3);
		SA_Singleton<GooglePlayConnection>.instance.connect();
		GameObject.Find("GeneralLoop").GetComponent<BuildingFor>().Android = false;
		Scenes.Win(3);
		Assert.Equal("1", Scenes.Posted("board-won"));
	}
	
	[Fact]
	public void EndOfLevelAdsFollowTheLevelChance()
	{
		// Index 1 is level 1's ad chance, so at -1 the win shows no ad, while the 100 at index 0
		// for the infinite level gives one ad on losing.
		Scenes.GeneralLoop.GetComponent<LoopGeneral>().AdOnWinPerCentageChange[1] = -1;
		Scenes.Lose(5);
		AdMob AdMob = GameObject.Find("GeneralLoop").GetComponent<AdMob>();
		Assert.Equal(1, AdMob.ShownInterstitials);
		Scenes.Win(3);
		Assert.Equal(1, AdMob.ShownInterstitials);
	}
	
	[Fact]
	public void AlertBlinksAtItsPlaceThenIsDespawned()
	{
		Scenes.Enter("1");
		GameObject Alert = GameObject.Find("Alert");
		Assert.Same(Camera.main.transform, Alert.transform.parent);
		Assert.Equal(new Vector3(1f, 2f, 5f), Alert.transform.localPosition);
		Assert.NotNull(Alert.GetComponent<SpriteRenderer>().sprite);
		bool Shown = Alert.transform.renderer.enabled;
		Scenes.Play(0.25f);
		Assert.NotEqual(Shown, Alert.transform.renderer.enabled);
		Scenes.Play(2.5f);
		Assert.False(Alert.activeSelf);
		Assert.Same(GameObject.Find("PoolManager").transform, Alert.transform.parent);
	}
	
	[Fact]
	public void ArrayFillsSixtyFourSlotsWithEnemiesAndRocks()
	{
		int Enemies = 0;
		foreach(string Level in new string[] { "1", "2", "3" })
		{
			Scenes.Enter(Level);
			GameObject[] Made = GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name.EndsWith("(Clone)")).ToArray();
			// Slots run from i = 1 to 64 at y = -5 + 0.5i, which is -4.5 to 27, and each holds one
			// clone, either an enemy or a rock.
			Assert.Equal(Enumerable.Range(1, 64).Select(i => -5f + 0.5f * i), Made.Select(g => g.transform.position.y).OrderBy(y => y));
			foreach(GameObject Enemy in Made.Where(g => g.name == "Enemy(Clone)"))
			{
				Enemy1 Settings = Enemy.transform.FindChild("Enemy1").GetComponent<Enemy1>();
				Assert.False(Settings.IsOut);
				Assert.InRange(Settings.DelayStart, 0.5f, 2f);
				Assert.Equal(30f, Settings.BiteTriggerPlayerDistance);
				Assert.InRange(Settings.TimeInOutTrigger, 1f, 2f);
				Assert.InRange(Settings.GetOutSpeed, 3f, 5f);
				Enemies++;
			}
		}
		// Across the three levels, 192 slots in all, at least one and at most 64 are enemies.
		Assert.InRange(Enemies, 1, 64);
	}
	
	/// <summary>
	/// At 32 frames per second the text is green, at 20 yellow (r 1, g 0.92), and at 8 red; with
	/// FPSOnOff 0 no FPS object is found.
	/// </summary>
	[Theory]
	[InlineData(1, 32, "32 FPS", 0f, 1f)]
	[InlineData(1, 20, "20 FPS", 1f, 0.92f)]
	[InlineData(1, 8, "8 FPS", 1f, 0f)]
	[InlineData(0, 32, null, 0f, 0f)]
	public void FpsCounterShowsTheRateInItsColor(int OnOff, int Rate, string Shown, float Red, float Green)
	{
		PlayerPrefs.SetInt("FPSOnOff", OnOff);
		Application.LoadLevel("1");
		// Loading without Enter leaves this single frame of 1/Rate s as the only one played.
		Engine.Step(1f / Rate);
		GameObject Fps = GameObject.Find("FPS");
		Assert.Equal(Shown, Fps ? Fps.GetComponent<TextMesh>().text : null);
		Assert.Equal(new float[] { Red, Green }, Fps ? new float[] { Fps.GetComponent<TextMesh>().color.r, Fps.GetComponent<TextMesh>().color.g } : new float[] { 0f, 0f });
	}
	
	[Fact]
	public void GarbageIsCollectedEveryThirtyFrames()
	{
		Scenes.Enter("1");
		int Before = System.GC.CollectionCount(System.GC.MaxGeneration);
		// 30/32 s is exactly 30 frames of Play.
		Scenes.Play(30f / 32f);
		Assert.True(System.GC.CollectionCount(System.GC.MaxGeneration) > Before);
	}
}

/*
 * Tests for the game's host, driven through text commands such as wait, click, tap, hit, key and
 * quit, with results read from scene names, UI texts, object states, saved prefs and what the host
 * prints to the console. The constructor resets the engine and the shared singletons and boots the
 * host again, so each test starts from the splash screens with empty prefs. The helpers capture
 * console output, find objects by name and bundle common command sequences such as entering a game
 * or clearing a set.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's host afresh at InitScene and drives it with the example's commands.
public class GameTests
{
	/// <summary>
	/// Captures everything the host writes to the console; Printed reads it and then empties it.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");

	/// <summary>
	/// The order matters: the prefs file is deleted and the console redirected before the reset and
	/// the boot. Otherwise saved choices, records or the first-run flag from an earlier test could
	/// leak in, and early boot output would be lost.
	/// </summary>
	public GameTests()
	{
		File.Delete(prefs);
		Console.SetOut(output);
		// The last test's objects go before the stand-ins start over.
		Engine.Reset(prefs);
		// The ad manager and push service are replaced before Host.Boot so that the boot runs
		// against fresh instances.
		AdmobManager.Instance = new AdmobManager();
		ObtavelPushService.Instance = new ObtavelPushService();
		Host.Boot(prefs);
	}

	static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Host.Do(command);
	}

	static string Scene { get { return SceneManager.GetActiveScene().name; } }

	static string Text(string name)
	{
		return Host.Find(name).GetComponent<Text>().text;
	}

	static bool Active(string name)
	{
		// Returns false both when the object is inactive and when no object of that name exists,
		// so it can check for objects that have been destroyed.
		return Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);
	}

	static Transform Place(string name)
	{
		return Host.Find(name).transform;
	}

	// What was printed since the last call.
	string Printed()
	{
		string s = output.ToString();
		// Clearing the buffer means each call sees only the output since the previous call.
		output.GetStringBuilder().Clear();
		return s;
	}

	static void Game()
	{
		// The 8 seconds cover the splash sequence timed in the launch test (1.5 + 2.5 + 4), and
		// the 3 seconds cover the fade out, load and fade in after Play.
		Run("wait 8", "click Play", "wait 3");
	}

	// One throw that knocks the five blocks of the current set out.
	static void Clear()
	{
		// A single tap is followed by hits on all five boxes before the throw ends, which is what
		// counts as clearing the set in one throw.
		Run("wait 0.5", "tap 540 1400", "wait 0.1", "hit Box1 0 12", "hit Box2 0 12", "hit Box3 0 12", "hit Box4 0 12", "hit Box5 0 12", "wait 0.3");
	}

	static void Miss()
	{
		// The 2-second wait lets the throw run out without hitting anything.
		Run("wait 0.5", "tap 540 1400", "wait 2");
	}

	[Fact]
	public void Launch_PlaysTheSplashesThenOpensTheMainMenu()
	{
		Run("wait 1.5");
		Assert.Equal("OBTAVELSplash", Scene);
		Run("wait 2.5");
		Assert.Equal("CallavikSplash", Scene);
		Run("wait 4");
		Assert.Equal("MainMenu", Scene);
		string printed = Printed();
		// Only checks that each line appears somewhere in the output, not the order of the lines.
		foreach (string line in new[] { "StartApplication", "Billing: init", "Ads: init", "screen OBTAVELSplash", "screen CallavikSplash", "screen MainMenu" })
			Assert.Contains(line, printed);
	}

	[Fact]
	public void Launch_WithNews_OpensPush()
	{
		ObtavelPushService.Instance.Deliver();
		Run("wait 8");
		Assert.Equal("Push", Scene);
	}

	[Fact]
	public void SwitchScene_FadesOutLoadsAndFadesIn()
	{
		Run("wait 8", "click Play", "wait 0.5");
		Assert.Equal("MainMenu", Scene);
		Assert.True(Active("FadeScreen"));
		Run("wait 2");
		Assert.Equal("Game", Scene);
		Assert.False(Active("FadeScreen"));
	}

	[Fact]
	public void SwitchScene_DuringATransitionIsDropped_TheNextIsTaken()
	{
		// The switch to the main menu is requested while the fade started by Play is still
		// running, so it is dropped. The second request comes after the transition ends, so it is
		// taken.
		Run("wait 8", "click Play");
		SceneLoader.Instance.SwitchToScene(SceneLoader.Scenes.MainMenu);
		Run("wait 3");
		Assert.Equal("Game", Scene);
		SceneLoader.Instance.SwitchToScene(SceneLoader.Scenes.MainMenu);
		Run("wait 3");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void Ads_InterstitialAndLoadingScreenOnLeavingTheGame_BannerPlacedPerScene()
	{
		Game();
		Assert.True(AdmobManager.Instance.bannerShown);
		Assert.Equal(AdmobAd.AdLayout.Bottom_Centered, AdmobManager.Instance.BannerAdPosition);
		Run("wait 90", "key Escape", "click MainMenu");
		bool loading = false;
		// The loading screen appears only briefly, so the loop polls it on each of 150 frames and
		// keeps any true result.
		for (int i = 0; i < 150; i++, Engine.Frame())
			loading |= Active("LoadingScreen(Clone)");
		Assert.True(loading);
		Assert.Contains("interstitial shown", Printed());
		Assert.False(AdmobManager.Instance.bannerShown);
	}

	[Fact]
	public void Ads_NoInterstitialLeavingPushOrMainMenu_WithinNinetySeconds_OrOnceAdsAreOff()
	{
		ObtavelPushService.Instance.Deliver();
		Run("wait 98");
		SceneLoader.Instance.SwitchToScene(SceneLoader.Scenes.Game);
		Run("wait 3");
		SceneLoader.Instance.SwitchToScene(SceneLoader.Scenes.MainMenu);
		Run("wait 3", "click Play", "wait 3");
		SceneLoader.Instance.SwitchToScene(SceneLoader.Scenes.MainMenu);
		Run("wait 3");
		BillingManager.Instance.Pay("admob");
		Run("wait 90", "click Play", "wait 3");
		SceneLoader.Instance.SwitchToScene(SceneLoader.Scenes.MainMenu);
		Run("wait 3");
		// There is exactly one interstitial, from the first time the game is left. Leaving Push
		// gives none, leaving the game again within 90 seconds gives none, and leaving after the
		// ads purchase gives none.
		Assert.Single(Regex.Matches(Printed(), "interstitial shown"));
	}

	[Fact]
	public void Difficulty_TogglesSaveTheChoice_AndTheGameUsesItsBlockMass()
	{
		Run("wait 8");
		Assert.True(Host.Find("Hard").GetComponent<Toggle>().isOn);
		Run("click Easy");
		Assert.False(Host.Find("Hard").GetComponent<Toggle>().isOn);
		Assert.Equal(1, PlayerPrefs.GetInt("EasyModeEnabled"));
		Run("click Play", "wait 3");
		// Easy mode is expected to give each block a mass of 1.
		Assert.Equal(1, Host.Find("Box1").GetComponent<Rigidbody>().mass);
	}

	[Fact]
	public void SoundSettings_CheckedTogglesTurnMusicSoundsAndVibrationOff()
	{
		Run("wait 8");
		Assert.Contains("Audio plays GameBackground (loop)", Printed());
		Run("click Music", "click Sounds", "click Vibro");
		Assert.Contains("Audio stops GameBackground", Printed());
		Assert.False(GameSettings.IsMusicEnabled() || GameSettings.IsSoundsEnabled() || GameSettings.IsVibroEnabled());
		Run("click Website");
		Assert.DoesNotContain("Audio plays", Printed());
		Assert.DoesNotContain("Vibrate", Printed());
	}

	[Fact]
	public void AudioToggle_ShowsOffAsChecked_AndItsStartWritesNothingBack()
	{
		GameSettings.EnableSounds(false);
		Run("wait 8");
		Assert.True(Host.Find("Sounds").GetComponent<Toggle>().isOn);
		Assert.False(Host.Find("Music").GetComponent<Toggle>().isOn);
		Assert.DoesNotContain("Toggle action", Printed());
	}

	[Fact]
	public void ButtonClick_PlaysTheClickSoundAndVibrates()
	{
		Run("wait 8");
		// Discards the menu's startup output, so the checks below see only what the click printed.
		Printed();
		Run("click Like");
		string printed = Printed();
		Assert.Contains("Audio plays Button - Click", printed);
		Assert.Contains("Vibrate", printed);
	}

	[Fact]
	public void Language_IsSavedAndTheFlagChangesAtOnce()
	{
		Run("wait 8", "click Lang", "click fr");
		Assert.Equal("fr", Host.Find("Lang").GetComponent<Image>().sprite.name);
		Assert.Equal(Languages.Language.fr, Languages.GetLanguage());
		Assert.False(Host.Find("en").GetComponent<Toggle>().isOn);
	}

	[Fact]
	public void SettingsPanels_OpenAndClose()
	{
		bool? locked = null;
		CanvasBlocker.Callback listener = l => locked = l;
		CanvasBlocker.OnCanvasLocked += listener;
		Run("wait 8", "click Lang", "wait 0.3");
		// The precision argument rounds both values to 3 decimals, which absorbs small errors left
		// by the tween.
		Assert.Equal(1, Place("LangPannel").localScale.x, 3);
		Assert.True(locked);
		Run("click Blocker", "wait 0.3");
		// The listener is removed so that the static event does not keep this test's handler into
		// later tests.
		CanvasBlocker.OnCanvasLocked -= listener;
		Assert.Equal(0, Place("LangPannel").localScale.x, 3);
		Assert.False(Active("Blocker"));
		Assert.False(locked);
		Run("click Settings", "wait 0.6");
		// When open, the settings menu sits at y 300 and the rotator is turned 180 degrees. A
		// second click brings both back to 0.
		Assert.Equal(300, Place("SettingsMenu").localPosition.y, 3);
		Assert.Equal(180, Place("Rotator").localRotation.eulerAngles.z, 3);
		Run("click Settings", "wait 0.6");
		Assert.Equal(0, Place("SettingsMenu").localPosition.y, 3);
		Assert.Equal(0, Place("Rotator").localRotation.eulerAngles.z, 3);
	}

	[Fact]
	public void RemoveAds_IsUnpaidHere_APaymentTurnsAdsOff()
	{
		Run("wait 8", "click Settings", "wait 0.6", "click RemoveAds");
		Assert.Contains("purchase admob not paid", Printed());
		Assert.True(Active("RemoveAds"));
		BillingManager.Instance.Pay("admob");
		Assert.True(AdmobManager.Instance.isAdvertsDisabled);
		Assert.False(Active("RemoveAds"));
		// After the purchase hides the RemoveAds button, the settings menu shrinks to a height of
		// 190 and moves to y 190.
		Assert.Equal(190, ((RectTransform)Place("SettingsMenu")).sizeDelta.y);
		Assert.Equal(190, Place("SettingsMenu").localPosition.y);
	}

	[Fact]
	public void RateApp_OpensTheStoreAddress()
	{
		Run("wait 8", "click Like");
		Assert.Contains("Open URL market://details?id=com.example.game", Printed());
	}

	[Fact]
	public void StudioSite_OpensItsUrl()
	{
		Run("wait 8", "click Website");
		Assert.Contains("Open URL http://www.studio.example/", Printed());
	}

	[Fact]
	public void Throw_TakesAnAttempt_AndAStalledShotBursts()
	{
		Game();
		Run("tap 540 1400", "wait 0.5");
		// The shot is checked just after the tap, before it stalls and bursts at around 2 seconds.
		Assert.True(Place("Shot").position.y > -6);
		Assert.Equal("7", Text("Attempts"));
		Run("wait 1.5");
		Assert.False(Active("Shot"));
		Assert.Contains("Audio plays poof", Printed());
	}

	[Fact]
	public void Swipe_IsIgnoredWithNoAttemptsLeft()
	{
		Game();
		// Sets the count directly to skip playing through all the attempts.
		GameController.Instance.attemptsCount = 0;
		Run("tap 540 1400");
		Assert.False(Active("Shot"));
	}

	[Fact]
	public void Score_ABlockKnockedOutAddsTen()
	{
		Game();
		Run("tap 540 1400", "wait 0.1", "hit Box1 0 12");
		string printed = Printed();
		Assert.Contains("Animator Box1: startA", printed);
		Assert.Contains("Audio plays hit", printed);
		Run("wait 0.1");
		Assert.Equal("10", Text("Score"));
		Assert.True(Active("Explosion(Clone)"));
	}

	[Fact]
	public void Figures_FiveBlocksOutBringTheNextSet_OneThrowIsAStrike()
	{
		Game();
		Clear();
		Assert.Equal("STRIKE", Text("StrikeTitle"));
		Assert.Equal("150", Text("Score"));
		Run("wait 0.5");
		Assert.Equal("2/5", Text("Figures"));
		Assert.True(Active("Box1"));
	}

	[Fact]
	public void StrikeSeries_GrowsWithEachOneThrowSet_AndAMissDoesNotBreakIt()
	{
		Game();
		foreach (string expected in new[] { "STRIKE +100", "DOUBLE +200", "MONSTER +300" })
		{
			Clear();
			Assert.Equal(expected, Text("StrikeTitle") + " " + Text("StrikeValue"));
		}
		Miss();
		Clear();
		// The miss does not reset the series, so the fourth one-throw set shows +400.
		Assert.Equal("MONSTER +400", Text("StrikeTitle") + " " + Text("StrikeValue"));
	}

	[Fact]
	public void StrikeSeries_ASetLeftAfterAThrowBreaksIt()
	{
		Game();
		Clear();
		// The first throw hits only Box1. The second throw clears the other four, so the set takes
		// two throws and earns no strike: 150 + 5 × 10 = 200.
		Run("wait 0.5", "tap 540 1400", "wait 0.1", "hit Box1 0 12", "wait 2", "tap 540 1400", "wait 0.1", "hit Box2 0 12", "hit Box3 0 12", "hit Box4 0 12", "hit Box5 0 12", "wait 0.3");
		Assert.False(Active("Strike"));
		Assert.Equal("200", Text("Score"));
		Clear();
		Assert.Equal("STRIKE +100", Text("StrikeTitle") + " " + Text("StrikeValue"));
	}

	[Fact]
	public void GameOver_EveryFigureCleared_AddsTheAttemptsBonusAndSavesTheBest()
	{
		Game();
		for (int i = 0; i < 5; i++)
			Clear();
		Run("wait 2");
		Assert.Equal("1550", Text("GameOverScore"));
		Assert.Equal("5", Text("GameOverAttempts"));
		Assert.Equal("+300 ATTEMPTS BONUS", Text("Bonus"));
		Assert.Equal("1550", Text("Record"));
		Assert.False(Active("Continue"));
		// Hard is the default difficulty (checked in the difficulty test), so the best score is
		// saved under recordHard.
		Assert.Equal(1550, PlayerPrefs.GetInt("recordHard"));
	}

	[Fact]
	public void GameOver_AttemptsRunOut_SavesUnderTheEasyKey()
	{
		Run("wait 8", "click Easy", "click Play", "wait 3");
		Clear();
		// The clear uses one attempt and these seven misses use up the rest, so the game ends
		// without the attempts bonus.
		for (int i = 0; i < 7; i++)
			Miss();
		Run("wait 1.5");
		Assert.True(Active("GameOver"));
		Assert.Equal("", Text("Bonus"));
		Assert.Equal(150, PlayerPrefs.GetInt("recordEasy"));
		// The default of -1 shows that no hard-mode record was written.
		Assert.Equal(-1, PlayerPrefs.GetInt("recordHard", -1));
	}

	[Fact]
	public void GameOver_ALowerScoreLeavesTheBestAlone()
	{
		// Set after the boot but before the game, so the game-over screen compares against 5000.
		PlayerPrefs.SetInt("recordHard", 5000);
		Game();
		for (int i = 0; i < 5; i++)
			Clear();
		Run("wait 2");
		Assert.Equal("5000", Text("Record"));
		Assert.Equal(5000, PlayerPrefs.GetInt("recordHard"));
	}

	[Fact]
	public void Pause_BackKeyStopsPlayWithoutBonusOrRecord_UnPauseResumes()
	{
		Game();
		Clear();
		// The tap after pausing must not start a throw.
		Run("wait 1", "key Escape", "tap 540 1400");
		Assert.True(Active("Continue"));
		Assert.False(Active("Shot"));
		Assert.Equal("150", Text("GameOverScore"));
		Assert.Equal("", Text("Bonus"));
		Assert.Equal(-1, PlayerPrefs.GetInt("recordHard", -1));
		Run("click Continue", "tap 540 1400");
		Assert.False(Active("GameOver"));
		Assert.True(Active("Shot"));
	}

	[Fact]
	public void FirstRun_ShowsTheSwipeTutorialOnTheFirstGameOnly()
	{
		Game();
		Assert.True(Active("SwipeTutorial"));
		// Restart is reached from the pause screen opened by Escape.
		Run("key Escape", "click Restart", "wait 3");
		Assert.False(Active("SwipeTutorial"));
	}

	[Fact]
	public void Quit_SavesTheSettingsAndTellsAnalytics()
	{
		Run("wait 8", "click Easy", "quit");
		Assert.Contains("CloseApplication", Printed());
		// Quit is expected to flush the prefs to the file given to Host.Boot, in a key=value form.
		Assert.Contains("EasyModeEnabled=1", File.ReadAllText(prefs));
	}
}

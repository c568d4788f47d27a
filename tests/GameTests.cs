/*
 * Drives the game's scripts with the same Player.Do commands a console user types, then checks
 * visible objects, PlayerPrefs, statics and Engine's log. Play opens a scene by build index, so a
 * test can start mid-flow with whatever prefs it set first. The helpers go through
 * GameObject.Find, which sees only objects active in the hierarchy, so "shown" means the object
 * and all its ancestors are active. Tests run one at a time because they share Engine's static
 * scene and log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using EVP;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Runs the game's scripts in the player's scenes, driven by the player's commands. The engine's state is global,
/// so each test starts from a reset one.
/// </summary>
public class GameTests {

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test; Engine.Open in
	/// Play clears objects and routines itself.
	/// </summary>
	public GameTests () {
		PlayerPrefs.DeleteAll ();
		GamePlayValues.isGamePaused = GamePlayValues.islevelCompleted = GamePlayValues.isLevelFailed = false;
		GamePlayValues.isButtonsConrtol = GamePlayValues.isSteeringConrtol = GamePlayValues.isAccelerometerConrtol = false;
		GamePlayValues.isMusicOn = true;
		_Constants.TotalCash = 0;
		_Constants.Adcheck = false;
		LevelManagerScript.levelCash = 0;
		// Pausing sets timeScale to 0 and Frame scales time by it, so a leftover 0 would stop
		// every coroutine wait in the next test.
		Time.timeScale = 1;
		Engine.log.Clear ();
		Engine.quit = false;
		Scenes.Install ();
	}

	/// <summary>
	/// Unlike Player.Main, Play loads and saves no prefs file, so the prefs a test sets before Play
	/// are what the scripts read.
	/// </summary>
	static void Play (int scene, params string[] commands) {
		Engine.Open (scene);
		Do (commands);
	}
	static void Do (params string[] commands) {
		foreach (string command in commands) Player.Do (command);
	}
	static string Scene => SceneManager.GetActiveScene ().name;
	static bool Shown (string name) => GameObject.Find (name) != null;
	/// <summary>
	/// Throws when no active object has the name, which fails the test; among same-named labels,
	/// the first active one wins.
	/// </summary>
	static string Text (string name) => GameObject.Find (name).GetComponent<Text> ().text;
	static bool ChildShown (string parent, string child) => GameObject.Find (parent).transform.FindChild (child).gameObject.activeSelf;
	static VehicleStandardInput Inputs => GameObject.Find ("GameManager").GetComponent<VehicleStandardInput> ();

	[Fact]
	public void SplashOpensTheMainMenuAfterTwoSeconds () {
		// After 19 frames of 0.1 s the splash is still up and the 20th opens the menu; Frame's
		// 1e-6 tolerance takes up float error in the sum.
		Play (0, "wait 1.9");
		Assert.Equal ("UISplashScreen", Scene);
		Do ("wait 0.1");
		Assert.Equal ("UIMainMenu", Scene);
	}

	[Fact]
	public void MainMenuButtons () {
		Play (1, "tap OnExitClick");
		Assert.True (Shown ("ExitPanel") && !Shown ("GamePanel"));
		Do ("tap OnNoClick");
		Assert.True (Shown ("GamePanel") && !Shown ("ExitPanel"));
		Do ("key escape");
		Assert.True (Shown ("ExitPanel") && !Shown ("GamePanel"));
		Do ("tap OnRateUsClick", "tap OnMoreGamesClick");
		Assert.Equal (1, PlayerPrefs.GetInt ("isRateUsDone"));
		Assert.Contains ("open: https://play.google.com/store/apps/details?id=com.example.thisgame", Engine.log);
		Assert.Contains ("open: market://search?q=pub:Sample Publisher", Engine.log);
		// Quit only sets Engine.quit; the scene stays open, so the Play tap that follows still
		// runs.
		Do ("tap OnYesClick");
		Assert.True (Engine.quit);
		Do ("tap OnPlayClick");
		Assert.Equal ("VehicleSelectionScene", Scene);
	}

	[Fact]
	public void VehicleShopBuysAndSelects () {
		// TotalXps is the vehicle shop's balance: 6000 covers vehicle 1 at 5000 and leaves 1000.
		PlayerPrefs.SetInt ("TotalXps", 6000);
		Play (2, "tap OnNextVehicle");
		Assert.Contains ("ad: banner 0", Engine.log);
		Assert.Equal ("6000", Text ("Cash"));
		Assert.Equal ("5000", Text ("Price"));
		Do ("tap OnBuyClick");
		Assert.True (Shown ("SufficientBuy"));
		// OnBuyClick only opens the confirm dialog; BuyButton pays, marks R1 owned and closes the
		// dialog.
		Do ("tap BuyButton");
		Assert.Equal (1000, PlayerPrefs.GetInt ("TotalXps"));
		Assert.Equal (1, PlayerPrefs.GetInt ("R1"));
		Assert.Equal ("SELECTED", Text ("Price"));
		Assert.True (Shown ("Select") && !Shown ("Buy") && !Shown ("SufficientBuy"));
		// Vehicle 2 costs 10000 against the 1000 left, so BuyButton opens BuyDialog instead, and
		// it is gone after 30 frames of waiting.
		Do ("tap OnNextVehicle", "tap OnBuyClick", "tap Buycancel");
		Assert.Equal ("10000", Text ("Price"));
		Assert.False (Shown ("SufficientBuy"));
		Do ("tap BuyButton");
		Assert.True (Shown ("BuyDialog"));
		Do ("wait 3");
		Assert.False (Shown ("BuyDialog"));
		// Back on owned vehicle 1, selecting stores 1 under VehicleId and opens level selection.
		Do ("tap OnPreviousVehicle", "tap OnSelect");
		Assert.Equal (1, PlayerPrefs.GetInt ("VehicleId"));
		Assert.Equal ("UILevelSelection", Scene);
		Play (2, "tap OnBack");
		Assert.Equal ("UIMainMenu", Scene);
	}

	[Fact]
	public void ItemShopBrowsesBuysAndSelects () {
		PlayerPrefs.SetInt ("PlayerTotalCash", 10000);
		Play (3, "tap OnForwardClick");
		// Vehicle 1's specs as Scenes derives them: 100+20, 120+10, 50+5 and prices[1].
		Assert.Equal (new[] { "Vehicle 1", "120", "130", "55", "5000" }, new[] { "Name", "Power", "Speed", "Brake", "Price" }.Select (Text));
		Assert.True (Shown ("Previous") && Shown ("Buy") && !Shown ("Select"));
		Do ("tap OnBuyClick");
		Assert.Equal ("$5000", Text ("Balance"));
		Assert.Equal (1, PlayerPrefs.GetInt ("car_1"));
		Do ("tap OnForwardClick", "tap OnBuyClick");
		// Vehicle 2 costs 10000 against the 5000 left, so the purchase is refused with a toast.
		Assert.Contains ("toast: Your Balance is Insufficient", Engine.log);
		Do ("tap OnForwardClick", "tap OnForwardClick", "tap OnForwardClick");
		Assert.Equal ("Vehicle 5", Text ("Name"));
		Assert.False (Shown ("Forward"));
		Do ("tap OnPreviousClick", "tap OnPreviousClick", "tap OnPreviousClick", "tap OnPreviousClick");
		Assert.True (Shown ("Select") && !Shown ("Buy"));
		Do ("tap OnSelectClick");
		Assert.Equal (1, PlayerPrefs.GetInt ("VehicleId"));
		Assert.Equal ("UILevelSelection", Scene);
		Play (3, "tap OnBackClick");
		Assert.Equal ("UIMainMenu", Scene);
	}

	[Fact]
	public void LevelSelectionStartsAnUnlockedLevel () {
		PlayerPrefs.SetInt ("unlockedLevels", 2);
		Play (4, "tap OnImageClicked 3");
		Assert.Contains ("open: market://details?id=com.example.game3", Engine.log);
		Assert.False (ChildShown ("Level2", "Lock"));
		Assert.True (ChildShown ("Level3", "Lock"));
		// Taken from Engine.objects because it starts hidden and Find would miss it; the reference
		// can still be read after the scene is replaced.
		GameObject loading = Engine.objects.First (o => o.name == "LoadingScreen");
		Do ("tap OnLevelClick 2");
		Assert.True (ChildShown ("Level2", "Selected"));
		Do ("tap OnNextClick");
		Assert.True (loading.activeSelf);
		Assert.Equal (2, PlayerPrefs.GetInt ("levelNumber"));
		Assert.Equal ("GamePlay", Scene);
		Play (4, "tap OnBackClick");
		Assert.Equal ("VehicleSelectionScene", Scene);
		// Six unlocked levels exceed the five that are built; the scene must still open without an
		// exception line and leave Level5 unlocked.
		PlayerPrefs.SetInt ("unlockedLevels", 6);
		Play (4);
		Assert.False (ChildShown ("Level5", "Lock"));
		Assert.DoesNotContain (Engine.log, l => l.StartsWith ("exception"));
	}

	[Fact]
	public void OverlayPausesCompletesAndLeaves () {
		PlayerPrefs.SetInt ("levelNumber", 1);
		PlayerPrefs.SetInt ("PlayerTotalCash", 700);
		LevelManagerScript.levelCash = 250;
		// There are two cash sources: the paused panel shows levelCash, and after complete the
		// completed panel shows PlayerTotalCash.
		Play (5, "tap OnPauseClick");
		Assert.True (Shown ("PausedPanel") && !Shown ("GamePlayPanel"));
		Assert.Equal ("$250", Text ("Cash"));
		Assert.Equal (0, Time.timeScale);
		Do ("tap OnSteeringControlClick", "tap OnMusicOnClick");
		Assert.Equal (new[] { true, false, true }, new[] { "Buttons", "Steering", "Accelerometer" }.Select (b => GameObject.Find (b).GetComponent<Button> ().interactable));
		Assert.Equal ("MusicOff", GameObject.Find ("On").GetComponent<Image> ().overrideSprite.name);
		Do ("tap OnResumeClick");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Shown ("PausedPanel"));
		Do ("complete");
		Assert.Equal ("$700", Text ("Cash"));
		// Completing level 1 advances levelNumber to 2 and raises unlockedLevels to match it.
		Assert.Equal (2, PlayerPrefs.GetInt ("levelNumber"));
		Assert.Equal (2, PlayerPrefs.GetInt ("unlockedLevels"));
		Do ("tap OnNextClick");
		Assert.Equal ("VehicleSelectionScene", Scene);
		Play (5, "fail");
		Assert.True (Shown ("FailedPanel"));
		Do ("tap OnRestartClick");
		Assert.Equal (3, Engine.log.Count (l => l == "scene GamePlay"));
		Assert.False (Shown ("FailedPanel"));
		// Tap passes "done" as the method's text argument; this advances levelNumber from 2 to 3
		// and opens the item shop.
		Do ("tap OnMoreGamesClick", "tap OnNextVideoCompleted done");
		Assert.Contains ("open: market://search?q=pub:Sample Publisher", Engine.log);
		Assert.Equal (3, PlayerPrefs.GetInt ("levelNumber"));
		Assert.Equal ("ItemSelectionScene", Scene);
		Play (5, "tap OnMenuClick");
		Assert.Equal ("UIMainMenu", Scene);
	}

	[Fact]
	public void DrivingButtonsSetTheVehicleInputs () {
		Play (5, "tap OnRaceClick 1", "tap OnReverseClick 0.5", "tap OnLeftClick -1");
		Assert.Equal ((1f, 0.5f, -1f), (Inputs.forwardInput, Inputs.reverseInput, Inputs.steerInput));
		Do ("tap OnRightClick 1");
		Assert.Equal (1f, Inputs.steerInput);
		Do ("tap OnAcceleration 0.8", "tap OnReverse 0.2", "tap OnLeft -0.5");
		Assert.Equal ((0.8f, 0.2f, -0.5f), (Inputs.forwardInput, Inputs.reverseInput, Inputs.steerInput));
		Do ("tap OnRight 0.5");
		Assert.Equal (0.5f, Inputs.steerInput);
	}

	[Fact]
	public void ReleasingSpaceShowsTheNextCarBody () {
		// Each release of space shows the next body, and the third release wraps back to Body1.
		Play (5, "key space");
		Assert.Equal (new[] { false, true, false }, Bodies ());
		Do ("key space", "key space");
		Assert.Equal (new[] { true, false, false }, Bodies ());
	}
	static bool[] Bodies () => Enumerable.Range (1, 3).Select (i => GameObject.Find ("Body" + i).GetComponent<Renderer> ().enabled).ToArray ();

	[Fact]
	public void APurchaseTakesExactlyThePriceAndRefusesLess () {
		// 4999 is one short of vehicle 1's price and is refused untouched; exactly 5000 buys it
		// and leaves 0.
		PlayerPrefs.SetInt ("TotalXps", 4999);
		Play (2, "tap OnNextVehicle", "tap BuyButton");
		Assert.Equal (4999, PlayerPrefs.GetInt ("TotalXps"));
		Assert.False (PlayerPrefs.HasKey ("R1"));
		Assert.True (Shown ("BuyDialog"));
		PlayerPrefs.SetInt ("TotalXps", 5000);
		Play (2, "tap OnNextVehicle", "tap BuyButton");
		Assert.Equal (0, PlayerPrefs.GetInt ("TotalXps"));
		Assert.Equal (1, PlayerPrefs.GetInt ("R1"));
		PlayerPrefs.SetInt ("PlayerTotalCash", 4999);
		Play (3, "tap OnForwardClick", "tap OnBuyClick");
		Assert.Equal (4999, PlayerPrefs.GetInt ("PlayerTotalCash"));
		Assert.False (PlayerPrefs.HasKey ("car_1"));
		Assert.True (Shown ("Buy") && !Shown ("Select"));
		PlayerPrefs.SetInt ("PlayerTotalCash", 5000);
		Play (3, "tap OnForwardClick", "tap OnBuyClick");
		Assert.Equal ("$00", Text ("Balance"));
		Assert.Equal (1, PlayerPrefs.GetInt ("car_1"));
	}

	[Fact]
	public void CompletingALevelNeverLowersTheUnlockedCount () {
		// Completing level 3 with five levels already unlocked must not lower the count to 4,
		// while levelNumber still advances.
		PlayerPrefs.SetInt ("unlockedLevels", 5);
		PlayerPrefs.SetInt ("levelNumber", 3);
		Play (5, "complete", "tap OnNextVideoCompleted done");
		Assert.Equal (5, PlayerPrefs.GetInt ("unlockedLevels"));
		Assert.Equal (4, PlayerPrefs.GetInt ("levelNumber"));
	}

	[Fact]
	public void ALockedLevelIsHighlightedButNotStarted () {
		// With no unlockedLevels saved, level 3 is locked; tapping it still moves the highlight
		// off level 1, but Next stays on this scene.
		Play (4, "tap OnLevelClick 1", "tap OnLevelClick 3");
		Assert.False (ChildShown ("Level1", "Selected"));
		Assert.True (ChildShown ("Level3", "Selected"));
		Do ("tap OnNextClick");
		Assert.Equal ("UILevelSelection", Scene);
		Assert.False (Shown ("LoadingScreen"));
	}

	[Fact]
	public void OnlyOnePanelShowsUntilAButtonClearsIt () {
		// The pause flag is set before the scene opens, so complete and fail both arrive while
		// paused and leave only PausedPanel up.
		GamePlayValues.isGamePaused = true;
		Play (5, "complete", "fail");
		Assert.True (Shown ("PausedPanel"));
		Assert.False (Shown ("CompletedPanel") || Shown ("FailedPanel"));
		Do ("tap OnResumeClick", "fail");
		Assert.True (Shown ("FailedPanel"));
	}

	[Fact]
	public void BrakingClearsForwardAndReverse () {
		// Braking zeroes forward and reverse and sets the handbrake; the second Play checks the
		// other set of method names.
		Play (5, "tap OnRaceClick 1", "tap OnReverseClick 1", "tap OnBrakeClick 1");
		Assert.Equal ((0f, 0f, 1f), (Inputs.forwardInput, Inputs.reverseInput, Inputs.handbrakeInput));
		Play (5, "tap OnAcceleration 1", "tap OnReverse 1", "tap OnHandbreak 1");
		Assert.Equal ((0f, 0f, 1f), (Inputs.forwardInput, Inputs.reverseInput, Inputs.handbrakeInput));
	}
}

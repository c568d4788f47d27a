/*
 * Builds each scene from plain objects in code and points its script's public fields at them.
 * Install hands Engine the scene names and a builder picked by the same index, so both arrays must
 * keep one order. Engine.Open empties the object list, runs the builder and then starts
 * behaviours, so what is active when a builder returns is what Awake and Start first see.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using EVP;

/// <summary>
/// The game's six scenes in build order, each built in code from the public fields its scripts read. Panels and
/// dialogs start hidden, as a player first sees them.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Scripts load scenes by these names; Engine.Load rejects any other name with an "exception:"
	/// log line.
	/// </summary>
	static readonly string[] names = { "UISplashScreen", "UIMainMenu", "VehicleSelectionScene", "ItemSelectionScene", "UILevelSelection", "GamePlay" };
	static readonly Action[] builders = { Splash, MainMenu, VehicleShop, ItemShop, LevelSelection, GamePlay };
	/// <summary>
	/// This is the price of item vehicle i; index 1, at 5000, is the one the item shop tests buy.
	/// </summary>
	static readonly string[] prices = { "0", "5000", "10000", "15000", "20000", "25000" };

	public static void Install () {
		Engine.scenes = names;
		Engine.build = index => builders [index] ();
	}

	/// <summary>
	/// An inactive object also hides its children, because GameObject.Find and Update both go by
	/// activeInHierarchy.
	/// </summary>
	static GameObject Add (string name, GameObject parent = null, bool active = true) {
		GameObject item = new GameObject (name);
		item.transform.parent = parent?.transform;
		item.SetActive (active);
		return item;
	}
	static Text Label (string name, GameObject parent = null) => Add (name, parent).AddComponent<Text> ();

	static void Splash () {
		Add ("SplashScreen").AddComponent<UISplashScreen> ();
	}

	static void MainMenu () {
		UIMainMenu menu = Add ("MainMenu").AddComponent<UIMainMenu> ();
		menu.gamePanel = Add ("GamePanel");
		menu.exitPanel = Add ("ExitPanel", null, false);
		menu.rateUsPanel = Add ("RateUsPanel", null, false);
	}

	static void VehicleShop () {
		_Character shop = Add ("Character").AddComponent<_Character> ();
		shop.vehicles = Add ("Vehicles");
		for (int i = 0; i < 6; i++) Add ("Vehicle" + i, shop.vehicles, i == 0);
		shop.cash = Label ("Cash");
		shop.BuyText = Label ("Price");
		// Previous starts hidden because the first vehicle is showing; Buy and both dialogs start
		// hidden too.
		shop.previousVehicle = Add ("Previous", null, false);
		shop.nextVehicle = Add ("Next");
		shop.Buy_Button = Add ("Buy", null, false);
		shop.VehicleSelectButton = Add ("Select");
		shop.SufficientBuy = Add ("SufficientBuy", null, false);
		shop.BuyDialog = Add ("BuyDialog", null, false);
	}

	static void ItemShop () {
		ItemSelectionScript shop = Add ("ItemSelection").AddComponent<ItemSelectionScript> ();
		shop.goItemSelection = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			shop.goItemSelection [i] = Add ("Vehicle" + i, null, i == 0);
			GetItemSpecs specs = shop.goItemSelection [i].AddComponent<GetItemSpecs> ();
			specs.itemName = "Vehicle " + i;
			// Specs grow with i: vehicle 1 gets power 120, speed 130, brake 55 and price 5000, as
			// the item shop test expects.
			specs.itemPower = (100 + 20 * i).ToString ();
			specs.itemSpeed = (120 + 10 * i).ToString ();
			specs.itemBrake = (50 + 5 * i).ToString ();
			specs.itemPrice = prices [i];
		}
		shop.your_Balnce = Label ("Balance");
		shop.titemName = Label ("Name");
		shop.titemPower = Label ("Power");
		shop.titemSpeed = Label ("Speed");
		shop.titemBrake = Label ("Brake");
		shop.titemPrice = Label ("Price");
		shop.Nobalance_Panel = Add ("NoBalancePanel", null, false);
		shop.previousButton = Add ("Previous", null, false);
		shop.forwardButton = Add ("Forward");
		shop.buy_button = Add ("Buy", null, false);
		shop.select_button = Add ("Select");
	}

	static void LevelSelection () {
		UILevelSelection selection = Add ("LevelSelection").AddComponent<UILevelSelection> ();
		selection.totalLevels = 5;
		selection.levelsSelection = Add ("Levels");
		for (int i = 1; i <= 5; i++) {
			GameObject level = Add ("Level" + i, selection.levelsSelection);
			// Each level gets a Lock, shown on all but Level1, and a hidden Selected marker; the
			// tests expect the selection script to switch these.
			Add ("Lock", level, i > 1);
			Add ("Selected", level, false);
		}
		selection.loadingScreen = Add ("LoadingScreen", null, false);
	}

	static void GamePlay () {
		GameObject manager = Add ("GameManager");
		// The controller and both input scripts share the GameManager object, so each can reach
		// the others with GetComponent.
		UINController controller = manager.AddComponent<UINController> ();
		manager.AddComponent<VehicleMoileInput> ().gamemanager = manager;
		manager.AddComponent<VehicleStandardInput> ();
		controller.gameManager = manager;
		controller.musicImages = new[] { new Sprite { name = "MusicOn" }, new Sprite { name = "MusicOff" } };
		controller.gamePlay = Add ("GamePlayPanel");
		controller.scoreText = Label ("Score", controller.gamePlay);
		controller.gamePaused = Add ("PausedPanel", null, false);
		// Three panels each hold a Cash label; Find returns the first one on a shown panel.
		controller.pausedScoreText = Label ("Cash", controller.gamePaused);
		foreach (string mode in new[] { "Buttons", "Steering", "Accelerometer", "On" })
			Add (mode, controller.gamePaused).AddComponent<Button> ();
		// The music button gets its Image beside its Button and starts on the music-on icon,
		// because isMusicOn starts true.
		controller.gamePaused.transform.FindChild ("On").gameObject.AddComponent<Image> ().overrideSprite = controller.musicImages [0];
		controller.levelCompleted = Add ("CompletedPanel", null, false);
		controller.completedScoreText = Label ("Cash", controller.levelCompleted);
		controller.levelFailed = Add ("FailedPanel", null, false);
		controller.failedScoreText = Label ("Cash", controller.levelFailed);
		CarBodySwitcher car = Add ("Car").AddComponent<CarBodySwitcher> ();
		car.carBodies = new Transform[3];
		for (int i = 0; i < 3; i++) {
			GameObject body = Add ("Body" + (i + 1), car.gameObject);
			// Only Body1's renderer starts enabled, and every body object stays active.
			body.AddComponent<Renderer> ().enabled = i == 0;
			car.carBodies [i] = body.transform;
		}
	}
}

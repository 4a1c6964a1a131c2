/*
 * Builds the menu scene's object graph in code for the menu tests. Fill creates the scene objects
 * through Obj, which parents children, keeps roots inactive and lists the roots to wake. Build
 * runs Fill, lets the caller's callback edit the still-sleeping graph, then activates the listed
 * roots in creation order. Public fields hold the scripts and parts tests press and read, and
 * template objects for spawned parts are registered with Resources under the paths the scripts
 * load. Restart clears GlobalData's singleton and reloads prefs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>The menu scene ("1_Menu") as its objects stand, for the menu jobs' tests: named and tagged
/// as the scripts look them up, with the fields the scene sets. Roots are made inactive and woken
/// together by Build, as a scene load wakes them; nothing has started until the test runs a frame.
/// Menu ids: 0 MainMenu (car select), 1 LevelSelect, 2 Missions, 3 PowerUps, 4 Customization,
/// 5 Store, 6 Leaderboard, 7 Settings, 8 OtherGames. The language is English.</summary>
public class MenuScene
{
	/// <summary>
	/// Index is the menu id; Fill names each Menu object from it.
	/// </summary>
	public static readonly string[] MenuNames = { "MainMenu", "LevelSelect", "Missions", "PowerUps", "Customization", "Store", "Leaderboard", "Settings", "OtherGames" };
	/// <summary>Per car: coins, gems, videos, level needed. Car 0 is owned; 21 and 19 are the premium car1 and car2 products.</summary>
	static readonly int[,] carPrices = { { 0, 0, 0, 0 }, { 20, 5, 2, 0 }, { 0, 3, 0, 0 }, { 40, 8, 3, 5 } };

	/// <summary>
	/// These are handles to the objects Fill makes, so tests can press, call and read them
	/// directly.
	/// </summary>
	public MainMenuManager Manager;
	public GameInformation Info;
	public KeysManager Keys;
	public GoogleAnalyticsV3 Analytics;
	public Menu[] Menus = new Menu[9];
	public MenuButton[] Buttons = new MenuButton[9];
	public CarInformation[] Cars = new CarInformation[4];
	public CarSelectMenu CarSelect;
	public Customization Paints;
	public ShowOrHidePlatesMenu PlatesToggle;
	public CustomizationStoreManager Plates;
	public CustomizationPartDetails[] PlateParts = new CustomizationPartDetails[3];
	public EnterKeyboardText Keyboard;
	public StoreMenu Store;
	public StoreButton StoreButton;
	public IAPStoreManager Iap;
	public FyberMenuAdsControl Videos;
	public PowerUpElement[] PowerUps = new PowerUpElement[2];
	public SettingsMenu Settings;
	public MsgBoxIsSure IsSure;
	public MsgBoxNotEnough NotEnough;
	public Animator CameraRig;
	/// <summary>
	/// Active roots in creation order; children are not listed, since they wake with their root.
	/// </summary>
	readonly List<GameObject> toWake = new List<GameObject>();

	/// <summary>Builds the scene; beforeLoad may change or add objects (made with Obj) before they wake.</summary>
	public static MenuScene Build(Action<MenuScene> beforeLoad = null)
	{
		PlayerPrefs.SetString("Language", "English");
		MenuScene s = new MenuScene();
		s.Fill();
		// The callback runs while all roots are inactive, so its edits land before any script on
		// them wakes.
		if (beforeLoad != null) beforeLoad(s);
		foreach (GameObject root in s.toWake) root.SetActive(true);
		return s;
	}

	/// <summary>A restart of the game: prefs read again from their file and a fresh GlobalData.</summary>
	public static void Restart()
	{
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		// Clearing the private static field makes GlobalData.Instance build a new instance on its
		// next use.
		typeof(GlobalData).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	/// <summary>The store tab its shade marks: 0 gems, 1 coins, 2 keys, 3 free.</summary>
	public int StoreTab { get { return Mathf.RoundToInt(Store.shadeButton.localPosition.x - 0.26f); } }

	/// <summary>A new object; a root stays asleep until Build wakes it (unless made inactive).</summary>
	public GameObject Obj(string name, Component parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		// A parentless object is a root. It starts inactive and is listed for Build only if active
		// is true, so inactive roots such as the message boxes stay hidden.
		if (parent == null)
		{
			go.SetActive(false);
			if (active) toWake.Add(go);
			return go;
		}
		// A child takes its own active flag at once, but it only becomes live when its root wakes.
		go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}
	public T Obj<T>(string name, Component parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	void Fill()
	{
		CameraRig = Obj<Animator>("CameraRig");
		Obj<Camera>("Main Camera", CameraRig).tag = "MainCamera";
		Analytics = Obj<GoogleAnalyticsV3>("_GAv3");
		Manager = Obj<MainMenuManager>("_MainMenuManager");
		Manager.tag = "MainMenu";
		Info = Obj<GameInformation>("_GameInformation");
		Keys = Obj<KeysManager>("_KeysManager");
		Keys.keyCount = new[] { Obj<tk2dTextMesh>("KeyCount", Keys) };
		Keys.keyCounter = Obj<tk2dTextMesh>("KeyCounter", Keys);
		// Both message boxes are inactive roots that Build never wakes, so they start hidden until
		// shown.
		IsSure = Obj<MsgBoxIsSure>("MsgBoxIsSure", null, false);
		NotEnough = Obj<MsgBoxNotEnough>("MsgBoxNotEnough", null, false);
		NotEnough.texts = new[] { new NotEnoughText(), new NotEnoughText(), new NotEnoughText() };
		NotEnough.textToModify = Obj<tk2dTextMesh>("Text", NotEnough);
		NotEnough.coin = Obj("Coin", NotEnough);
		NotEnough.gem = Obj("Gem", NotEnough);
		NotEnough.key = Obj("Key", NotEnough);
		NotEnough.gemCoinCount = Obj<tk2dTextMesh>("Count", NotEnough).gameObject;

		MainMenuManager m = Manager;
		m.menuAllowed = true;
		m.whiteSreen = Obj<tk2dSprite>("WhiteScreen", m).gameObject;
		// Alpha 0 makes the white overlay fully transparent at the start.
		m.whiteSreen.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		m.coinsYouHave = Obj<tk2dTextMesh>("Coins", m);
		m.diamondsYouHave = Obj<tk2dTextMesh>("Diamonds", m);
		m.backGround = Obj<tk2dSprite>("Background", m);
		m.lowerBar = Obj("LowerBar", m);
		m.nextButton = Obj<tk2dButton>("Next", m).gameObject;
		m.backButton = Obj<tk2dButton>("Back", m).gameObject;
		m.moreGamesButton = Obj("MoreGames", m);
		m.shadeButton = Obj<Renderer>("BackShade", m).gameObject;
		m.gi = Info;
		m.notEnoughMsgBox = NotEnough.gameObject;
		m.isSureMsgBox = IsSure.gameObject;
		m.promoBannerMsgBox = Obj("PromoBanner", null, false);
		m.Menus = Menus;
		m.menuButtons = Buttons;

		GameObject bar = Obj("MenuBar");
		Transform shade = Obj("MenuShade", bar.transform).transform;
		// Menu 0 starts at its show location and every other menu at its hide location. Every menu
		// but 0 has Back, only 0 and 4 have Next, and all buttons share one shade.
		for (int i = 0; i < Menus.Length; i++)
		{
			Menus[i] = Obj<Menu>(MenuNames[i]);
			Menus[i].hasBack = i != 0;
			Menus[i].hasNext = i == 0 || i == 4;
			Menus[i].hasBackground = i == 0;
			Menus[i].transform.localPosition = i == 0 ? Menus[i].showLocation : Menus[i].hideLocation;
			Buttons[i] = Obj<MenuButton>("Button" + i, bar.transform);
			Buttons[i].goToMenuId = i;
			Buttons[i].shadeButton = shade;
		}

		// The paint-button template is made directly, not through Obj, so it is active and outside
		// the roots Build wakes. It is registered for loading by path, and its Lock child is the
		// child 0 the tests check.
		GameObject paintButton = new GameObject("PaintButton");
		Resources.Register("Menu/PaintButton", paintButton);
		paintButton.AddComponent<tk2dSprite>();
		tk2dButton press = paintButton.AddComponent<tk2dButton>();
		press.targetObject = paintButton;
		press.messageName = "SendMessageWithID";
		paintButton.AddComponent<PaintButton>();
		Obj("Lock", paintButton.transform);

		GameObject cars = Obj("Cars");
		// Each car's prices come from its table row, and all cars have distance bonus 5 and spin
		// bonus 125. Of the five paints only paint 4 is priced, at 100 coins or 10 gems. Red rises
		// 0.2 per id, so paint 2 is 0.4.
		for (int i = 0; i < Cars.Length; i++)
		{
			CarInformation c = Cars[i] = Obj<CarInformation>("Car" + i, cars.transform);
			c.carID = i;
			c.coinPrice = carPrices[i, 0];
			c.diamondPrice = carPrices[i, 1];
			c.AdsNumber = carPrices[i, 2];
			c.levelNeeded = carPrices[i, 3];
			c.distanceBonus = 5;
			c.spinBonus = 125;
			c.carNameInResources = "car" + i;
			c.paintMaterial = new Material();
			c.paints = new Paint[5];
			for (int p = 0; p < 5; p++)
				c.paints[p] = new Paint { paintID = p, coinPrice = p == 4 ? 100 : 0, diamondPrice = p == 4 ? 10 : 0, diffuseColor = new Color(p * 0.2f, 0, 0), thumbnailName = "paint" + p };
			// One model object per car, registered under a path built from its index, e.g.
			// CarsInMenuHHT/car2Res.
			Resources.Register("CarsInMenuHHT/car" + i + "Res", new GameObject("car" + i + "Res"));
		}
		Info.carInformation = Cars;
		Info.pre_UnlockedCarsIDs = new[] { 0 };
		// Ids 19 and 21 are not among the four carIDs set above; they appear only in the locked
		// list.
		Info.pre_LockedCarsIDs = new[] { 1, 2, 3, 19, 21 };

		Iap = Obj<IAPStoreManager>("IAPStoreManager");
		Iap.packageAmount = new[] { 50, 150, 350, 800, 2250, 5000, 0, 0 };
		Iap.packages = new PackageInformation[8];
		for (int i = 0; i < Iap.packages.Length; i++)
		{
			Iap.packages[i] = Obj<PackageInformation>("Pack" + i, Iap);
			Iap.packages[i].IAPStore = Iap;
		}
		Iap.restorePurchasesPopup = Obj<HideRestorePerchasesPopup>("RestorePopup", null, false).transform;

		PlatesToggle = Obj<ShowOrHidePlatesMenu>("PlatesToggle", Menus[4]);
		Plates = Obj<CustomizationStoreManager>("PlatesMenu");
		// The toggle and the store manager share the plates menu transform, parked at y 1000.
		PlatesToggle.PlatesMenu = Plates.PlatesMenu = Plates.transform;
		Plates.transform.localPosition = new Vector3(0, 1000, 0);
		Plates.mmm = Manager;
		Plates.CurrentUsedPlate = new Material();
		Plates.Plates = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		GameObject batch = Obj("Batch0", Plates);
		Plates.Batches = new[] { batch };
		// Plate 0 is free, plate 1 costs 50 coins and plate 2 costs 4 gems. Each part is its own
		// select button and carries the text mesh the tests read as its label.
		for (int i = 0; i < PlateParts.Length; i++)
		{
			CustomizationPartDetails part = PlateParts[i] = Obj<CustomizationPartDetails>("Plate" + i, batch.transform);
			part.gameObject.AddComponent<tk2dTextMesh>();
			tk2dButton b = part.gameObject.AddComponent<tk2dButton>();
			b.targetObject = part.gameObject;
			b.messageName = "BuyOrSelectCustomizationPart";
			Obj("Price", part);
			part.PartId = i;
			part.Price = i == 1 ? 50 : 0;
			part.DaimondPrice = i == 2 ? 4 : 0;
			part.SelectButton = part.gameObject;
			part.manager = Plates;
		}
		Plates.PlatesDetails = PlateParts;
		// Typed text goes to the TestDrawing component on a separate root.
		Keyboard = Obj<EnterKeyboardText>("TextButton", Menus[4]);
		Keyboard.text2Texture = Obj<TestDrawing>("TextOnCar");
		Keyboard.PlatesMenu = PlatesToggle;

		CarSelectMenu cs = CarSelect = Menus[0].gameObject.AddComponent<CarSelectMenu>();
		cs.nextSprites = new[] { Obj("NextSprite", cs) };
		cs.lockSprite = Obj("Lock", cs);
		cs.platesMenu = PlatesToggle;
		cs.levelLockedText = Obj<tk2dTextMesh>("LevelText", cs);
		cs.buyFrame = Obj("BuyFrame", cs);
		cs.coinsPriceText = Obj<tk2dTextMesh>("Text", Obj("CoinsPrice", cs.buyFrame.transform).transform);
		cs.diamondPriceText = Obj<tk2dTextMesh>("Text", Obj("GemsPrice", cs.buyFrame.transform).transform);
		cs.AdsNumberText = Obj<tk2dTextMesh>("Text", Obj("Videos", cs.buyFrame.transform).transform);
		cs.orText = Obj<tk2dTextMesh>("Or", cs.buyFrame.transform);
		cs.orTextVideo = Obj<tk2dTextMesh>("OrVideo", cs.buyFrame.transform);
		cs.IAPStore = Iap;
		cs.arTxtOwned = "Owned";
		cs.distanceBounsSprite = Obj<tk2dSprite>("DistanceBar", cs);
		cs.spinBounsSprite = Obj<tk2dSprite>("SpinBar", cs);
		cs.driftBounsSprite = Obj<tk2dSprite>("DriftBar", cs);
		cs.jumpBounsSprite = Obj<tk2dSprite>("JumpBar", cs);
		cs.nearMissBounsSprite = Obj<tk2dSprite>("NearMissBar", cs);
		cs.destroyBounsSprite = Obj<tk2dSprite>("DestroyBar", cs);

		// The paint menu reuses the manager's Back and Next buttons, so pressing back in the tests
		// presses the same button the manager shows.
		Customization cu = Paints = Menus[4].gameObject.AddComponent<Customization>();
		Info.customizationMenu = cu;
		Menus[4].gameObject.AddComponent<ShowCustomizationMenu>().platesMenuControl = PlatesToggle;
		cu.paintsCollection = Obj<tk2dSpriteCollectionData>("PaintsCollection", cu);
		cu.slider = Obj<Slider>("ColorPanel", cu);
		cu.colorPanelRoot = cu.slider.transform;
		cu.defualtPaintButton = paintButton;
		cu.nextButton = m.nextButton;
		cu.buyFrame = Obj("PaintBuyFrame", cu).transform;
		cu.coinsPriceText = Obj<tk2dTextMesh>("CoinsPrice", cu.buyFrame);
		cu.diamondPriceText = Obj<tk2dTextMesh>("GemsPrice", cu.buyFrame);
		cu.back = m.backButton.GetComponent<tk2dButton>();
		cu.storeBack = Obj<tk2dButton>("StoreBack", m);
		cu.next = m.nextButton.GetComponent<tk2dButton>();

		Videos = Obj<FyberMenuAdsControl>("FyberMenu");
		// The FyberManager sits on the same object and points back at the menu control.
		Videos.gameObject.AddComponent<FyberManager>().fyberControl = Videos;
		Videos.carSelectMenuObject = cs.gameObject;
		Videos.videoInfoPopups = Obj<VideoSeenPopup>("VideoPopups");
		Videos.videoInfoPopups.infoPopups = new GameObject[8];
		for (int i = 0; i < 8; i++) Videos.videoInfoPopups.infoPopups[i] = Obj("VideoPopup" + i, Videos.videoInfoPopups);

		StoreMenu st = Store = Menus[5].gameObject.AddComponent<StoreMenu>();
		st.IAPStore = Iap;
		st.freeStore = Obj("FreeStore", st).transform;
		st.normalStore = Obj("NormalStore", st).transform;
		st.shadeButton = Obj("TabShade", st).transform;
		st.shadeButtonPositions = new Transform[4];
		// Tab i sits at x = i. StoreTab subtracts 0.26 and rounds, so a shade at x 2 reads 1.74,
		// which rounds to tab 2.
		for (int i = 0; i < 4; i++)
		{
			st.shadeButtonPositions[i] = Obj("Tab" + i, st).transform;
			st.shadeButtonPositions[i].localPosition = new Vector3(i, 0, 0);
		}
		st.twitterText = Obj("Twitter", st.freeStore, false);
		st.FacebookText = Obj("Facebook", st.freeStore, false);
		st.InstagramText = Obj("Instagram", st.freeStore, false);
		st.RateUsText = Obj("RateUs", st.freeStore, false);
		// The store button sits two levels under the normal store, with six named children for its
		// texts and sprites.
		Transform slot = Obj("Slot", Obj("Row", st.normalStore).transform).transform;
		StoreButton sb = StoreButton = Obj<StoreButton>("StoreButton", slot);
		sb.gameObject.AddComponent<tk2dSprite>();
		tk2dButton buy = sb.gameObject.AddComponent<tk2dButton>();
		buy.targetObject = sb.gameObject;
		buy.messageName = "Buy";
		foreach (string n in new[] { "itemQuantity", "price", "title" }) Obj<tk2dTextMesh>(n, sb);
		foreach (string n in new[] { "itemSprite", "packgeIcon", "priceIcon" }) Obj<tk2dSprite>(n, sb);
		// Three items, one each for gems, coins and keys, with English titles, prices and amounts.
		sb.storeItems = new[]
		{
			new StoreItem { toBuy = StoreMenu.StoreType.Gems, packgeID = "co.velsavia.hazalhadeedtatweef.50gems", packgeTitle_En = "50 Gems", paymentValue = 1.99f, boughtValue = 50 },
			new StoreItem { toBuy = StoreMenu.StoreType.Coins, packgeTitle_En = "500 Coins", paymentValue = 5, boughtValue = 500 },
			new StoreItem { toBuy = StoreMenu.StoreType.Keys, packgeTitle_En = "3 Keys", paymentValue = 2, boughtValue = 3 },
		};

		PowerUpsMenu pm = Menus[3].gameObject.AddComponent<PowerUpsMenu>();
		pm.gav3 = Analytics;
		pm.elementsTag = "PowerUp";
		for (int i = 0; i < PowerUps.Length; i++)
		{
			PowerUpElement e = PowerUps[i] = Obj<PowerUpElement>("PowerUp" + i, pm);
			e.tag = "PowerUp";
			e.gameObject.AddComponent<tk2dSprite>();
			e.id = i;
			e.powerUpManager = pm;
			e.txt_price = Obj<tk2dTextMesh>("Price", e);
			e.ico_price = Obj<tk2dSprite>("PriceIcon", e);
			e.description = Obj("Description", e);
			e.upgradeCostType = Obj<tk2dSprite>("CostType", e);
			e.activeButton = Obj<tk2dSprite>("Button", e);
			GameObject bars = Obj("LevelsBar", e);
			for (int b = 0; b < 4; b++) Obj<tk2dSprite>("Bar" + b, bars.transform);
			// The array holds one more entry than the maximum, so levels 0 to max all exist. Level
			// l costs 10 × l and lasts 5 + l, so level 2 costs 20 and lasts 7. Element i's price
			// type is RewardType i.
			e.powerUplevels = new PowerUpLevel[PowerUpElement._MAX_POWER_LEVEL + 1];
			for (int l = 0; l < e.powerUplevels.Length; l++)
				e.powerUplevels[l] = new PowerUpLevel { pricetype = (RewardType)i, price = 10 * l, duration = 5 + l };
		}

		// Settings gets a music source on its own root and two toggle sprites.
		Settings = Menus[7].gameObject.AddComponent<SettingsMenu>();
		Settings.music = Obj<AudioSource>("Music");
		Settings.musicButton = Obj<tk2dSprite>("MusicButton", Settings);
		Settings.soundButton = Obj<tk2dSprite>("SoundButton", Settings);
	}
}

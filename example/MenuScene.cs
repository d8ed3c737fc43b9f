using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// The menu scene and the objects every scene shares (the manager prefab, the top message bar
/// and the popup), set up as the editor would.
/// </summary>
public static partial class Host
{
	static GameObject managerPrefab;

	/// <summary>
	/// The manager prefab: a GameManager whose allSettings come from data/settings.json, with
	/// the managers that live beside it.
	/// </summary>
	public static GameObject ManagerPrefab()
	{
		if (managerPrefab != null)
			return managerPrefab;
		string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "settings.json"));
		AllSettings settings = JsonConvert.DeserializeObject<AllSettings>(json);
		JObject atlasSprites = (JObject)JObject.Parse(json)["atlasSprites"];
		GameObject atlases = Engine.NewPrefab("Atlases");
		settings.assets.atlases = atlasSprites.Properties().Select(p =>
		{
			GameObject atlas = new GameObject(p.Name);
			atlas.transform.SetParent(atlases.transform);
			return Add<UIAtlas>(atlas, "spriteNames", p.Value.ToObject<System.Collections.Generic.List<string>>());
		}).ToArray();
		managerPrefab = Engine.NewPrefab("GameManager");
		Add<GameManager>(managerPrefab, "allSettings", settings);
		managerPrefab.AddComponent<StoreManager>();
		managerPrefab.AddComponent<FirebaseManager>();
		managerPrefab.AddComponent<FirebaseInviteManager>();
		return managerPrefab;
	}

	/// <summary>
	/// ManagerInit first, so the manager exists before the other objects wake; then the UI root
	/// with the top message bar and the popup.
	/// </summary>
	static GameObject SharedObjects()
	{
		Add<ManagerInit>(Obj("ManagerInit"), "prefab", ManagerPrefab(), "defaultMode", defaultMode);
		GameObject uiRoot = Obj("UI Root");
		GameObject top = Obj("TopMsg", uiRoot);
		GameObject topPanel = Obj("TopMsgPanel", top, false);
		Add<TopMsgUI>(top, "panel", topPanel, "titleLabel", Label("TopTitle", topPanel), "msgLabel", Label("TopText", topPanel));
		GameObject popUp = Obj("PopUp", uiRoot);
		GameObject popUpPanel = Obj("PopUpPanel", popUp, false);
		Add<PopUpMsg>(popUp, "panel", popUpPanel, "titleLabel", Label("PopUpTitle", popUpPanel), "msgLabel", Label("PopUpText", popUpPanel),
			"yesButton", PopUpButton("Yes", popUpPanel, true), "noButton", PopUpButton("No", popUpPanel, false));
		GameObject loading = Obj("LoadingOverlay", uiRoot);
		GameObject loadingPanel = Obj("LoadingPanel", loading, false);
		Add<LoadingOverlay>(loading, "panel", loadingPanel, "titleLabel", Label("LoadingTitle", loadingPanel));
		return uiRoot;
	}

	static GameObject PopUpButton(string name, GameObject parent, bool yes)
	{
		GameObject button = Button(name, parent);
		Label(name + "Label", button, name);
		Add<PopUpMsgButton>(button, "yes", yes);
		return button;
	}

	static GameObject Button(string name, GameObject parent)
	{
		GameObject button = Obj(name, parent);
		button.AddComponent<UIButton>();
		return button;
	}

	/// <summary>
	/// A button whose click the editor wired to a method of target.
	/// </summary>
	static GameObject Button(string name, GameObject parent, MonoBehaviour target, string method)
	{
		GameObject button = Button(name, parent);
		button.GetComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
		return button;
	}

	/// <summary>
	/// A menu panel: a MenuTree (and a WindowUI for the buttons that open it) describing itself.
	/// </summary>
	static MenuWindow Panel(string name, GameObject menu, string title, bool popup = false)
	{
		GameObject panel = Obj(name, menu, false);
		MenuWindow window = new MenuWindow { titleLocalizeKey = title, isPopup = popup, popupClose = popup };
		window.menuTree = Add<MenuTree>(panel, "window", window);
		Add<WindowUI>(panel, "window", window);
		return window;
	}

	static GameObject MenuButton(string name, GameObject parent, MenuWindow window)
	{
		GameObject button = Button(name, parent);
		Add<MenuButton>(button, "windowUI", window.menuTree.GetComponent<WindowUI>());
		return button;
	}

	/// <summary>
	/// A CreateNodeList of that kind, with a node prefab holding a CreatedListNode and a child.
	/// </summary>
	static void List(string name, GameObject parent, CreateNodeList.NodeType type, bool reCreate = false)
	{
		GameObject list = Obj(name, parent);
		Obj("Grid", list).AddComponent<UIGrid>();
		GameObject node = Engine.NewPrefab(type + "Node");
		GameObject check = new GameObject("Check");
		check.transform.SetParent(node.transform);
		check.SetActive(false);
		node.AddComponent<CreatedListNode>();
		GameObject empty = Obj(name + "Empty", list, false);
		Add<UILocalize>(empty, "key", "no_objects");
		Add<CreateNodeList>(list, "prefab", node, "nodeType", type, "noObjectMsg", empty, "reCreate", reCreate);
	}

	static void BuildMenu()
	{
		GameObject uiRoot = SharedObjects();
		AdManagerObject();

		GameObject menu = Obj("Menu", uiRoot);
		MenuManager menuManager = menu.AddComponent<MenuManager>();
		GameObject baseBg = Obj("BaseBg", menu);
		GameObject header = Obj("Header", menu, false);
		Add<UILocalize>(Obj("Title", menu), "key", "Main Menu").gameObject.AddComponent<MenuTitle>();
		GameObject back = Button("Back", menu);
		back.AddComponent<MenuGoBackButton>();
		GameObject mainHeader = Obj("MainHeader", menu, false);
		GameObject mesajButon = Button("MesajButon", mainHeader);
		GameObject mesajSayisi = Obj("MessageCount", mesajButon, false);
		Add<MesajButon>(mesajButon, "mesajSayisi", mesajSayisi, "mesajSayiLabel", Label("MessageCountLabel", mesajSayisi));
		GameObject oyunButon = Button("OyunlarimizButon", mainHeader);
		Add<OyunlarimizHeaderButon>(oyunButon, "butonTexture", oyunButon.AddComponent<UITexture>());
		Button("InviteButton", mainHeader).AddComponent<InviteFriendsButton>();
		GameObject banner = Button("Banner", uiRoot);
		Add<OyunlarimizListe>(banner, "bannerTexture", banner.AddComponent<UITexture>());
		Add<Oyunlarimiz>(Obj("Oyunlarimiz", uiRoot), "oyunlarimizButonUI", oyunButon.GetComponent<OyunlarimizHeaderButon>(),
			"oyunlarimizBannerUI", banner.GetComponent<OyunlarimizListe>(), "mesajButon", mesajButon);

		MenuWindow main = Panel("MainMenu", menu, "Main Menu");
		GameObject intro = Obj("Intro", menu, false);
		MenuWindow modes = Panel("Modes", menu, "SELECT MODE");
		MenuWindow tracks = Panel("Tracks", menu, "SELECT TRACK");
		MenuWindow challenges = Panel("Challenges", menu, "CHALLENGES");
		MenuWindow career = Panel("Career", menu, "CAREER");
		MenuWindow leaderboards = Panel("Leaderboards", menu, "LEADERBOARDS");
		MenuWindow achievements = Panel("AchievementsPanel", menu, "ACHIEVEMENTS");
		MenuWindow profile = Panel("Profile", menu, "PROFILE");
		MenuWindow friends = Panel("Friends", menu, "FRIENDS");
		MenuWindow options = Panel("Options", menu, "OPTIONS", true);
		MenuWindow store = Panel("Store", menu, "STORE");

		GameObject mainPanel = main.menuTree.gameObject;
		MenuButton("PlayButton", mainPanel, modes);
		MenuButton("StoreButton", mainPanel, store);
		MenuButton("CareerButton", mainPanel, career);
		MenuButton("LeaderboardsButton", mainPanel, leaderboards);
		MenuButton("AchievementsButton", mainPanel, achievements);
		MenuButton("ProfileButton", mainPanel, profile);
		MenuButton("FriendsButton", mainPanel, friends);
		MenuButton("OptionsButton", mainPanel, options);
		Button("ChallengesButton", mainPanel, menuManager, "GoToChallenges");
		Button("StoreFreeButton", mainPanel, menuManager, "GoToStoreFree");
		Button("NothingButton", mainPanel).AddComponent<MenuButton>();
		Button("IntroClose", intro).AddComponent<ClosePopupButton>();

		foreach (string mode in new[] { "Asphalt", "Offroad", "Rally" })
			Add<SelectGameModeButton>(Button(mode + "Button", modes.menuTree.gameObject), "mode", mode, "windowUI", tracks.menuTree.GetComponent<WindowUI>());
		Add<SelectGameModeButton>(Button("ChallengeButton", mainPanel), "mode", "Challenge", "windowUI", challenges.menuTree.GetComponent<WindowUI>());
		List("TrackList", tracks.menuTree.gameObject, CreateNodeList.NodeType.Track, true);
		Button("TracksGarageButton", tracks.menuTree.gameObject, menuManager, "GoToGarage");
		List("ModeList", modes.menuTree.gameObject, CreateNodeList.NodeType.Mode);
		List("MyChallengeList", challenges.menuTree.gameObject, CreateNodeList.NodeType.MyChallenges);
		List("ReceivedChallengeList", challenges.menuTree.gameObject, CreateNodeList.NodeType.ReceivedChallenges);
		List("SeasonList", career.menuTree.gameObject, CreateNodeList.NodeType.Season);
		List("EventList", career.menuTree.gameObject, CreateNodeList.NodeType.Event);
		List("LeaderboardTrackList", leaderboards.menuTree.gameObject, CreateNodeList.NodeType.LeaderboardTracks);
		List("LeaderboardUserList", leaderboards.menuTree.gameObject, CreateNodeList.NodeType.LeaderboardUsers);
		List("AchievementList", achievements.menuTree.gameObject, CreateNodeList.NodeType.Achievements);
		List("CountryList", profile.menuTree.gameObject, CreateNodeList.NodeType.CountrySelection);
		List("GenderList", profile.menuTree.gameObject, CreateNodeList.NodeType.Gender);
		List("FriendList", friends.menuTree.gameObject, CreateNodeList.NodeType.Friend);
		List("NewGameList", friends.menuTree.gameObject, CreateNodeList.NodeType.NewGame);
		List("ProductList", friends.menuTree.gameObject, CreateNodeList.NodeType.StoreProduct, true);
		OptionsPanel(options.menuTree.gameObject);
		StorePanel(store.menuTree.gameObject);
		GameObject sync = Obj("Sync", menu, false);

		GameObject garageObj = Obj("GarageObj", null, false);
		GameObject turntable = Obj("Turntable", garageObj);
		turntable.AddComponent<SpinGarage>();
		GameObject models = Obj("Models", turntable);
		foreach (Vehicle vehicle in ManagerPrefab().GetComponent<GameManager>().allSettings.assets.vehicleDB.vehicleList)
			Obj(vehicle.vehicleId, models);
		GameObject fx = Obj("Fx", garageObj, false);
		Add<GarageBase>(Obj("GarageBase"), "models", models.transform, "fx", fx);
		GameObject garagePanel = GaragePanel(menu, tracks);

		Set(menuManager, "mainMenuPanel", mainPanel);
		Set(menuManager, "mainHeader", mainHeader);
		Set(menuManager, "header", header);
		Set(menuManager, "intro", intro);
		Set(menuManager, "storePanel", store.menuTree.gameObject);
		Set(menuManager, "garagePanel", garagePanel);
		Set(menuManager, "garageObj", garageObj);
		Set(menuManager, "baseBg", baseBg);
		Set(menuManager, "backButton", back);
		Set(menuManager, "syncWindow", sync);
	}

	/// <summary>
	/// The ad networks as the editor lists them in AdManager.ads: each entry's prepare and show
	/// functions point at AdManager's own methods for that network.
	/// </summary>
	static void AdManagerObject()
	{
		GameObject go = Obj("AdManager");
		AdManager adManager = go.AddComponent<AdManager>();
		Type voAd = typeof(AdManager).GetNestedType("VOAd", BindingFlags.NonPublic);
		Type company = typeof(AdManager).GetNestedType("AdCompany", BindingFlags.NonPublic);
		IList ads = (IList)typeof(AdManager).GetField("ads", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(adManager);
		foreach (string name in new[] { "UnityAds", "Admob", "Chartboost" })
		{
			object ad = Activator.CreateInstance(voAd, true);
			Set(ad, "company", Enum.Parse(company, name));
			Set(ad, "rewardedUnitId", name.ToLowerInvariant() + "_rewarded");
			Set(ad, "interstitialUnitId", name.ToLowerInvariant() + "_interstitial");
			Set(ad, "prepareRewardedFunc", new EventDelegate(adManager, name + "_PrepareRewarded"));
			Set(ad, "prepareInterstitialFunc", new EventDelegate(adManager, name + "_PrepareInterstitial"));
			Set(ad, "showRewardedFunc", new EventDelegate(adManager, name + "_ShowRewardedAd"));
			Set(ad, "showInterstitialFunc", new EventDelegate(adManager, name + "_ShowInterstitial"));
			ads.Add(ad);
		}
	}

	static void StorePanel(GameObject store)
	{
		GameObject scrollView = Obj("StoreScrollView", store);
		scrollView.AddComponent<UIPanel>();
		scrollView.AddComponent<UIScrollView>();
		scrollView.AddComponent<ResetScrollView>();
		GameObject grid = Obj("StoreGrid", scrollView);
		// Sorted by name: the packs ("0 Product", ...) come before the free offers ("Free...").
		Add<UIGrid>(grid, "sorting", UIGrid.Sorting.Alphabetic);
		FreeProductNode[] frees = Enum.GetValues<FreeOperation>().Select(type =>
		{
			GameObject free = Button("Free" + type, grid);
			return Add<FreeProductNode>(free, "type", type, "odulLabel", Label("Free" + type + "Label", free));
		}).ToArray();
		GameObject product = Engine.NewPrefab("Product");
		GameObject discount = new GameObject("Discount");
		discount.transform.SetParent(product.transform);
		discount.AddComponent<UILabel>();
		GameObject buy = new GameObject("Buy");
		buy.transform.SetParent(product.transform);
		buy.AddComponent<UIButton>();
		buy.AddComponent<StoreProductButton>();
		UILabel money = NewLabel("GameMoney", product);
		UILabel price = NewLabel("Price", product);
		GameObject icon = new GameObject("Icon");
		icon.transform.SetParent(product.transform);
		Add<StoreProductNode>(product, "gameMoney", money, "storePrice", price, "moneyIcon", icon.AddComponent<UISprite>(), "discountObj", discount);
		Add<StoreUIManager>(store, "productPrefab", product, "freeProducts", frees);
	}

	static UILabel NewLabel(string name, GameObject prefab)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(prefab.transform);
		return go.AddComponent<UILabel>();
	}

	/// <summary>
	/// The options popup: a paged scroll view with tab buttons, and a list inside a page.
	/// </summary>
	static void OptionsPanel(GameObject options)
	{
		Button("ClosePopup", options).AddComponent<ClosePopupButton>();
		GameObject pages = Obj("Pages", options);
		Add<UIPanel>(pages, "clipping", UIDrawCall.Clipping.SoftClip);
		pages.AddComponent<UIScrollView>();
		pages.AddComponent<UIParentScrollView>();
		UICenterOnChild center = pages.AddComponent<UICenterOnChild>();
		for (int i = 1; i <= 2; i++)
		{
			GameObject page = Obj("Page" + i, pages);
			page.transform.localPosition = new Vector3((i - 1) * 600f, 0f, 0f);
			Add<GoCenterOnChildButton>(Button("Tab" + i, options), "window", page.transform, "center", center, "scrollViewPanel", pages.GetComponent<UIPanel>());
		}
		GameObject inner = Obj("InnerList", Find("Page1", pages));
		Add<UIScrollView>(inner, "movement", UIScrollView.Movement.Vertical);
		Obj("InnerItem", inner).AddComponent<LockScrollView>();
	}

	static GameObject Find(string name, GameObject under)
	{
		return under.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
	}

	static GameObject GaragePanel(GameObject menu, MenuWindow tracks)
	{
		GameObject garage = Obj("Garage", menu, false);
		GameObject controls = Obj("Controls", garage);
		Add<GarageUIManager>(garage, "controls", controls, "loadingScreen", LoadingScreen(garage));
		GameObject info = Obj("VehicleInfo", controls);
		GameObject price = Obj("Price", info);
		Label("PriceLabel", price);
		Add<GarageVehicleDefaultInfo>(info, "vehicleName", Label("VehicleName", info), "levelNum", Label("LevelNum", info),
			"upgradeButton", Button("UpgradeButton", info), "price", price);
		GameObject upgrade = Obj("UpgradeInfo", controls);
		Add<GarageVehicleUpgradeInfo>(upgrade, "nextLevelNum", Label("NextLevel", upgrade));
		GameObject specs = Obj("Specs", controls);
		GarageVehicleSpecs garageSpecs = specs.AddComponent<GarageVehicleSpecs>();
		Set(garage.GetComponent<GarageUIManager>(), "specs", garageSpecs);
		Type style = typeof(GarageVehicleSpecs).GetNestedType("GarageVehicleSpecStyle", BindingFlags.NonPublic);
		foreach (string spec in new[] { "engine", "torque", "tire", "chasis" })
		{
			object s = Activator.CreateInstance(style, true);
			GameObject row = Obj(spec, specs);
			Set(s, "defaultFill", Obj(spec + "Fill", row).AddComponent<UISprite>());
			Set(s, "upgradeFill", Obj(spec + "UpgradeFill", row).AddComponent<UISprite>());
			Set(s, "specVal", Label(spec + "Value", row));
			Set(garageSpecs, spec, s);
		}
		GameObject controlTypes = Obj("ControlTypes", controls);
		foreach (ControlType type in Enum.GetValues<ControlType>())
			Add<SelectVehicleControlTypeButton>(Button(type + "Control", controlTypes), "control", type);
		Obj("SpinArea", controls).AddComponent<SpinGarageArea>();
		Add<SelectAndGoButton>(Button("SelectAndGo", controls), "windowUI", tracks.menuTree.GetComponent<WindowUI>());
		return garage;
	}

	/// <summary>
	/// The garage's loading screen (inactive): LevelLoading with the player's totals and the mode's
	/// background.
	/// </summary>
	static GameObject LoadingScreen(GameObject parent)
	{
		GameObject loading = Obj("Loading", parent, false);
		LevelLoading levelLoading = loading.AddComponent<LevelLoading>();
		foreach (string stat in new[] { "totalCups", "bestDrift", "bestDistance", "totalOvertake", "bestPos" })
		{
			Set(levelLoading, stat, Label(stat, loading));
			Set(levelLoading, stat + "Golge", Label(stat + "Golge", loading));
		}
		Set(levelLoading, "modeBg", Obj("ModeBg", loading).AddComponent<UITexture>());
		foreach (string mode in new[] { "asphalt", "rally", "offroad" })
			Set(levelLoading, mode, new Texture2D(4, 4) { name = mode });
		return loading;
	}
}

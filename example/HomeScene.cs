// The HomeScene file: language picker, home screen, level selector, boost shop and the home popups.
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class GameScenes
{
	/// <summary>
	/// Builds the home scene under the single root HomeSceneRoot. This lets the one FillAll call at
	/// the end cover every screen and popup.
	/// </summary>
	static void HomeScene()
	{
		GameObject root = Go("HomeSceneRoot");
		SceneChangeManager sceneChange = Add<SceneChangeManager>(root);
		HomeRootManager rootManager = Add<HomeRootManager>(root);
		// The camera is a child of the root and tagged "MainCamera", so Camera.main finds it for
		// `tap`.
		Camera camera = Child<Camera>(root, "HomeCamera");
		camera.tag = "MainCamera";

		// Screens first, so the references between them can be set; HomeRootManager picks the one to show.
		GameObject languageGo = Go("LanguageSelection", root);
		// LanguageSelection, Home and PopupContainer start active. LevelSelector and BoostArea
		// start inactive.
		GameObject homeGo = Go("Home", root);
		GameObject selectorGo = Off(Go("LevelSelector", root));
		GameObject boostGo = Off(Go("BoostArea", root));
		GameObject popupContainer = Go("PopupContainer", root);

		// It closes through its resume button and has no exit button.
		ResetGamePopup resetPopup = Leave(Add<ResetGamePopup>(Off(Go("ResetGamePopup", root))), "exitButton");
		resetPopup.resetButton = Button(resetPopup.gameObject, "resetButton");
		resetPopup.resumeButton = Button(resetPopup.gameObject, "resumeButton");
		// This message label is created but not assigned to any field of ResetGamePopup.
		Label(resetPopup.gameObject, "message");

		HowToPlayHomePopup helpPopup = Add<HowToPlayHomePopup>(Off(Go("HowToPlayHomePopup", root)));
		helpPopup.exitButton = Button(helpPopup.gameObject, "exitButton");
		helpPopup.nextButton = Button(helpPopup.gameObject, "nextButton");
		helpPopup.prevButton = Button(helpPopup.gameObject, "prevButton");
		// Page builds each help page inactive, with a translated label, and the array keeps the
		// order page0, page1, page2.
		helpPopup.pages = new GameObject[] { Page(helpPopup.gameObject, "page0"), Page(helpPopup.gameObject, "page1"), Page(helpPopup.gameObject, "page2") };

		SendMailConfirmPopup mailPopup = Add<SendMailConfirmPopup>(Off(Go("SendMailConfirmPopup", root)));
		mailPopup.exitButton = Button(mailPopup.gameObject, "exitButton");
		mailPopup.yesButton = Button(mailPopup.gameObject, "yesButton");

		CredistPopup creditsPopup = Add<CredistPopup>(Off(Go("CredistPopup", root)));
		creditsPopup.exitButton = Button(creditsPopup.gameObject, "exitButton");
		creditsPopup.mailButton = Button(creditsPopup.gameObject, "mailButton");
		creditsPopup.sendMailConfirmPopup = mailPopup;

		// Language picker: one button per language file, named by its code.
		LanguageSelectionScreen languages = Add<LanguageSelectionScreen>(languageGo);
		languages.languageButtons = new List<GameObject>();
		// One button per entry of Localization.knownLanguages, in that order. Each is named after
		// its code, so `tap CODE` finds it.
		foreach (string code in Localization.knownLanguages)
			languages.languageButtons.Add(Button(languageGo, code));

		// Home.
		HomeScreen home = Add<HomeScreen>(homeGo);
		// This link can only be set here, after HomeScreen exists, even though the language screen
		// was built first.
		languages.homeScreen = home;
		home.languageButton = Button(homeGo, "languageButton");
		home.levelListButton = Button(homeGo, "levelListButton");
		home.playButton = Button(homeGo, "playButton");
		home.boostersContainer = Go("boostersContainer", homeGo);
		home.boostersButton = Button(home.boostersContainer, "boostersButton");
		home.soundButton = Button(homeGo, "soundButton");
		Add<UIToggle>(home.soundButton);
		Add<SoundButton>(home.soundButton).buttonLabel = Label(home.soundButton, "Label");
		home.helpButton = Button(homeGo, "helpButton");
		Add<HelpButton>(home.helpButton).helpPopup = helpPopup;
		home.infoButton = Button(homeGo, "infoButton");
		Add<CredistButton>(home.infoButton).credistPopup = creditsPopup;
		// The story button's component is configured but not kept on HomeScreen.
		Add<StoryButton>(Button(homeGo, "storyButton")).popupContainer = popupContainer;
		home.dustCounterContainer = Go("dustCounterContainer", homeGo);
		// Counter makes a label starting at "0" and adds a CounterUpdate pointed at that same
		// label.
		home.dustCounter = Counter(home.dustCounterContainer, "dustCounter");
		home.startAgainButton = Button(homeGo, "startAgainButton");
		home.menuButton = Button(homeGo, "menuButton");
		home.resetConfigButton = Button(homeGo, "resetConfigButton");
		home.resetGamePopup = resetPopup;
		home.languageSelectScreen = languageGo;
		home.levelListScreen = selectorGo;
		home.sceneChangeManager = sceneChange;

		// Level selector: a scroll view (panel) with the grid of level slots.
		LevelSelectorScreen selector = Add<LevelSelectorScreen>(selectorGo);
		selector.panel = Child<UIPanel>(selectorGo, "panel");
		selector.grid = Child<UIGrid>(selector.panel.gameObject, "grid");
		Add<UICenterOnChild>(selector.grid.gameObject);
		// Only the slot prefab is stored; no level slots are created in the grid here.
		selector.levelSlot = Prefab("Prefabs/LevelSlot");
		selector.homeButton = Button(selectorGo, "homeButton");
		selector.homeScreen = homeGo;
		selector.boostersContainer = Go("boostersContainer", selectorGo);
		selector.boostMenuButton = Button(selector.boostersContainer, "boostMenuButton");

		// Boost shop.
		BoostAreaManager boosts = Add<BoostAreaManager>(boostGo);
		home.boostsMenuScreen = boosts;
		selector.boostManager = boosts;
		boosts.homeButton = Button(boostGo, "homeButton");
		boosts.homeScreen = homeGo;
		boosts.levelListButton = Button(boostGo, "levelListButton");
		boosts.levelListScreen = selectorGo;
		boosts.playButton = Button(boostGo, "playButton");
		boosts.panel = Child<UIPanel>(boostGo, "panel");
		boosts.grid = Child<UIGrid>(boosts.panel.gameObject, "grid");
		// The boost grid's cells are 120 wide.
		boosts.grid.cellWidth = 120f;
		boosts.boostIconPrefab = Prefab("Prefabs/BoostIcon");
		boosts.dustCounterContainer = Go("dustCounterContainer", boostGo);
		boosts.totalDustLabel = Counter(boosts.dustCounterContainer, "totalDustLabel");
		boosts.tearsContainer = Go("tearsContainer", boostGo);
		// Tears builds the black, blue, red and yellow on/off icons under "tears".
		boosts.tearsController = Tears(boosts.tearsContainer, "tears");
		boosts.levelNumber = Label(boostGo, "levelNumber");
		boosts.selectedBoostsLabel = Label(boostGo, "selectedBoostsLabel");
		boosts.descAvailable = Go("descAvailable", boostGo);
		boosts.descAvailableName = Label(boosts.descAvailable, "name");
		boosts.descAvailableDescription = Label(boosts.descAvailable, "description");
		boosts.descUnavailable = Go("descUnavailable", boostGo);
		boosts.descUnavailableName = Label(boosts.descUnavailable, "name");
		boosts.descUnavailableDescription = Label(boosts.descUnavailable, "description");
		boosts.descLevel = Go("descLevel", boostGo);
		boosts.descLevelName = Label(boosts.descLevel, "name");
		boosts.descLevelDescription = Label(boosts.descLevel, "description");
		// Fill runs on the rainbow component straight away. The final FillAll visits it again, but
		// by then only fields Fill cannot set remain null.
		boosts.rainbowBoostCustomize = Fill(Add<BoostAreaRainbowCustomize>(Go("rainbow", boostGo)));
		boosts.slots = new List<BoostSlot>();
		for (int i = 1; i <= 3; i++)
		{
			// Three slots, slot1 to slot3. In each, the cancel button, the value box and the boost
			// sprite all start off. The sprite is switched off with SetActive because Child
			// returns the UISprite, not its object.
			BoostSlot slot = Add<BoostSlot>(Go("slot" + i, boostGo));
			slot.cancelButton = Off(Button(slot.gameObject, "cancelButton"));
			slot.boostValue = Off(Go("boostValue", slot.gameObject));
			slot.boostValueLabel = Label(slot.boostValue, "boostValueLabel");
			slot.boostSprite = Child<UISprite>(slot.gameObject, "boostSprite");
			slot.boostSprite.gameObject.SetActive(false);
			slot._boostManager = boosts;
			boosts.slots.Add(slot);
		}
		boosts.sceneChangeManager = sceneChange;

		rootManager.languageSelection = languageGo;
		rootManager.levelSelect = selectorGo;
		rootManager.boostArea = boosts;
		rootManager.home = home;
		rootManager.deactivateList = new List<GameObject>();

		FillAll(root);
	}

	static GameObject Page(GameObject parent, string name)
	{
		GameObject page = Off(Go(name, parent));
		// A help page's text comes from LanguageManager's table.
		Add<LabelTextTranslation>(Label(page, "text", name).gameObject).KEY = "HOW_TO_PLAY_HOME_" + name.Substring(4);
		return page;
	}

	// ---------------------------------------------------------------- pieces shared by screens and popups

	// The four tear icons, each with an "on" and an "off" look ("on" holds the "Sprite" the animator pops).
	static CollectedTearsContainer Tears(GameObject parent, string name)
	{
		GameObject go = Go(name, parent);
		CollectedTearsContainer tears = Add<CollectedTearsContainer>(go);
		tears.black = OnOff(go, "black");
		tears.blue = OnOff(go, "blue");
		tears.red = OnOff(go, "red");
		tears.yellow = OnOff(go, "yellow");
		return tears;
	}

	static GameObject OnOff(GameObject parent, string name)
	{
		GameObject go = Go(name, parent);
		// For "black" this makes on/Sprite showing "black_on" and off/Sprite showing "black_off".
		// Both halves start active.
		Child<UISprite>(Go("on", go), "Sprite").spriteName = name + "_on";
		Child<UISprite>(Go("off", go), "Sprite").spriteName = name + "_off";
		return go;
	}

	// What a level shows it holds (level slot, start popup, end popup): dust, tears, tears with trumpet parts,
	// or levelJ's empty trumpet spaces; only the fitting one is switched on.
	static CollectibleContainerController Collectibles(GameObject parent, string name, bool animated)
	{
		GameObject go = Go(name, parent);
		CollectibleContainerController container = Add<CollectibleContainerController>(go);
		// All four variants start inactive, so none shows until one is switched on.
		container.dust = Off(Go("dust", go));
		Child<UISprite>(container.dust, "Sprite").spriteName = "dust";

		container.tears = Off(Tears(go, "tears").gameObject);

		CollectedTearsContainer both = Tears(go, "tearsAndTrumptus");
		container.tearsAndTrumptus = Off(both.gameObject);
		GameObject part1 = Off(OnOff(container.tearsAndTrumptus, "trumptus1"));
		GameObject part2 = Off(OnOff(container.tearsAndTrumptus, "trumptus2"));

		container.trumptusLevelJ = Off(Go("trumptusLevelJ", go));
		GameObject jPart1 = OnOff(container.trumptusLevelJ, "trumptus1");
		GameObject jPart2 = OnOff(container.trumptusLevelJ, "trumptus2");

		if (animated)
		{
			CollectibleContainerAnimator animator = Add<CollectibleContainerAnimator>(go);
			// Off returned only the GameObject, so the tears container is fetched back with
			// GetComponent.
			CollectedTearsContainer tears = container.tears.GetComponent<CollectedTearsContainer>();
			// lightUpList holds eight icons: the plain tears first, then the tears in
			// tearsAndTrumptus, each group in the order black, blue, red, yellow.
			animator.lightUpList = new GameObject[] { tears.black, tears.blue, tears.red, tears.yellow, both.black, both.blue, both.red, both.yellow };
			animator.trumptusList = new GameObject[] { part1, part2, jPart1, jPart2 };
		}
		return container;
	}
}

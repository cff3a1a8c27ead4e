/*
 * Shows the pre-level popup while gameplay is frozen. Init sets Time.timeScale to 0 and fills the
 * level label, title, message and avatar from the DataBank's level config. It also lays out the
 * active-boost strip and collectibles and subscribes the buttons. Home, level select and boost
 * remove the listeners, restore time, deactivate the game controller and swap to the home scene,
 * the latter two with a NextSceneParams target. Play instead logs the start, applies boosts, opens
 * the how-to-play popup and destroys this popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelStartPopup : BasePopup {
	public GameObject homeButton;
	public GameObject playButton;
	public GameObject boostButton;
	public GameObject levelSelectButton;
	public UILabel levelIndexLabel;
	public UILabel levelTitleLabel;
	public UILabel levelMessageLabel;
	public GameObject textContainer;
	public UISprite avatarImg;

	public CollectibleContainerController collectibleContainer;

	public LevelStartBoostsActivated boostActivaatedContainer;

	SceneChangeManager _sceneManager;
	GameplayManager _gameplayManager;

	public GameObject levelJGfx;

	public HowToPlayGameplayPopup howToPlayPopup;

	public override void Init () {
		base.Init ();
		_sceneManager = GameObject.Find ("UIGameCamera").GetComponent<SceneChangeManager>();
		_gameplayManager = GameObject.Find ("-Managers").GetComponent<GameplayManager>();

		// Font size follows the screen shape: 4:3 gives 1.333*48/1.33, about 48, and 16:9 gives
		// 1.778*48/1.33, about 64.
		float aspectRatio = (float)Screen.width / Screen.height;

		levelMessageLabel.fontSize = (int)(aspectRatio*48/1.33f);

		Time.timeScale = 0.0f;

		List<BoostModel> boostList = new List<BoostModel>();

		// Show "Activated boost" backgound 
		foreach (BoostModel boostModel in _dataBank.userModel.boostModels) {
			// Null entries in boostModels are skipped, so showBoosts receives only real boosts and
			// its count picks the layout.
			if (boostModel != null) boostList.Add(boostModel);
		}
		boostActivaatedContainer.showBoosts(boostList);

		// Up CollectibleContainerController if a "Activated boost" background is showed
		if (boostList.Count > 0) {
			// With boosts shown, collectibles drop to -220 and the text sits at 0; without them
			// they move to -20 and -90.
			collectibleContainer.gameObject.transform.localPosition = new Vector3(0f, -220f, 0f);
			textContainer.gameObject.transform.localPosition = new Vector3(0f, 0, 0);
		}
		else {
			collectibleContainer.gameObject.transform.localPosition = new Vector3(0f, -20f, 0f);
			textContainer.gameObject.transform.localPosition = new Vector3(0f, -90f, 0);
		}

	levelJGfx.SetActive(false);
		// Show or hide boost area button
		if (_dataBank.userModel.isBoostFncUnlocked) {
			boostButton.SetActive(true);
			UIEventListener.Get(boostButton).onClick += OnBoostButtonTouch;
		}
		else {
			boostButton.SetActive(false);
		}

		if (_dataBank.levelConfigDict.ContainsKey(GameConst.levelName)) {
			// isRestarting is set by PausePopup's restart and cleared here, so only the first
			// start after a restart shows the replay prefix and the level-select button. The
			// letter uses the same 65 + index rule as the end popup, index 0 giving A.
			if (_dataBank.isRestarting) {
				 _dataBank.isRestarting = false;
				levelIndexLabel.text = Localization.Get("LEVEL_START_REPLAY")+" "+Localization.Get("LEVEL_CAMELCASE_ITERATOR")+" "+char.ConvertFromUtf32(65+System.Array.IndexOf(_dataBank.levelOrder, GameConst.levelName));
				levelMessageLabel.text = Localization.Get(_dataBank.levelConfigDict[GameConst.levelName].startText);
				levelSelectButton.SetActive(true);
				UIEventListener.Get(levelSelectButton).onClick += OnLevelSelectButtonTouch;
			} else {
				levelIndexLabel.text = Localization.Get("LEVEL_CAMELCASE_ITERATOR")+" "+char.ConvertFromUtf32(65+System.Array.IndexOf(_dataBank.levelOrder, GameConst.levelName));
				levelMessageLabel.text = Localization.Get(_dataBank.levelConfigDict[GameConst.levelName].startText);
				levelSelectButton.SetActive(false);
			}
			// After a levelJ game over with this flag set, the replay message and extra graphic
			// replace the normal text; the flag is cleared only once Play is pressed.
			if (GameConst.levelName == "levelJ" && GameConst.GameOverPantheaHit) {
				levelMessageLabel.text = Localization.Get("LEVEL_J_REPLAY_QUEEN_MESSAGE");
				levelJGfx.SetActive(true);
			}
			levelTitleLabel.text = Localization.Get(_dataBank.levelConfigDict[GameConst.levelName].title);
			collectibleContainer.initialize(GameConst.levelName, false);

			// Change avatar for level A
			if (GameConst.levelName == "levelA") {
				avatarImg.spriteName = "Introduction_screen_Mia";
			}
			else {
				avatarImg.gameObject.SetActive(false);
			}
		} 
		else {
			Debug.Log("WARNING: There is no "+GameConst.levelName+" level defined in config!");
		}
			
		UIEventListener.Get(homeButton.gameObject).onClick += OnHomeButtonTouch;
		UIEventListener.Get(playButton.gameObject).onClick += OnPlayButtonTouch;
		
	}

	void cleanListeners()
	{
		// Removal is tried only when onClick has subscribers. This also covers the boost and
		// level-select buttons, whose handlers may never have been added.
		if(UIEventListener.Get(homeButton.gameObject).onClick != null)
		{
			UIEventListener.Get(homeButton.gameObject).onClick -= OnHomeButtonTouch;
		}
		
		if(UIEventListener.Get(playButton.gameObject).onClick != null)
		{
			UIEventListener.Get(playButton.gameObject).onClick -= OnPlayButtonTouch;
		}
		
		if(UIEventListener.Get(boostButton).onClick != null)
		{
			UIEventListener.Get(boostButton).onClick -= OnBoostButtonTouch;
		}
		
		if(UIEventListener.Get(levelSelectButton).onClick != null)
		{
			UIEventListener.Get(levelSelectButton).onClick -= OnLevelSelectButtonTouch;
		}
	}
	
	private void OnLevelSelectButtonTouch (GameObject button) {
		cleanListeners();
		Time.timeScale = 1f;
		_gameplayManager.deactivateGameController();
		_soundManager.playSfx(SoundNameConst.HOME_LEVEL_SELECTOR);
		_dataBank.nextSceneParam = new NextSceneParams ();
		_dataBank.nextSceneParam.nextSceneDestination = GameConst.NEXT_SCENE_PARAM_LEVEL_SELECT;
		_sceneManager.SwapScene(GameConst.SCENE_HOME);
	}

	private void OnBoostButtonTouch (GameObject button) {
		cleanListeners();
		Time.timeScale = 1f;
		_gameplayManager.deactivateGameController();
		_soundManager.playSfx(SoundNameConst.LEVEL_SELECT_BOOST_BTN);
		_dataBank.nextSceneParam = new NextSceneParams ();
		_dataBank.nextSceneParam.nextSceneDestination = GameConst.NEXT_SCENE_PARAM_BOOST_AREA;
		// The boost area opens for this same level, unlike the end popup, which targets the next
		// one.
		_dataBank.nextSceneParam.nextSceneLevel = GameConst.levelName;
		_sceneManager.SwapScene(GameConst.SCENE_HOME);
	}

	private void OnHomeButtonTouch (GameObject button) {
		cleanListeners();
		Time.timeScale = 1f;
		_gameplayManager.deactivateGameController();
		_soundManager.playSfx(SoundNameConst.TAP_GO_BACK_TO_HOME);
		_sceneManager.SwapScene(GameConst.SCENE_HOME);
	}
	
	private void OnPlayButtonTouch (GameObject button) {
		cleanListeners();
		// Play leaves Time.timeScale as it is; after handing over to the how-to-play popup, this
		// popup destroys itself and unloads unused assets.
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("levelName",GameConst.levelName);
		GameObject.Find("-GameController").GetComponent<DataBank>().tracker.TrackerLogEvent(AnalyticsTracker.START_LEVEL,parameters,false);

		BoostsGameManager boostGM = GameObject.Find ("-Managers").GetComponent<BoostsGameManager>();
		// BoostsGameManager may be missing from -Managers; boosts are applied only when it is
		// found.
		if (boostGM != null) {
			boostGM.playLevel();
		}
		_soundManager.playSfx(SoundNameConst.PLAY_BUTTON);
		howToPlayPopup.showPopup(GameConst.levelName);
		if (GameConst.levelName == "levelJ" && GameConst.GameOverPantheaHit) {
			GameConst.GameOverPantheaHit = false;
			_dataBank.saveGame();
		}
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
}

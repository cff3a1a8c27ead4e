/*
 * Shows the end-of-level popup and turns its buttons into scene changes. showPopup must run before
 * any button works: it finds the managers and HUD objects by GameObject name, fills the level
 * message and sprites, and sets up the dust counters. It then subscribes the four button handlers
 * and activates the popup. When dust was collected, the Wait coroutine animates both counters
 * after a delay. Each handler first calls cleanDelegates, restores Time.timeScale to 1 and asks
 * the SceneChangeManager for the home or game scene, passing the target through the DataBank's
 * nextSceneParam where needed.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class LevelEndPopup : MonoBehaviour {
		public GameObject homeButton;
		public GameObject playButton;
		public GameObject levelSelectButton;
		public GameObject boostButton;
		public UILabel levelMessage;

		public UILabel currentDustLabel; 
		public UILabel totalDustLabel;
		public HudDust dustCounter;
		public HUDHearts heartsCounter;
	
		public TrumptusCounter trumptusCounter;

		public CollectibleContainerController collectibleContainer;
		public GameObject countPart;
		public SpriteRenderer spriteLeft;
		public SpriteRenderer spriteRight;

		private DataBank _dataBank;
		private ConfigManager _configManager;
		private SoundManager _soundManager;
		private SaveGameManager _saveProgressManager;	
		SceneChangeManager _sceneManager;
	
		public  void showPopup () {
			_saveProgressManager = GameObject.Find("-Managers").GetComponent<SaveGameManager>();
			_sceneManager = GameObject.Find ("UIGameCamera").GetComponent<SceneChangeManager>();

			_dataBank = GameObject.Find("-GameController").GetComponent<DataBank> ();
			_configManager = GameObject.Find("-GameController").GetComponent<ConfigManager>();
			_soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();

			dustCounter = GameObject.Find ("HudDust").GetComponent<HudDust>();
			// HUDHearts and TrumptusCounterBackground may be absent from the scene, so their
			// components are fetched only when the object exists; otherwise the inspector values
			// stay.
			if (GameObject.Find ("HUDHearts") != null)
			{
				heartsCounter = GameObject.Find ("HUDHearts").GetComponent<HUDHearts>();
			}

			if (GameObject.Find("TrumptusCounterBackground") != null) {
				trumptusCounter = GameObject.Find("TrumptusCounterBackground").GetComponent<TrumptusCounter>();
			}

			// The message is set only for levels in levelConfigDict. levelJ gets its own text,
			// music and character sprites, taken from the 25, 50 or 100 folder to match the device
			// graphics tier.
			if (_dataBank.levelConfigDict.ContainsKey(GameConst.levelName)) {
				if (GameConst.levelName == "levelJ") {

					if (DeviceSupportInfo.GraphicPrefix == GameConst.LOW_GRAPHICS)
					{
						spriteLeft.sprite = Resources.Load<Sprite>("Avatars/25/End_popup_body_13_characters");
						spriteRight.sprite = Resources.Load<Sprite>("Avatars/25/End_popup_body_12_characters");
					}
					else if (DeviceSupportInfo.GraphicPrefix == GameConst.MED_GRAPHICS)
					{
						spriteLeft.sprite = Resources.Load<Sprite>("Avatars/50/End_popup_body_13_characters");
						spriteRight.sprite = Resources.Load<Sprite>("Avatars/50/End_popup_body_12_characters");
					} 
					else if (DeviceSupportInfo.GraphicPrefix == GameConst.HIGH_GRAPHICS)
					{
						spriteLeft.sprite = Resources.Load<Sprite>("Avatars/100/End_popup_body_13_characters");
						spriteRight.sprite = Resources.Load<Sprite>("Avatars/100/End_popup_body_12_characters");
					}
					levelMessage.text = Localization.Get ("END_LEVEL_MESSAGE_LEVEL_J");
					_soundManager.playMusic("win_pop_up");
				}
				else {
					StringBuilder replacementString = new StringBuilder(Localization.Get ("END_LEVEL_MESSAGE"));
					// $L becomes the level's letter: the index in levelOrder is added to 65, the
					// code point of 'A', so index 0 gives A and index 2 gives C. A level missing
					// from levelOrder gives -1 and thus '@'.
					replacementString.Replace("$L", char.ConvertFromUtf32(65+System.Array.IndexOf(_dataBank.levelOrder, GameConst.levelName)));
					levelMessage.text = replacementString.ToString();
				}
			}

			// Both labels start from the saved total and zero, and stay there when no dust was
			// collected, since Wait is only started for a positive score.
			totalDustLabel.gameObject.GetComponent<CounterUpdate>().setCounterValue(_saveProgressManager.getLastDustNumber());
			currentDustLabel.gameObject.GetComponent<CounterUpdate>().setCounterValue(0);
			if (dustCounter.currentScore > 0) {
				_soundManager.playSfx(GameConst.SOUND_DUST_COUNTING_CONGRATULATION);
				StartCoroutine(Wait(2.9f));
			}
			if (_dataBank.levelModelDict.ContainsKey(GameConst.levelName)) {
				// initialize reports whether any collectibles were shown; without them the count
				// part moves down 50 units. levelJ keeps its layout.
				bool collectiblesShown = collectibleContainer.initialize(GameConst.levelName, true);
				if (GameConst.levelName != "levelJ") {
					if (!collectiblesShown)
						countPart.transform.localPosition = new Vector3 (0f, -50f, 0f);
					else
						countPart.transform.localPosition = new Vector3 (0f, 0, 0f);
				}
			}

			// Each showPopup call adds one subscription per button and cleanDelegates removes one
			// of each, so the two must stay paired.
			UIEventListener.Get (homeButton.gameObject).onClick += OnHomeButtonTouch;
			UIEventListener.Get (playButton.gameObject).onClick += OnPlayButtonTouch;
			UIEventListener.Get (levelSelectButton.gameObject).onClick += OnLevelSelectButtonTouch;
			UIEventListener.Get (boostButton).onClick += OnBoostButtonClicked;

			this.gameObject.SetActive (true);
		}

		/// <summary>
		/// After the delay the current label counts up to this level's dust and the total label to
		/// the saved total plus that dust; for example, 120 saved and 30 collected ends at 150.
		/// </summary>
		IEnumerator Wait (float waitTime) {
			yield return new WaitForSeconds(waitTime);
			currentDustLabel.gameObject.GetComponent<CounterUpdate>()._countingTime = 3300;
			totalDustLabel.gameObject.GetComponent<CounterUpdate>()._countingTime = 3300;
			
			currentDustLabel.gameObject.GetComponent<CounterUpdate>().counterUpdate(dustCounter.currentScore, dustCounter.currentScore);
			totalDustLabel.gameObject.GetComponent<CounterUpdate>().counterUpdate(_saveProgressManager.getLastDustNumber() + dustCounter.currentScore, dustCounter.currentScore);
		}

		private void OnBoostButtonClicked(GameObject button)
		{
			cleanDelegates();
			_soundManager.stopMusic();

			_soundManager.playSfx(SoundNameConst.HOME_LEVEL_SELECTOR);
			Time.timeScale = 1.0f;

			_dataBank.nextSceneParam = new NextSceneParams();
			_dataBank.nextSceneParam.nextSceneDestination = GameConst.NEXT_SCENE_PARAM_BOOST_AREA;

			// A fresh NextSceneParams sends the home scene to the boost area for the next level.
			// For the last level, e.g. index 9 of 10 where 10 > 10 fails, it targets the current
			// level; a level missing from levelOrder gives -1 and targets the first.
			int levelIndex = System.Array.IndexOf(_dataBank.levelOrder, GameConst.levelName);
			if (_dataBank.levelOrder.Length > levelIndex+1) {
				_dataBank.nextSceneParam.nextSceneLevel = _dataBank.levelOrder[levelIndex + 1];
			}
			else {
				_dataBank.nextSceneParam.nextSceneLevel = GameConst.levelName;
			}
			_sceneManager.SwapScene(GameConst.SCENE_HOME);
		}

		private void OnLevelSelectButtonTouch (GameObject button) {
			cleanDelegates();
			_soundManager.stopMusic();			

			_soundManager.playSfx(SoundNameConst.HOME_LEVEL_SELECTOR);
			Time.timeScale = 1f;
			// Only the destination is changed on the nextSceneParam the DataBank already holds;
			// its other fields keep their values.
			_dataBank.nextSceneParam.nextSceneDestination = GameConst.NEXT_SCENE_PARAM_LEVEL_SELECT;
			_sceneManager.SwapScene(GameConst.SCENE_HOME);
		}

		private void OnHomeButtonTouch (GameObject button) {
			cleanDelegates();
			_soundManager.stopMusic();

			_soundManager.playSfx(SoundNameConst.HOME_LEVEL_SELECTOR);
			Time.timeScale = 1f;
			_sceneManager.SwapScene(GameConst.SCENE_HOME);
		}

		private void OnPlayButtonTouch (GameObject button) {
			cleanDelegates();
			_soundManager.stopMusic();			

            _soundManager.playSfx(SoundNameConst.PLAY_BUTTON);			
			Time.timeScale = 1f;

			// GameConst.levelName is advanced before the game scene reloads, so the new scene
			// starts the next level; after the last level the player goes home instead.
			int levelIndex = System.Array.IndexOf(_dataBank.levelOrder, GameConst.levelName);
			if (_dataBank.levelOrder.Length > levelIndex+1) {
				GameConst.levelName = _dataBank.levelOrder[levelIndex + 1];
				Debug.Log ("Load level: " + GameConst.levelName);
				_sceneManager.SwapScene(GameConst.SCENE_GAME);
			}
			else {
				Debug.Log("WARN: There is no next level in levelOrder available!");
				_sceneManager.SwapScene(GameConst.SCENE_HOME);
			}
		}

		/// <summary>
		/// Undoes the four subscriptions made by showPopup, then silences all effects and music
		/// before the scene swap.
		/// </summary>
		private void cleanDelegates()
		{
			UIEventListener.Get(homeButton.gameObject).onClick -= OnHomeButtonTouch;
			UIEventListener.Get(playButton.gameObject).onClick -= OnPlayButtonTouch;
			UIEventListener.Get(levelSelectButton.gameObject).onClick -= OnLevelSelectButtonTouch;
			UIEventListener.Get(boostButton).onClick -= OnBoostButtonClicked;

			_soundManager.stopAllSfxSounds();
			_soundManager.stopMusic();
		}

		private void OnDestory () {
			this.StopAllCoroutines();
		}
}

/*
 * Pause menu with three buttons. Resume hides the menu and enables the countDown object without
 * restoring time. Restart and home restore Time.timeScale, deactivate the game controller, remove
 * the listeners and swap scenes.
 */
using UnityEngine;
using System.Collections.Generic;

public class PausePopup : BasePopup{
	public GameObject homeButton;
	public GameObject restartButton;
	public GameObject resumeButton;
	public GameObject countDown;
	SceneChangeManager _sceneManager;
	GameplayManager _gameplayManager;

	public override void Init () {
		base.Init ();
		
		_sceneManager = GameObject.Find ("UIGameCamera").GetComponent<SceneChangeManager>();
		_gameplayManager = GameObject.Find("-Managers").GetComponent<GameplayManager>();


		UIEventListener.Get(homeButton.gameObject).onClick += OnHomeButtonTouch;
		UIEventListener.Get(restartButton.gameObject).onClick += OnRestartButtonTouch;
		UIEventListener.Get(resumeButton.gameObject).onClick += OnResumeButtonTouch;
	}

	private void OnResumeButtonTouch (GameObject button) {
		// Listeners stay subscribed here, since the popup is only hidden and can be shown again.
		gameObject.SetActive(false);
		countDown.SetActive(true);
	}

	private void OnRestartButtonTouch (GameObject button) {
		Time.timeScale = 1f;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("levelName",GameConst.levelName);
		GameObject.Find("-GameController").GetComponent<DataBank>().tracker.TrackerLogEvent(AnalyticsTracker.REPLAY_LEVEL_EVENT,parameters,false);
		_gameplayManager.deactivateGameController();
		_soundManager.playSfx(SoundNameConst.REPLAY);
		cleanDelegates();
		// isRestarting tells the next LevelStartPopup to show the replay title and level-select
		// button. It is set after the listeners are removed and before the game scene reloads.
		_dataBank.isRestarting = true;
		_sceneManager.SwapScene(GameConst.SCENE_GAME);
	}
	
	private void OnHomeButtonTouch (GameObject button) {
		Time.timeScale = 1f;
		_gameplayManager.deactivateGameController();
		_soundManager.playSfx(SoundNameConst.HOME_LEVEL_SELECTOR);
		cleanDelegates();
		_sceneManager.SwapScene(GameConst.SCENE_HOME);
	}

	private void cleanDelegates() {
		UIEventListener.Get(homeButton.gameObject).onClick -= OnHomeButtonTouch;
		UIEventListener.Get(restartButton.gameObject).onClick -= OnRestartButtonTouch;
		UIEventListener.Get(resumeButton.gameObject).onClick -= OnResumeButtonTouch;
	}
}

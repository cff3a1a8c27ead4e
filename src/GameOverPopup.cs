/*
 * Shows the game-over popup. Init finds the scene, gameplay and config managers by scene object
 * name, subscribes to the game-over event and shows the popup at once. showPopup picks the avatar
 * art and message from the level and how the run ended, swaps sound to the losing loop and
 * attaches the button click handlers. The home and restart handlers first detach those handlers,
 * stop the game controller and set time scale back to 1, then swap scene. Clean unsubscribes from
 * the game-over event.
 */
using System.Collections.Generic;


using UnityEngine;


public class GameOverPopup : BasePopup
{

	public GameObject homeButton;
	public GameObject restartButton;

	private GameplayManager _gameplayManager;
	private SceneChangeManager _sceneManager;
	private ConfigManager _configManager;

	public GameObject staticAvatar;
	public GameObject avatarAnimation;

	public UILabel message;

	/// <summary>
	/// Overwritten in Init when a TrumptusCounterBackground object exists; otherwise it keeps its
	/// assigned value, which may be null.
	/// </summary>
	public TrumptusCounter trumptusCounter;

	public override void Init()
	{
		base.Init();
		_sceneManager =  GameObject.Find("UIGameCamera").GetComponent<SceneChangeManager>();
		_gameplayManager =  GameObject.Find("-Managers").GetComponent<GameplayManager>();
		_configManager =  GameObject.Find ("-GameController").GetComponent<ConfigManager>();
		if(GameObject.Find("TrumptusCounterBackground") != null)
		{
			trumptusCounter = GameObject.Find ("TrumptusCounterBackground").GetComponent<TrumptusCounter>();
		}
		// showPopup runs here and again on every later game-over event, and each run adds the
		// click handlers again.
		_eventManager.AddHandler(GameConst.GAME_OVER_EVENT, gameOverHandler);
		showPopup();
	}

	public void showPopup ()
	{
		gameObject.SetActive(true);

		// The animated avatar is shown only when all four hold: levelJ, the run ended on the
		// Panthea hit, a counter exists, and either the counter or the data bank reports every
		// part collected.
		if(GameConst.levelName == "levelJ" && GameConst.GameOverPantheaHit && trumptusCounter != null)
		{
			if(trumptusCounter.areAllCollected() || _dataBank.trumpetPartsManager.areAllTrumpetsCollected())
			{
				staticAvatar.SetActive(false);
				avatarAnimation.SetActive(true);
				avatarAnimation.GetComponent<Animation>().Play();
				message.text = Localization.Get("POPUP_GAMEOVER_MESSAGE_2");
				// Both levelJ Panthea-hit outcomes drop the levelI trumpet parts and reset boosts.
				// Other game overs keep them.
				_dataBank.trumpetPartsManager.removeTrumptusPartsFromLevel("levelI");
				_dataBank.resetBoosts(false);
			}
			else
			{
				if(GameConst.levelName == "levelJ" && GameConst.GameOverPantheaHit)
				{
					staticAvatar.SetActive(true);
					staticAvatar.GetComponent<UISprite>().spriteName = "game_over_popup_body_2";
					avatarAnimation.SetActive(false);
					message.text = Localization.Get("POPUP_GAMEOVER_MESSAGE_2");
					_dataBank.trumpetPartsManager.removeTrumptusPartsFromLevel("levelI");
					_dataBank.resetBoosts(false);
					
				}
				else
				{
					staticAvatar.SetActive(true);
					staticAvatar.GetComponent<UISprite>().spriteName = "game_over_popup_body_3";
					avatarAnimation.SetActive(false);
					message.text = Localization.Get("POPUP_GAMEOVER_MESSAGE");
				}
			}
		}
		else
		{
			// Reached when the counter is null or the level or hit check fails. For example,
			// levelJ with a Panthea hit but no counter still gets body_2 and the parts removal.
			if(GameConst.levelName == "levelJ" && GameConst.GameOverPantheaHit)
			{
				staticAvatar.SetActive(true);
				staticAvatar.GetComponent<UISprite>().spriteName = "game_over_popup_body_2";
				avatarAnimation.SetActive(false);
				message.text = Localization.Get("POPUP_GAMEOVER_MESSAGE_2");
				_dataBank.trumpetPartsManager.removeTrumptusPartsFromLevel("levelI");
				_dataBank.resetBoosts(false);
				
			}
			else
			{
				staticAvatar.SetActive(true);
				staticAvatar.GetComponent<UISprite>().spriteName = "game_over_popup_body_3";
				avatarAnimation.SetActive(false);
				message.text = Localization.Get("POPUP_GAMEOVER_MESSAGE");
			}
		}

		// Sound effects are stopped before the popup sounds play, so only the game-over sounds and
		// loop remain.
		_soundManager.fadeOutMusic();
		_soundManager.stopAllSfxSounds();
		_soundManager.playSfx(SoundNameConst.POPUP_SOUND);
		_soundManager.playSfx(SoundNameConst.GAME_OVER_GAME_OVER);
		_soundManager.playMusic("loose_background_loop");
		UIEventListener.Get(homeButton.gameObject).onClick += OnHomeButtonTouch;
		UIEventListener.Get(restartButton.gameObject).onClick += OnRestartButtonTouch;
	}

	//----------------------------------------------------------------------------------
	//-- EVENT  LISTENERS
	//----------------------------------------------------------------------------------
	
	
	private void OnHomeButtonTouch(GameObject homeButton){
		
		// Handlers are detached before the scene swap, and boosts are reset as on the Panthea-hit
		// path.
		cleanDelegates();
		_gameplayManager.deactivateGameController();
		_soundManager.stopAllSfxSounds();
		_soundManager.playSfx(SoundNameConst.HOME_LEVEL_SELECTOR);
		_dataBank.resetBoosts(false);
		// Time scale goes back to 1 so the next scene runs at normal speed, whatever value the
		// game left.
		Time.timeScale = 1f;
		_sceneManager.SwapScene(GameConst.SCENE_HOME);
	}
	
	private void OnRestartButtonTouch(GameObject restartButton){
		cleanDelegates();
		_gameplayManager.deactivateGameController();
		_soundManager.stopAllSfxSounds();
		// Set before the swap, so the game scene loads with the restart flag on.
		_dataBank.isRestarting = true;
		Dictionary<string, string> replayParameters = new Dictionary<string, string>();
		replayParameters.Add("levelName", GameConst.levelName);
		// Logs a replay event carrying the current level name.
		GameObject.Find("-GameController").GetComponent<DataBank>().tracker.TrackerLogEvent (AnalyticsTracker.REPLAY_LEVEL_EVENT,replayParameters, false);
		_soundManager.playSfx(SoundNameConst.GAME_OVER_TAP_START_ALL_OVER);
		Time.timeScale = 1f;
		_sceneManager.SwapScene (GameConst.SCENE_GAME);
	}

	protected void gameOverHandler(IEvent evt)
	{
		showPopup();
	}

	public override void Clean()
	{
		// Guarded so Clean doesn't fail when the event manager was never set. The handler is
		// removed before the base cleanup runs.
		if(_eventManager != null)
		{
			_eventManager.RemoveHandler(GameConst.GAME_OVER_EVENT, gameOverHandler);
		}
		base.Clean();
	}

	private void cleanDelegates()
	{
		// Each -= removes one subscription per button.
		UIEventListener.Get(homeButton.gameObject).onClick -= OnHomeButtonTouch;
		UIEventListener.Get(restartButton.gameObject).onClick -= OnRestartButtonTouch;
	}
}

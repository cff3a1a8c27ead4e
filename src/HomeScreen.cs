/*
 * Runs the main menu. It shows the dust counter, the boosters button and the start-again button
 * according to the saved user model. It sends button clicks to the game scene, the level list, the
 * language picker, the boost area or the reset popup. Start caches DataBank and SoundManager from
 * fixed scene objects, and OnEnable reuses them to replay the dust count each time the screen
 * comes back. The play and boost handlers set GameConst.levelName before they leave this screen.
 */
using UnityEngine;

public class HomeScreen : MonoBehaviour {

    public GameObject languageButton;
    public GameObject levelListButton;
    public GameObject playButton;
    public GameObject boostersButton;

    public GameObject soundButton;
    public GameObject helpButton;
    public GameObject infoButton;

    public GameObject boostersContainer;

    public GameObject dustCounterContainer;
    public UILabel dustCounter;

    public GameObject languageSelectScreen;
    public GameObject levelListScreen;
    public BoostAreaManager boostsMenuScreen;

    public GameObject startAgainButton;
    public ResetGamePopup resetGamePopup;

    public GameObject menuButton;

    public GameObject resetConfigButton;

    private DataBank _dataBank;
    public SceneChangeManager sceneChangeManager;
    private SoundManager _soundManager;
    private ConfigManager _configManager;

    void Start() {

        _dataBank = GameObject.Find("-GameController").GetComponent<DataBank>();
        _soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        _configManager = GameObject.Find("-GameController").GetComponent<ConfigManager>();

        // The counter counts up to the saved dust total; with no dust the whole counter is hidden.
        if (_dataBank.userModel.collectedDust > 0) {
            _soundManager.playSfx(SoundNameConst.HOME_SCORE_COUNTING_UP);
            dustCounter.GetComponent<CounterUpdate>().counterUpdate(
                _dataBank.userModel.collectedDust,
                _dataBank.userModel.collectedDust
            );
        } else {
            dustCounterContainer.SetActive(false);
        }

        if (!_dataBank.userModel.isBoostFncUnlocked) {
            boostersContainer.SetActive(false);
        }

        // Start again appears only once every level has been finished.
        if (_dataBank.userModel.allLevelsFinished) {
            startAgainButton.SetActive(true);
        } else {
            startAgainButton.SetActive(false);
        }

        updateLanguageIcon();

        UIEventListener.Get(languageButton).onClick += onLanguageClickedHandler;
        UIEventListener.Get(levelListButton).onClick += onLevelListClickedHandler;
        UIEventListener.Get(playButton).onClick += onPlayClickedHandler;
        UIEventListener.Get(boostersButton).onClick += onBoostMenuClickedHandler;

        UIEventListener.Get(menuButton).onClick += onTempMenuClickedHandler;

        UIEventListener.Get(resetConfigButton).onClick += onResetClickedHandler;
        // Both reset controls open the same popup.
        UIEventListener.Get(startAgainButton).onClick += onResetClickedHandler;

    }

    /// <summary>
    /// Detaches every click handler. The play handler calls this before swapping scenes, so further
    /// taps no longer reach any handler.
    /// </summary>
    private void removeAllListeners() {
        UIEventListener.Get(languageButton).onClick -= onLanguageClickedHandler;
        UIEventListener.Get(levelListButton).onClick -= onLevelListClickedHandler;
        UIEventListener.Get(playButton).onClick -= onPlayClickedHandler;
        UIEventListener.Get(boostersButton).onClick -= onBoostMenuClickedHandler;
        UIEventListener.Get(menuButton).onClick -= onTempMenuClickedHandler;
        UIEventListener.Get(resetConfigButton).onClick -= onResetClickedHandler;
        UIEventListener.Get(startAgainButton).onClick -= onResetClickedHandler;
    }

    private void OnEnable() {
        // The first OnEnable runs before Start has cached the DataBank, so it does nothing. Later
        // re-enables reset the counter to 0 and count up again, replaying the animation each time
        // the screen returns.
        if (_dataBank != null) {
            if (_dataBank.userModel.collectedDust > 0) {
                _soundManager.playSfx(SoundNameConst.HOME_SCORE_COUNTING_UP);
                dustCounter.GetComponent<CounterUpdate>().setCounterValue(0);
                dustCounter.GetComponent<CounterUpdate>().counterUpdate(
                    _dataBank.userModel.collectedDust,
                    _dataBank.userModel.collectedDust
                );
            } else {
                // Once hidden here, this class never shows the container again.
                dustCounterContainer.SetActive(false);
            }
        }
    }

    private void onBoostMenuClickedHandler(GameObject button) {
        // The boost area opens for the last unlocked level, passed on through GameConst.levelName.
        GameConst.levelName = _dataBank.userModel.lastUnlockedLevel;
        gameObject.SetActive(false);
        boostsMenuScreen.showBoostArea(GameConst.levelName);
    }

    //set language icon as the current value
    public void updateLanguageIcon() {
        // Sprite names are built from the language code, so "de" gives "language_Small_de". The
        // button's normalSprite is set as well, so the button keeps this icon when it returns to
        // its normal state.
        languageButton.GetComponentInChildren<UISprite>().spriteName = "language_Small_" + Localization.language;
        languageButton.GetComponent<UIButton>().normalSprite = "language_Small_" + Localization.language;
    }

    public void onPlayClickedHandler(GameObject button) {
        removeAllListeners();
        // Continues from the last played level.
        GameConst.levelName = _dataBank.userModel.lastPlayedLevel;

        // Starting any level other than nextLevelName resets boosts before the game scene loads.
        if (GameConst.levelName != _dataBank.userModel.nextLevelName) {
            _dataBank.resetBoosts(true);
        }

        _soundManager.stopMusic();
        _soundManager.playSfx(SoundNameConst.PLAY_BUTTON);
        sceneChangeManager.SwapScene(GameConst.SCENE_GAME);
    }

    private void onLevelListClickedHandler(GameObject button) {
        _soundManager.playSfx(SoundNameConst.HOME_LEVEL_SELECTOR);
        _soundManager.stopMusic();
        _soundManager.playMusic(SoundNameConst.LEVEL_SELECTOR_MUSIC);

        gameObject.SetActive(false);
        levelListScreen.SetActive(true);
    }

    private void onLanguageClickedHandler(GameObject button) {
        _soundManager.playSfx(SoundNameConst.HOME_GO_BACK_TO_CHOOSE_LANGUAGE);

        gameObject.SetActive(false);
        languageSelectScreen.SetActive(true);
    }

    private void onTempMenuClickedHandler(GameObject button) {
        // Loads the menu scene directly, without the scene-change manager that play uses.
        Application.LoadLevel(GameConst.SCENE_MENU);
    }

    private void onResetClickedHandler(GameObject button) {
        resetGamePopup.ShowPopup(null);
    }

}

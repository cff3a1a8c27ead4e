/*
 * Fills one level card in the level selector. It sets the header letter, the collectible display
 * and the image; for unlocked levels it also sets the title, the dust score, the side icons and a
 * play button that starts the game scene. Filling needs both a level name and a started component,
 * so whichever of Start and initSlot comes last calls fillSlot. The play handler sets
 * GameConst.levelName and the level music before the scene swap.
 */
using UnityEngine;

public class LevelSlot : MonoBehaviour {

    public string _levelName = string.Empty;

    public GameObject lockedContainer;
    public GameObject unlockedContainer;

    public UILabel levelHeaderLabel;
    public UILabel levelTitleLabel;
    public UILabel dustScoreLabel;
    public GameObject playButton;
    public CollectibleContainerController collectibleContainer;

    public UISprite leftIcon;
    public UISprite rightIcon;
    public UISprite levelImg;

    private DataBank _dataBank;
    private bool _isStarted = false;
    private bool _filled = false;

    private SceneChangeManager _sceneChangeManager;
    private ConfigManager _configManager;

	// Use this for initialization
	void Start () {
        _configManager = GameObject.Find("-GameController").GetComponent<ConfigManager>();
        _sceneChangeManager = GameObject.Find("HomeSceneRoot").GetComponent<SceneChangeManager>();
        // Covers the case where initSlot ran before Start; _filled keeps Start from filling the
        // card a second time.
        if (_levelName.Length > 0 && !_filled) {
            fillSlot();
        }
        _isStarted = true;
    }

    //call when levelName is set from outside
    public void initSlot(string levelName) {
        _levelName = levelName;
        if (_isStarted) {
            fillSlot();
        }
    }

    public string getLevelName() {
        return _levelName;
    }

    public void fillSlot() {

        // Fetched here because fillSlot can run from either initSlot or Start, and neither of them
        // caches the DataBank.
        if (_dataBank == null) {
            _dataBank = GameObject.Find("-GameController").GetComponent<DataBank>();
        }

        // The header letter is character 65 plus the level's index in levelOrder, so the first
        // level reads A and the third reads C.
        levelHeaderLabel.text = Localization.Get("LEVEL_ITERATOR") + " " + char.ConvertFromUtf32(65 + System.Array.IndexOf(_dataBank.levelOrder, _levelName));

        // The card shows collectibles without the animation.
        collectibleContainer.initialize(_levelName, false);

        levelImg.spriteName = _dataBank.levelConfigDict[_levelName].levelSelectImg;

        if (_dataBank.isLevelUnlocked(_levelName)) {

            unlockedContainer.SetActive(true);
            lockedContainer.SetActive(false);

            levelTitleLabel.text = Localization.Get(_dataBank.levelConfigDict[_levelName].title);
            dustScoreLabel.text = _dataBank.levelModelDict[_levelName].collectedDusts.ToString();

            // An empty icon name hides that icon.
            if (_dataBank.levelConfigDict[_levelName].levelSelectIconLeft.Length > 0) {
                leftIcon.spriteName = _dataBank.levelConfigDict[_levelName].levelSelectIconLeft;
                leftIcon.gameObject.SetActive(true);
            } else {
                leftIcon.gameObject.SetActive(false);
            }
            if (_dataBank.levelConfigDict[_levelName].levelSelectIconRight.Length > 0) {
                rightIcon.spriteName = _dataBank.levelConfigDict[_levelName].levelSelectIconRight;
                rightIcon.gameObject.SetActive(true);
            } else {
                rightIcon.gameObject.SetActive(false);
            }

            // Only unlocked levels get a play handler, so tapping a locked card does nothing.
            UIEventListener.Get(playButton).onClick += onPlayClickedHandler;
        } else {
            unlockedContainer.SetActive(false);
            lockedContainer.SetActive(true);
        }

        _filled = true;
    }

    private void onPlayClickedHandler(GameObject button) {
        // Detaches first, so extra taps during the scene swap do nothing.
        UIEventListener.Get(playButton).onClick -= onPlayClickedHandler;

        GameConst.mainLevelMusic = _dataBank.levelConfigDict[_levelName].mainSoundName;
        GameConst.levelName = _levelName;

        //if user select other level, then reset all boosts in previous level
        if (GameConst.levelName != _dataBank.userModel.nextLevelName) {
            _dataBank.resetBoosts(true);
        }

        GameObject.Find("SoundManager").GetComponent<SoundManager>().stopMusic();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSfx(SoundNameConst.LEVEL_SELECT_LEVELS_BTN);
        _sceneChangeManager.SwapScene(GameConst.SCENE_GAME);
    }
    
}

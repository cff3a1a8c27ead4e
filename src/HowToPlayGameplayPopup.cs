using UnityEngine;
using System.Collections.Generic;
public class HowToPlayGameplayPopup : MonoBehaviour
{
    public GameObject playButton;
    public GameObject[] popupPage;

    private string _levelName;
    private GameplayManager _gameplayManager;
    private SoundManager _soundManager;
    private DataBank _dataBank;

    /// <summary>
    /// Maps a level name to its index in popupPage. Levels not listed here never show a popup.
    /// </summary>
    private readonly Dictionary<string, int> tutorialMap = new Dictionary<string, int> {
			{ "levelA", 0 }, 
			{ "levelB", 1 }, 
			{ "levelD", 2 }, 
			{ "levelJ", 3 }
		};
	
    //Initialize the play button
    public void showPopup(string levelName)
    {
        _levelName = levelName;

        _gameplayManager = GameObject.Find("-Managers").GetComponent<GameplayManager>();
        _soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        _dataBank = GameObject.Find("-GameController").GetComponent<DataBank>();

        //Make sure the time scale is reset to normal.
        Time.timeScale = 1;

        bool tutorialDone = false;

        // The watched flag is read for GameConst.levelName, while the map check below uses the
        // levelName argument.
        if(_dataBank.levelModelDict.ContainsKey(GameConst.levelName) == true)
        {
            tutorialDone = _dataBank.levelModelDict[GameConst.levelName].tutorialDone;
        }

        //if the popup is no mapped or if it have been watched before close it and resume the game play
        if (tutorialMap.ContainsKey(levelName) == false || tutorialDone == true)
        {
            hidePopup(false);
            return;
        }

        // levelJ shows its tutorial only once every trumpet is collected.
        if(levelName == "levelJ" && _dataBank.trumpetPartsManager.areAllTrumpetsCollected() == false)
        {
            hidePopup(false);
            return;
        }

        gameObject.SetActive(true);
        
        _soundManager.playMusic(SoundNameConst.HOW_TO_PLAY_BG_MUSIC);
        
        // popupPage must have an entry at each index mapped in tutorialMap.
        popupPage[tutorialMap[_levelName]].SetActive(true);

		UILabel textLabel = popupPage[tutorialMap[_levelName]].transform.FindChild("controlsText").gameObject.GetComponent<UILabel>();

        // The font size grows with the aspect ratio. A 16:9 screen gives (1.78 × 48) / 1.33, which
        // is about 64.
        float aspectRatio = (float) Screen.width / Screen.height;
        textLabel.fontSize = (int) ((aspectRatio * 48) / 1.33f);
		//mark the tutorial as watched
		if(_dataBank.levelModelDict.ContainsKey(GameConst.levelName))
			_dataBank.levelModelDict[GameConst.levelName].tutorialDone = true;
		
        // The listener is removed in the handler, so a single click is handled once.
        UIEventListener.Get(playButton).onClick += OnPlayButtonTouchHandler;
    }

    /// <summary>
    /// Call back, when the player touch one of the play buttons
    /// </summary>
    /// <param name="button">game object that was touched.</param>
    private void OnPlayButtonTouchHandler(GameObject button)
    {
        UIEventListener.Get(playButton).onClick -= OnPlayButtonTouchHandler;
        hidePopup(true);
    }

    /// <summary>
    /// Hide the popup
    /// </summary>
    /// <param name="hideContent">if is true, the content popup will be hidden by now</param>
    private void hidePopup(bool hideContent)
    {
        // When hideContent is false, the popup was never shown, so there is no page or music to
        // stop.
        if (hideContent)
        {
            _soundManager.stopMusic();

            popupPage[tutorialMap[_levelName]].SetActive(false);
            _soundManager.playSfx(SoundNameConst.PLAY_BUTTON);
        }
        
        _gameplayManager.activateGameController();

        if(_dataBank.levelConfigDict.ContainsKey(GameConst.levelName))
            _soundManager.playMusic(_dataBank.levelConfigDict[GameConst.levelName].mainSoundName);
        
        // The popup object is destroyed whichever path was taken, so showPopup runs at most once
        // per instance.
        Destroy(gameObject); 
        Resources.UnloadUnusedAssets();
    }
}

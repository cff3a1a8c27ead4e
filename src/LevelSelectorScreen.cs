/*
 * Builds the horizontal level list, keeps it centred on the last played level and shows the
 * boosters button only for the level in the centre. Start creates a LevelSlot for each level in
 * DataBank.levelOrder that has both config and model entries, lays out the grid, subscribes to the
 * centring callback and centres the list; OnEnable centres it again on later visits. Both the
 * callback and the boost button read UICenterOnChild.centeredObject to find the current level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelSelectorScreen : MonoBehaviour {
    
    public UIPanel panel;
    public UIGrid grid;
    public GameObject levelSlot;

    public GameObject homeButton;
    public GameObject homeScreen;

    public GameObject boostMenuButton;
    public BoostAreaManager boostManager;

    public GameObject boostersContainer;

    private DataBank _dataBank;
    private SoundManager _soundManager;

    private bool _initialized = false;
    
	// Use this for initialization
	void Start () {
        _dataBank = GameObject.Find("-GameController").GetComponent<DataBank>();
        _soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        if (!_dataBank.userModel.isBoostFncUnlocked) {
            boostersContainer.SetActive(false);
        }

        // Slots follow levelOrder, and each slot is named after its level key; a level missing
        // from either dictionary gets no slot.
        foreach (string key in _dataBank.levelOrder) {
            if (_dataBank.levelConfigDict.ContainsKey(key) && _dataBank.levelModelDict.ContainsKey(key)) {
                GameObject slot = NGUITools.AddChild(grid.gameObject, levelSlot);
                slot.GetComponent<LevelSlot>().initSlot(key);
                slot.name = key;
            }
        }

        grid.Reposition();

        grid.GetComponent<UICenterOnChild>().onFinished += onGridCentringFinished;

		homeButton.GetComponentInChildren<UISprite>().depth = 20;
		UIEventListener.Get(homeButton).onClick += onHomeButtonClickedHandler;
        UIEventListener.Get(boostMenuButton).onClick += onBoostMenuButtonClickedHandler;

        // Set only here, so OnEnable skips its first call, which comes before Start has found the
        // DataBank, and acts on later enables.
        _initialized = true;

        centerOnLastPlayed();
        // Centres again 0.1 s later, in addition to the immediate call above.
        StartCoroutine("delayReposition");

	}

    private IEnumerator delayReposition() {
        yield return new WaitForSeconds(0.1f);
        centerOnLastPlayed();
    }

	private void OnEnable() {
        if (!_initialized) return;
        centerOnLastPlayed();
	}

    private void centerOnLastPlayed() {
        Transform center = null;
        // Looks for the slot whose level name equals lastPlayedLevel; if none matches, the view
        // stays where it is.
        for (int i = 0; i < grid.gameObject.transform.childCount; i++) {
            if (_dataBank.userModel.lastPlayedLevel == grid.gameObject.transform.GetChild(i).gameObject.GetComponent<LevelSlot>().getLevelName()) {
                center = grid.gameObject.transform.GetChild(i);
                break;
            }
        }
        if (center != null) {
            // Moves the panel left by the slot's x and shifts the clip offset right by the same
            // amount. A slot at x = 600 gives panel x = -600 and clip x = 600, which puts the slot
            // in view; Recenter then snaps to the nearest child.
            panel.transform.localPosition = new Vector3(-1f * center.transform.localPosition.x, panel.transform.localPosition.y, panel.transform.localPosition.z);
            panel.clipOffset = new Vector2(center.transform.localPosition.x, panel.clipOffset.y);
            grid.GetComponent<UICenterOnChild>().Recenter();
        }
    }

    private void onGridCentringFinished() {
        GameObject centeredObj = grid.GetComponent<UICenterOnChild>().centeredObject;
        LevelSlot slot = centeredObj.GetComponent<LevelSlot>();
        // Boosters show only when both the centred level and the boost feature are unlocked.
        if (_dataBank.isLevelUnlocked(slot.getLevelName()) && _dataBank.userModel.isBoostFncUnlocked) {
            boostersContainer.SetActive(true);
        } else {
            boostersContainer.SetActive(false);
        }

    }

    private void onBoostMenuButtonClickedHandler(GameObject button) {
        // Recentres first so that centeredObject matches the slot in view; a tap on a locked level
        // does nothing.
        grid.GetComponent<UICenterOnChild>().Recenter();
        GameObject centeredObj = grid.GetComponent<UICenterOnChild>().centeredObject;
        LevelSlot slot = centeredObj.GetComponent<LevelSlot>();
        if (_dataBank.isLevelUnlocked(slot.getLevelName())) {
            _soundManager.playSfx(SoundNameConst.LEVEL_SELECT_BOOST_BTN);
            gameObject.SetActive(false);
            boostManager.showBoostArea(slot.getLevelName());
        }
    }

	private void onHomeButtonClickedHandler(GameObject button) {
        _soundManager.playSfx(SoundNameConst.LEVEL_SELECT_HOME_BTN);
        _soundManager.stopMusic();
        _soundManager.playMusic(SoundNameConst.HOME_MUSIC);
        gameObject.SetActive(false);
        homeScreen.SetActive(true);
	}

    private void OnDestroy() {
        // Unsubscribes, so the grid's centring no longer calls into this destroyed component.
        grid.GetComponent<UICenterOnChild>().onFinished -= onGridCentringFinished;
    }

}

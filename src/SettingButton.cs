/*
 * Opens the pause popup: the popup is hidden at Start, and a tap stops all effects, plays the
 * pause sound, sets GameConst.GAME_PAUSE and sets timeScale to 0, which stops scaled time.
 */
using UnityEngine;

public class SettingButton : MonoBehaviour {

    public GameObject SettingPopup;


	// Use this for initialization
	void Start () 
    {
        SettingPopup.SetActive(false);
        UIEventListener.Get(gameObject).onClick += onButtonTouchHandler;
	}
	
	void onButtonTouchHandler(GameObject button) 
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().stopAllSfxSounds();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSfx(SoundNameConst.PAUSE);
        GameConst.GAME_PAUSE = true;
        Time.timeScale = 0f;
        SettingPopup.SetActive(true);
	}
}

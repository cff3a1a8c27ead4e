/*
 * A home-screen button that, when tapped, plays a sound and opens the how-to-play popup, but only
 * while the popup is not already active.
 */
using UnityEngine;

public class HelpButton : MonoBehaviour {

    public HowToPlayHomePopup helpPopup;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(gameObject).onClick += onButtonTouchHandler;
    }

    private void onButtonTouchHandler(GameObject button)
    {
        if (!helpPopup.gameObject.activeInHierarchy)
        {
                    GameObject.Find("SoundManager").GetComponent<SoundManager>().playSfx(SoundNameConst.HOME_HOW_TO_NAVIGATE);
            helpPopup.ShowPopup(null);
        }
    }

}

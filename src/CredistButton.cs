/*
 * A home-screen button that, when tapped, plays a sound and opens the credits popup, but only
 * while the popup is not already active.
 */
using UnityEngine;

public class CredistButton : MonoBehaviour
{

    public CredistPopup credistPopup;
    
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(gameObject).onClick += onButtonTouchHandler;
    }

    private void onButtonTouchHandler(GameObject button)
    {
        if (!credistPopup.gameObject.activeInHierarchy)
        {
            GameObject.Find("SoundManager").GetComponent<SoundManager>().playSfx(SoundNameConst.HOME_PEOPLE_BEHIND);
            credistPopup.ShowPopup(null);
        }
    }
}

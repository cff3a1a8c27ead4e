/*
 * A home-screen button that, when tapped, plays a sound, loads the story popup prefab from
 * Resources, adds it under popupContainer and shows it.
 */
using UnityEngine;

public class StoryButton : MonoBehaviour
{

    public GameObject popupContainer;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(gameObject).onClick += onButtonTouchHandler;
    }

    private void onButtonTouchHandler(GameObject button)
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSfx(SoundNameConst.HOME_LEVEL_LANGUAGE_SELECTOR);
        // Load the popup
        GameObject popupPrefab = Resources.Load("Popups/StoryPopup") as GameObject;
        // A new popup instance is created on every tap. Unlike the credits and help buttons, there
        // is no check for one already open.
        GameObject story = NGUITools.AddChild(popupContainer, popupPrefab);
        story.GetComponent<StoryPopup>().ShowPopup(null);
    }
}

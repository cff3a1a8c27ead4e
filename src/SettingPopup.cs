/*
 * Shows the tuning values held in GameConst in text inputs, and writes them back when either exit
 * button is pressed, then hides the popup. Each click on the fire-mode toggle copies its value
 * into GameConst.FIRE_ON_TAP. Restart hides the popup and loads the menu scene without saving
 * edited values. Every input's text is read and written through the UILabel on its first child.
 */
using UnityEngine;

public class SettingPopup : MonoBehaviour 
{
	
	public UIButton exitButton;
	public UIButton exitButton2;
	public UIButton restartButton;
	
	public UIInput playerSpeed;
	public UIInput playerMaxSpeed;
	public UIInput backgroundSpeed;
	public UIInput loopTime;
	
	public UIToggle fireMode;
	public GameObject cameraContainer;

	void Start () 
	{
		playerSpeed.transform.GetChild(0).GetComponent<UILabel>().text = GameConst.playerSpeed.ToString();
		backgroundSpeed.transform.GetChild(0).GetComponent<UILabel>().text = GameConst.backgroundSpeed.ToString();	
		// The loopTime input shows and sets GameConst.fogModifier.
		loopTime.transform.GetChild(0).GetComponent<UILabel>().text = GameConst.fogModifier.ToString();
		playerMaxSpeed.transform.GetChild(0).GetComponent<UILabel>().text = GameConst.playerMaxSpeed.ToString();
		
		fireMode.value = GameConst.FIRE_ON_TAP;
		
		UIEventListener.Get(exitButton.gameObject).onClick += OnExitButtonTouch;
		UIEventListener.Get(exitButton2.gameObject).onClick += OnExitButtonTouch;
		UIEventListener.Get(restartButton.gameObject).onClick += OnRestartButtonTouch;
		UIEventListener.Get(fireMode.gameObject).onClick += OnFireModeButtonTouch;
	}

	private void OnFireModeButtonTouch (GameObject button)
	{
		GameConst.FIRE_ON_TAP = fireMode.value;
		Debug.Log(GameConst.FIRE_ON_TAP);
	}

	private void OnExitButtonTouch (GameObject button)
	{
		// float.Parse throws on text that is not a number, so the values after it stay unchanged
		// and the popup stays open.
		GameConst.playerSpeed = float.Parse(playerSpeed.transform.GetChild(0).GetComponent<UILabel>().text);	
		GameConst.backgroundSpeed = float.Parse(backgroundSpeed.transform.GetChild(0).GetComponent<UILabel>().text);
		GameConst.fogModifier = float.Parse(loopTime.transform.GetChild(0).GetComponent<UILabel>().text);
		GameConst.playerMaxSpeed = float.Parse(playerMaxSpeed.transform.GetChild(0).GetComponent<UILabel>().text);
		
		gameObject.SetActive(false);		
	}
	
	private void OnRestartButtonTouch (GameObject button)
	{
		gameObject.SetActive(false);
		Application.LoadLevel(GameConst.SCENE_MENU);
	}

}

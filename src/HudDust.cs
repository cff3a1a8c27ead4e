/*
 * Shows a dust counter on the HUD and animates it when a dust event arrives. Start caches the
 * label and sprite colours, then subscribes dustUpdate to the game controller's EventManager, and
 * OnDestroy unsubscribes it. Each event replaces the shown total, flashes or darkens the colours,
 * pulses the label's scale, plays an explosion and passes the total to the camera controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HudDust : MonoBehaviour {

	public GameObject mainGraph;
	public UILabel label;
	public int currentScore;
	public ParticleSystem explosion;
	public CameraController _cameraManagement;

	private Color startTextColor;
	private Color startSpriteColor;
	public Color darkColor;

	private EventManager _eventManager;
	private SoundManager _soundManager;

	// Use this for initialization
	void Start () {
		// The colours are cached before subscribing, so every later restore has a value to return
		// to.
		startTextColor = label.color;
		UISprite sprite = mainGraph.GetComponent<UISprite> ();
		startSpriteColor = sprite.color;
		label.text = currentScore.ToString ();
		_soundManager = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
		_eventManager = GameObject.Find ("-GameController").GetComponent<EventManager> ();
		_eventManager.AddHandler(GameConst.DUST_EVENT, dustUpdate);
	}

	protected virtual void dustUpdate(IEvent evt){
		// The event's value replaces the total rather than being added to it, and a null event
		// counts as 0. For example, with a total of 5, an event of 3 takes the drop branch and the
		// label ends up showing 3.
		int dustToUpdate = evt != null ? (evt as DustEvent).dustToAdd : 0;


		if (dustToUpdate < currentScore) {
			DarkCounter ();
		} else {

			// The colours are restored only for a non-zero total, because a zero total keeps the
			// dark look set below.
			if(dustToUpdate != 0 && label.color != startTextColor){
				label.color = startTextColor;
				UISprite mainSprite = mainGraph.GetComponent<UISprite> ();
				mainSprite.color = startSpriteColor;
			}
			_soundManager.playSfx (GameConst.SOUND_COUNTER_COUNTING_UP);
		}
		
		currentScore = dustToUpdate;

		if (currentScore == 0) {
			label.color = darkColor;
			UISprite mainSprite = mainGraph.GetComponent<UISprite> ();
			mainSprite.color = darkColor;
		}

		currentScore = Mathf.Max (0, currentScore);
		// The label shrinks to 0.8 over 0.1s, and BackToNormalSize then grows it to 2 after the
		// same delay.
		TweenScale.Begin(label.gameObject, 0.1f, new Vector3(0.8f,0.8f,0.8f));
		StartCoroutine(BackToNormalSize());

		explosion.Play ();
		
		label.text = currentScore.ToString ();
		_cameraManagement.calculateDarkCameraViewPort (currentScore);

	}

	private void DarkCounter(){
		label.color = darkColor;
		StartCoroutine( NormalCounter(0.2f));
	}

	private IEnumerator NormalCounter(float waitTime){

		yield return new WaitForSeconds (waitTime);
		label.color = startTextColor;
		UISprite mainSprite = mainGraph.GetComponent<UISprite> ();
		mainSprite.color = startSpriteColor;
	}
	
	private IEnumerator BackToNormalSize(){
	
		yield return new WaitForSeconds (0.1f);
		TweenScale.Begin(label.gameObject, 0.1f, new Vector3(2f,2f,2f));
	}

	void OnDestroy(){
		if (_eventManager) {
			_eventManager.RemoveHandler(GameConst.DUST_EVENT, dustUpdate);
			_eventManager = null;
		}
	}
}

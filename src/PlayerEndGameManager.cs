/*
 * Plays the end-of-level sequence once END_GAME_EVENT arrives. The player moves through the points
 * in tweenVector, then its bones are tweened into a landing pose, the wings are reparented and the
 * landing animation starts. After a delay, progress is saved and an end popup is shown.
 * startEndAnimation drives the point-to-point movement, while _startEndAnimation keeps
 * PlayerController's bounds updated until that movement ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerEndGameManager : MonoBehaviour {

	public List<Vector3> tweenVector;
	public float tweenSpeed;
	private GoSpline path;
	private GoTween tween;

	private bool _startEndAnimation;

	public GameObject firstWings;
	public GameObject secondWings;
	public GameObject newWingsParent;

	public GameObject heartAnimation;

	private PlayerController _playerController;
	
	private EventManager _eventManager;

	private Animator _animator; 
	private SoundManager _soundManager;

	private bool startEndAnimation;
	private int currentEndPointIndex;

	public LevelEndAvatarPopup levelEndAvatarPopup;
	public LevelEndPopup levelEndLevelJPopup;
	public GameObject popupContainer;

	private int extraEndAnimation = Animator.StringToHash ("extraLandAnim");

	// Use this for initialization
	void Start () {
		_playerController = gameObject.GetComponent<PlayerController> ();

		_soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();

		_animator = transform.parent.GetComponent<Animator> ();

		_eventManager = GameObject.Find ("-GameController").GetComponent<EventManager> ();
		// Registered in Start and removed in OnDestroy, so the EventManager stops calling into
		// this component once it is destroyed.
		_eventManager.AddHandler (GameConst.END_GAME_EVENT, endGameHandler);
	}

	protected void endGameHandler (IEvent evt) {
		_startEndAnimation = true;
		initialize ();

		Dictionary<string, string> paramsMap = new Dictionary<string, string>();
		paramsMap.Add("levelName", GameConst.levelName);
		GameObject.Find ("-GameController").GetComponent<DataBank> ().tracker.TrackerLogEvent (AnalyticsTracker.END_LEVEL_EVENT, paramsMap, false);

		if (GameConst.levelName == "levelJ") {
			// On levelJ, a run still flagged as a first start logs the one-play completion event,
			// then clears the flag so the event is not logged again.
			if(GameObject.Find ("-GameController").GetComponent<DataBank> ().userModel.firstStartGame) {
				GameObject.Find ("-GameController").GetComponent<DataBank> ().userModel.firstStartGame = false;
				GameObject.Find ("-GameController").GetComponent<DataBank> ().tracker.TrackerLogEvent (AnalyticsTracker.GAME_COMPLETE_IN_ONE_PLAY, false);
			}
		}
	}

	public void initialize() {

		_soundManager.fadeOutMusic ();
		_soundManager.playSfx (SoundNameConst.TOUCH_DOWN_SCENE);

		// The first two points are overwritten with the current position, so the path starts where
		// the player stands; tweenVector needs at least two entries.
		tweenVector[0] = transform.position;
		tweenVector[1] = transform.position;

		currentEndPointIndex = 0;
		startEndAnimation = true;

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GameConst.GAME_PAUSE)
			return;

		if (startEndAnimation) {
			// Points are compared by x truncated to int, so a point counts as reached within the
			// same whole unit: x 12.7 and 12.2 both give 12. Movement runs at 7 units per second
			// toward the point.
			int playerX = (int)transform.position.x;
			int pointX = (int)tweenVector[currentEndPointIndex].x;

			if (playerX != pointX) {
				transform.position = Vector3.MoveTowards (transform.position, tweenVector [currentEndPointIndex], 7f * Time.smoothDeltaTime);
				// Rotation is built from the direction away from the target, and only its z angle
				// is kept.
				transform.rotation = Quaternion.LookRotation (transform.position - tweenVector[currentEndPointIndex], Vector3.forward);
				transform.eulerAngles = new Vector3 (0, 0, transform.eulerAngles.z);
			} else {
				currentEndPointIndex ++;

				if (currentEndPointIndex == tweenVector.Count) {
					// Both flags are cleared before PlayerController is destroyed, so later frames
					// no longer call UpdateBounds on it.
					startEndAnimation = false;
					_startEndAnimation = false;
					Destroy (gameObject.GetComponent<PlayerController> ());
				
					prepareObjetToLand ();
				}
			}
		}

		if(_startEndAnimation) {
			_playerController.UpdateBounds ();
		}
	}

	private void prepareObjetToLand ()
	{
		Debug.Log ("end animation");

		heartAnimation.SetActive (false);

		float moveTime = 0.3f;
		float diff = 1.0f;

		// All three bone tweens last 0.3 s, and only the first carries onComplete with the landing
		// steps. Each later bone's target y is read from the bone before it at call time, 0.3 and
		// 0.9 lower.
		Go.to(_playerController.bonesList[1].transform, moveTime, 
		      new GoTweenConfig()
		      .setUpdateType(GoUpdateType.Update)
		      .localRotation( Quaternion.identity, false )
		      .position(new Vector3(_playerController.bonesList[1].transform.position.x+diff, 
		                            _playerController.bonesList[1].transform.position.y, 
		                            _playerController.bonesList[1].transform.position.z), false)
		      .onComplete( rotTween => {
			_soundManager.stopSfx(GameConst.SOUND_WINGS);

			firstWings.transform.parent = newWingsParent.transform;
			secondWings.transform.parent = newWingsParent.transform;

			_animator.SetBool("land", true);

			// The popup delay is 4 s, or 5 s on levelJ and krolewna. Those two levels also fire
			// the extra landing trigger and play the trumptus sound after 1 s. That sound is
			// started through Invoke by method name, so renaming playTrumptusSound would stop the
			// call.
			int time = 4;
			if(GameConst.levelName == "levelJ" || GameConst.levelName == "krolewna") {
				time = 5;
				Invoke("playTrumptusSound", 1f);

				_animator.SetTrigger(extraEndAnimation);

			}
			_eventManager.DispatchEvent(new SpecialCharacterEndAnimationEvent());

			// unload unused assets
			Resources.UnloadUnusedAssets();
			
			System.GC.Collect();
			
			StartCoroutine(showGameEndPopup (time));
		} ) 
		);

		Go.to(_playerController.bonesList[2].transform, moveTime, 
		      new GoTweenConfig()
		      .setUpdateType(GoUpdateType.Update)
		      .localRotation( Quaternion.identity, false )
		      .position(new Vector3(_playerController.bonesList[2].transform.position.x+diff, _playerController.bonesList[1].transform.position.y-0.3f, _playerController.bonesList[2].transform.position.z), false)
		      );

		Go.to(_playerController.bonesList[3].transform, moveTime, 
		      new GoTweenConfig()
		      .setUpdateType(GoUpdateType.Update)
		      .localRotation( Quaternion.identity, false )
		      .position(new Vector3(_playerController.bonesList[3].transform.position.x+diff, _playerController.bonesList[2].transform.position.y-0.9f, _playerController.bonesList[3].transform.position.z), false)
		      );

	}

	public void playTrumptusSound() {
		_soundManager.playSfx (SoundNameConst.SHOOT_TRUMPTUS);
	}

	public void endSimulation() {
		if(tween!=null) {
			tween.complete();
			tween.destroy();
		}
	}

	private IEnumerator showGameEndPopup(float waitTime) {

		yield return new WaitForSeconds (waitTime);

		GameObject popup;
		GameObject popupInstance;

		// Saved before either popup: LevelEndPopup reads getLastDustNumber, which only the save sets.
		GameObject.Find("-Managers").GetComponent<SaveGameManager>().saveGameProgress();

		// levelJ loads a prefab with a LevelEndPopup and calls showPopup; every other level adds
		// the avatar popup and just activates it.
		if (GameConst.levelName == "levelJ") {
			popup = Resources.Load ("Popups/LevelEndLevelJPopup") as GameObject;
			popupInstance = NGUITools.AddChild(popupContainer, popup);		
			popupInstance.GetComponent<LevelEndPopup> ().showPopup ();		
		} else {
			popup = Resources.Load ("Popups/LevelEndAvatarPopup") as GameObject;
			popupInstance = NGUITools.AddChild(popupContainer, popup);		
			popupInstance.SetActive(true);
		}
	}

	private void OnDestroy() {
		if(_eventManager) {
			_eventManager.RemoveHandler(GameConst.END_GAME_EVENT, endGameHandler);
			_eventManager = null;
		}

	}

}

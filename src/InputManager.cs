/*
 * Turns the primary mouse button or touch into player actions each frame. A release over an enemy
 * not yet hit starts a shot, holding flies up, letting go lets the player sink, and quick taps or
 * double presses trigger extra actions. Timestamps kept in fields across frames time these
 * gestures.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {

	public PlayerController playerController;
	
	private float doubleClickStart;
	private float _registerTime = 0;

	private bool hitObstacle;
	private float _flyDownTime = 0;
	// Use this for initialization
	void Start () 
	{
	}

	private void registerTime() {
		_registerTime = Time.time;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GameConst.GAME_PAUSE || playerController.EndGame() || playerController.gameOver)
			return;

		hitObstacle = false;
		
		if (Input.GetMouseButtonUp (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit) && hit.collider != null) {
				if (hit.collider.gameObject.tag == "Enemy") {
					// The hit flag lives on the collider's parent. An enemy already hit is ignored
					// and input falls through to flying. A parent with MunculusController gets the
					// water shot; any other enemy gets the trumptus shot.
					if (!hit.collider.gameObject.transform.parent.gameObject.GetComponent<MoveObstacleController>().isHit) {
						
						GameConst.currentOpponent = hit.collider.gameObject;

						if(hit.collider.gameObject.transform.parent.gameObject.GetComponent<MunculusController>()!=null) {
							playerController.waterShootStart();
						} else {
							playerController.shootTrumprusStart();
						}
						
						hitObstacle = true;
					} else {
						hitObstacle = false;
					}
				}
			}
		}


		if (!hitObstacle){
			if(playerController.hurricaneMode) {
				return;
			}

			if (Input.GetMouseButton(0) && !playerController.playerIsCaught) {
				
				if (!playerController.movingUpward)
					registerTime();
				
				_flyDownTime = 0;
				
				if(!playerController.playerIsCaught) {
					playerController.wingsController.FlyingUp();
				}

				// _registerTime marks the start of the press, so the up sound plays only after the
				// button is held longer than 0.13 s.
				if(Time.time - _registerTime > 0.13f) {
					playerController.miaUpSound();
				}
				playerController.movingUpward = true;
				
			} else {
				// A release within 0.2 s of the press counts as a tap and fires when FIRE_ON_TAP
				// is set.
				if( _registerTime>0 && Time.time-_registerTime < 0.2 && GameConst.FIRE_ON_TAP ) {
					playerController.waterShootStart();
				}
				_registerTime = 0;
				
				if(playerController.movingUpward) {
					_flyDownTime = Time.time;
				}
				if(playerController.distanceToMax<playerController.depthEdge && !playerController.playerIsCaught) {
					playerController.wingsController.IdleState();	
				} else {
					
					if(!playerController.playerIsCaught) {
						playerController.wingsController.DownState();
					}
					
					if(_flyDownTime != 0 && Time.time - _flyDownTime > 0.25f) {
						playerController.miaDownSound();
					}
				}
				
				playerController.movingUpward = false;	     
			}
			
			if (Input.GetMouseButtonDown (0)) {
				// Two presses less than 0.3 s apart count as a double click. Resetting the time to
				// -1 keeps a third press from pairing with the second.
				if (Time.time - doubleClickStart < 0.3f) { 
					playerController.doubleClickDetection ();
					doubleClickStart = -1;
				} else {
					doubleClickStart = Time.time;
				}
			}
		}
	}	
}

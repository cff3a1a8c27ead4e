/*
 * Relays callbacks to PlayerController and PlayerManager, emits one particle from each hit-ground
 * emitter per call, and on Start decides whether the trumptus object is shown.
 */
using UnityEngine;

public class PlayerAnimatorController : MonoBehaviour {

	public PlayerController playerController;
	public PlayerManager playerManager;

	public GameObject hitGroundParticle;
	private ParticleEmitter[] _hitGroundEmiters;

	public GameObject trumptus;
	
	private float currentRatio;
	private float baseRatio = 1.33f;

	// Use this for initialization
	void Start () {

		_hitGroundEmiters = hitGroundParticle.GetComponentsInChildren<ParticleEmitter> ();
		foreach (ParticleEmitter particleEmiter in _hitGroundEmiters) {

			// Each emitter is placed on the "Player" sorting layer.
			particleEmiter.renderer.sortingLayerName = "Player";
		}

		DataBank dataBank = GameObject.Find ("-GameController").GetComponent<DataBank> ();
		// The trumptus object is shown only on the "krolewna" and "levelJ" levels, and there only
		// once every trumpet part is collected; otherwise it is hidden.
		if ((GameConst.levelName == "krolewna" || GameConst.levelName == "levelJ") 
		    && dataBank.trumpetPartsManager.areAllTrumpetsCollected()) {
			trumptus.SetActive(true);
		} else {
			trumptus.SetActive(false);
		}
	}

	public void endSnakeOffAnimation() {
		playerController.resetSnakeHitProperties ();
		playerManager.isGodModeOn = false;
	}

	public void hitGroundParticleEmit() {
		foreach (ParticleEmitter particleEmiter in _hitGroundEmiters) {
			particleEmiter.Emit(1);
		}
	}

	public void endWaterShoot() {
		playerController.endWaterShoot = true;
	}

	public void endTrumptusShoot() {
		playerController.endTrumptusShoot = true;
	}

	public void snakeIdleStart() {
		playerController.playerIsCaughtFinish ();
	}
	public void showGameOverPopup(){
		playerController.showGameOverPopupWithDelay (1f);
	}

}

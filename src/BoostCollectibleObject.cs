/*
 * Makes a pickup vanish on collection. The collider and sprite are switched off and each particle
 * system emits one particle. Only the collider comes back, after 2.5 seconds.
 */
using UnityEngine;

public class BoostCollectibleObject : MonoBehaviour {

	public SpriteRenderer sprite;
	public ParticleSystem[] explosionParticles;

	void Start () {}

	public void collect(){
		collider2D.enabled = false;
		sprite.renderer.enabled = false;
		foreach(ParticleSystem particle in explosionParticles){
			particle.Emit(1);
		}
		Invoke("enableCollidersAgain", 2.5f);
	}

	private void enableCollidersAgain(){
		collider2D.enabled = true;
	}

	void OnDestroy () {
		CancelInvoke("enableCollidersAgain");
	}

}

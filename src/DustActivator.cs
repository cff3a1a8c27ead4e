/*
 * When a collider tagged as dust enters this trigger, activates the DustParticleController on that
 * object's first child.
 */
using UnityEngine;

public class DustActivator : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.tag.Equals (GameConst.DUST_TAG)) {
			collider.gameObject.transform.GetChild (0).GetComponent<DustParticleController> ().ActivateDust ();
		}
	}
}

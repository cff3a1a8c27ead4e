/*
 * When the boost is available, turns every hurricane-tagged object that exists after init into a
 * plain solid obstacle.
 */
using UnityEngine;

public class HurricaneBoost : Boost {
	public HurricaneBoost(BoostModel model, bool isAvailable) : base(model, isAvailable) {
	}

	public override void afterInit () {
		if (_isAvailable) {
			GameObject[] hurricanes = GameObject.FindGameObjectsWithTag(GameConst.HURRICANE_TAG);
			foreach (GameObject hurricane in hurricanes) {
				BoxCollider2D[] boxes = hurricane.GetComponentsInChildren<BoxCollider2D>();
				foreach (BoxCollider2D box in boxes) {
					box.enabled = false;
				}
				// The children lookup also returns the root collider, so all colliders are
				// switched off first and only the root is re-enabled, as a solid collider rather
				// than a trigger.
				hurricane.GetComponent<BoxCollider2D>().enabled = true;
				hurricane.GetComponent<BoxCollider2D>().isTrigger = false;
				hurricane.tag = GameConst.UNTAGGED_TAG;
				Object.Destroy(hurricane.GetComponent<Animator>());
			}
		}
	}

}

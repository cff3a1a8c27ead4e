using UnityEngine;
using System.Collections;

/// <summary>
/// HUD "x2" badge: animate() pulses it when a dust group is completed or an x2 rainbow is collected.
/// </summary>
public class HudX2 : MonoBehaviour {

	private Vector3 _normalScale;

	void Awake () {
		_normalScale = transform.localScale;
	}

	public void animate() {
		if (!gameObject.activeInHierarchy) {
			return;
		}
		// A new pulse restarts from the resting scale, so quick pulses never grow the badge.
		StopAllCoroutines();
		transform.localScale = _normalScale;
		TweenScale.Begin(gameObject, 0.1f, _normalScale * 1.5f);
		StartCoroutine(BackToNormalSize());
	}

	private IEnumerator BackToNormalSize() {
		yield return new WaitForSeconds(0.1f);
		TweenScale.Begin(gameObject, 0.15f, _normalScale);
	}
}

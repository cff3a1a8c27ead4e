/*
 * When unavailable, removes the star pool entry; otherwise star hits are collected for a fixed
 * bonus.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarBoost : Boost {
	protected const int BONUS_SCORE = 100;

	public StarBoost(BoostModel model, bool isAvailable) : base(model, isAvailable) {
	}

	public override void initGameplay (PoolManager poolManager) {
		if (!_isAvailable) {
			poolManager._poolDictionary.Remove("Star");
		}
	}

	/// <summary>
	/// Returns 100 after collecting a star-tagged object and 0 otherwise.
	/// </summary>
	public override int boostItemHit(GameObject gameObject, int score) {
		if (gameObject.tag == GameConst.STAR_TAG) {
			gameObject.GetComponent<BoostCollectibleObject>().collect();
			return BONUS_SCORE;
		}
		return 0;
	}

}

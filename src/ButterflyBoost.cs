/*
 * When unavailable, removes the three butterfly pool entries; otherwise butterfly hits are
 * collected for a fixed bonus.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButterflyBoost : Boost {
	protected const int BONUS_SCORE = 20;

	public ButterflyBoost(BoostModel model, bool isAvailable) : base(model, isAvailable) {
	}

	public override void initGameplay (PoolManager poolManager) {
		if (!_isAvailable) {
			poolManager._poolDictionary.Remove("Butterfly1");
			poolManager._poolDictionary.Remove("Butterfly2");
			poolManager._poolDictionary.Remove("Butterfly3");
		}
	}

	/// <summary>
	/// Returns 20 after collecting a butterfly-tagged object and 0 for any other object; the score
	/// argument is not read.
	/// </summary>
	public override int boostItemHit(GameObject gameObject, int score) {
		if (gameObject.tag == GameConst.BUTTERFLY_TAG) {
			gameObject.GetComponent<BoostCollectibleObject>().collect();
			return BONUS_SCORE;
		}
		return 0;
	}

}

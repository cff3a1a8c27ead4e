/*
 * Behaves like AppleBoost but grants 15 dust credits per apple instead of 10.
 */
using UnityEngine;

public class ApplePlusBoost : AppleBoost {

	public ApplePlusBoost(BoostModel model, bool isAvailable, HudApple appleHud) : base(model, isAvailable, appleHud){
		NO_OF_BONUS_DUSTS = 15;
	}
}

/*
 * Resets the static MunculusController.SLOWER_MUNCULUS_SHOOTS count to zero each game and, when
 * available, sets it to 5 after init; PlayerManager ignores Munculus contact while it is positive.
 */
using UnityEngine;

public class SnakeBoost : Boost {

	protected int NO_OF_SLOW_SHOOTS = 5;

	public SnakeBoost(BoostModel model, bool isAvailable) : base(model, isAvailable){ }

	public override void initGameplay(PoolManager poolManager){
		MunculusController.SLOWER_MUNCULUS_SHOOTS = 0;
	}

	public override void afterInit(){
		if(_isAvailable){
			MunculusController.SLOWER_MUNCULUS_SHOOTS = NO_OF_SLOW_SHOOTS;
		}
	}
}

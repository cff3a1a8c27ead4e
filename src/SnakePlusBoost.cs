/*
 * Same as SnakeBoost but sets the count to 10 instead of 5.
 */
using UnityEngine;

public class SnakePlusBoost : SnakeBoost {

	public SnakePlusBoost(BoostModel model, bool isAvailable) : base(model, isAvailable){
		NO_OF_SLOW_SHOOTS = 10;
	}
}

/*
 * Builds the Boost subclass that matches a model's id string. Each one is handed the scene
 * references assigned to this component in the inspector, such as the apple HUD, the player
 * controller and the shield and arrow objects. Matching is exact and case-sensitive, so an unknown
 * id leaves the result null. The apple and snake pairs share a base class and differ only in their
 * bonus counts. The two shields differ in which player flag they set.
 */
using UnityEngine;

public class BoostFactory : MonoBehaviour {

	public HudApple appleHud;
	public PlayerController playerController;

	public GameObject trumptusArrow1;
	public GameObject trumptusArrow2;

	public GameObject shield1;
	public GameObject shield2;

	public TrumptusCounter trumptusCounter;

	public GameObject x2Go;

	public Boost createBoost(BoostModel model, bool isAvailable){
		Boost result = null;

		switch(model.id){
		case "apple":
			result = new AppleBoost(model, isAvailable, appleHud);
			break;
		case "appleplus":
			result = new ApplePlusBoost(model, isAvailable, appleHud);
			break;
		case "butterfly":
			result = new ButterflyBoost(model, isAvailable);
			break;
		case "swirl":
			result = new HurricaneBoost(model, isAvailable);
			break;
		case "snake1":
			result = new SnakeBoost(model, isAvailable);
			break;
		case "snake2":
			result = new SnakePlusBoost(model, isAvailable);
			break;
		case "trumpet":
			result = new TrumptusBoost(model, isAvailable, playerController, trumptusArrow1, trumptusArrow2);
			break;
		case "trumpets":
			result = new TrumptetsBoost(model, isAvailable, trumptusCounter);
			break;
		case "shield1":
			result = new ShieldBoost(model, isAvailable, playerController, shield1);
			break;
		case "shield2":
			result = new ShieldPlusBoost(model, isAvailable, playerController, shield2);
			break;
		case "star":
			result = new StarBoost(model, isAvailable);
			break;
		case "x2":
			result = new X2Boost(model, isAvailable, playerController, x2Go);
			break;
		}
		return result;
	}
}

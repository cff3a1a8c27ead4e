/*
 * Shows the icons of up to three activated boosts, choosing the layout whose slot count matches
 * the list length and hiding the other two.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelStartBoostsActivated : MonoBehaviour {
	
	public GameObject boost1;
	public GameObject boost2;
	public GameObject boost3;

	public UISprite boost1_1;

	public UISprite boost2_1;
	public UISprite boost2_2;

	public UISprite boost3_1;
	public UISprite boost3_2;
	public UISprite boost3_3;

	public void showBoosts(List<BoostModel> boostList) {
		boost1.SetActive(false);
		boost2.SetActive(false);
		boost3.SetActive(false);
	
		// Sprite names are built as "15_" + id + "_1", e.g. id 4 gives 15_4_1. A list of more than
		// three leaves every layout hidden while the root still turns on.
		switch (boostList.Count) {
			case 1:
				boost1_1.spriteName = "15_"+boostList[0].id+"_1";
				boost1.SetActive(true);
				break;
			case 2:
				boost2_1.spriteName = "15_"+boostList[0].id+"_1";
				boost2_2.spriteName = "15_"+boostList[1].id+"_1";
				boost2.SetActive(true);
				break;
			case 3:
				boost3_1.spriteName = "15_"+boostList[0].id+"_1";
                boost3_2.spriteName = "15_"+boostList[1].id+"_1";
                boost3_3.spriteName = "15_"+boostList[2].id+"_1";
				boost3.SetActive(true);
				break;
		}
	
		if (boostList.Count > 0)
			gameObject.SetActive(true);
		else
			gameObject.SetActive(false);
	}

}

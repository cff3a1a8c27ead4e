using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// In-game notice that the level's four tear colours are in, naming the boosts the level unlocks.
/// It hides itself after showTime seconds; the game keeps running under it.
/// </summary>
public class BoostUnlockedPopup : MonoBehaviour {
	public UILabel boostNamesLabel;
	public float showTime = 3f;

	public void showPopup () {
		DataBank dataBank = GameObject.Find ("-GameController").GetComponent<DataBank> ();
		// A level that unlocks no boost has nothing to announce.
		if (!dataBank.levelConfigDict.ContainsKey (GameConst.levelName) || dataBank.levelConfigDict[GameConst.levelName].boostsAvailable.Length == 0) {
			return;
		}

		List<string> names = new List<string> ();
		foreach (string boostId in dataBank.levelConfigDict[GameConst.levelName].boostsAvailable) {
			if (dataBank.boostDict.Contains (boostId)) {
				names.Add (Localization.Get (((BoostModel)dataBank.boostDict[boostId]).nameId));
			}
		}
		boostNamesLabel.text = string.Join (", ", names.ToArray ());

		gameObject.SetActive (true);
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSfx (SoundNameConst.SHOW_BOOST_UNLOCKED_POPUP);
		// Shown again while still up, it stays for a full showTime from now.
		StopAllCoroutines ();
		StartCoroutine (hideAfterDelay ());
	}

	IEnumerator hideAfterDelay () {
		yield return new WaitForSeconds (showTime);
		gameObject.SetActive (false);
	}
}

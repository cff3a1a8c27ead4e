/*
 * Drives the HUD row of trumptus-part checkmarks. Start decides whether the row is shown for
 * GameConst.levelName, then paints the checkmarks in passes: reset to STANDARD, NOT_COLLECTED for
 * missed parts of passed levels, ACTUAL for the current level's parts, then COLLECTED for saved
 * parts. Each later pass overwrites the earlier ones. collectedCount is compared with
 * counterslist.Count to light the icon, both after Start and after each pickup.
 * fillAllTrumptusCheckmarks animates a full set one checkmark at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrumptusCounter : MonoBehaviour {
	public PlayerController playerController;
	public GameObject normalIcon;
	public GameObject yellowIcon;
	public List<TrumptusCounterCheckmark> counterslist;
	private DataBank _dataBank;
	private SoundManager _soundManager;
	/// <summary>
	/// Holds the names picked up during this play of the level only, and is returned by
	/// getCollectedTrumptusParsOnLevel.
	/// </summary>
	private List<string> trumptusPartsCollected;
	/// <summary>
	/// Counts saved parts across all levels plus those picked up now. When it equals
	/// counterslist.Count, the set is complete.
	/// </summary>
	private int collectedCount;
	/// <summary>
	/// Set by fillAllTrumptusCheckmarks. If that runs before Start, Start returns early and leaves
	/// the animated checkmarks alone.
	/// </summary>
	private bool allFilledByBoost = false;
	
	// Use this for initialization
	void Start () {
		trumptusPartsCollected = new List<string>();

		_dataBank = GameObject.Find("-GameController").GetComponent<DataBank>();
		_soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		if(allFilledByBoost) {
			return;
		}
		bool isLittleHelp = false;
		if(_dataBank.levelConfigDict.ContainsKey(GameConst.levelName)) {
			if(_dataBank.levelConfigDict[GameConst.levelName].trumpet_parts_available.Length > 0) {
				isLittleHelp = true;
			}
			else {
				isLittleHelp = false;
			}
		}
		else {
			isLittleHelp = false;
		}
		// On levels with no parts the row is hidden, unless the level is levelJ. Deactivating here
		// also leaves collectedCount at zero.
		if(!isLittleHelp && GameConst.levelName != "levelJ") {
			gameObject.SetActive(false);
			return;
		}
		//reset all checkmarks to standard
		for(int i = 0; i < counterslist.Count; i++) {
			counterslist[i].statusValue = TrumptusCounterCheckmark.STATUS.STANDARD;
		}
		
		// Walks levels in order up to, but not including, the last unlocked level, so only levels
		// already passed show missed parts.
		foreach(string levelName in _dataBank.levelOrder) {
			if(levelName.Equals(_dataBank.userModel.lastUnlockedLevel)) {
				break;
			}
			TrumptusCounterCheckmark checkmark;
			foreach(string trumptusName in _dataBank.levelConfigDict[levelName].trumpet_parts_available) {
				if(!_dataBank.levelModelDict[levelName].collectedTrumpetParts.Contains(trumptusName)) {
					checkmark = getCheckMark(trumptusName);
					checkmark.statusValue = TrumptusCounterCheckmark.STATUS.NOT_COLLECTED;
				}
			}
		}
		TrumptusCounterCheckmark actualIcon;
		foreach(string trumptusName in _dataBank.levelConfigDict[GameConst.levelName].trumpet_parts_available) {
			actualIcon = getCheckMark(trumptusName);
			actualIcon.statusValue = TrumptusCounterCheckmark.STATUS.ACTUAL;
		}

		//fill all checkmarks that are already collected
		TrumptusCounterCheckmark collectedIcon;
		foreach(string levelName in _dataBank.levelOrder) {
			foreach(string collectedTrumptusName in _dataBank.levelModelDict[levelName].collectedTrumpetParts) {
				collectedIcon = getCheckMark(collectedTrumptusName);
				collectedIcon.statusValue = TrumptusCounterCheckmark.STATUS.COLLECTED;
				collectedCount++;
			}
		}
		checkIfAllCollected();
	}
	
	public void fillAllTrumptusCheckmarks() {
		allFilledByBoost = true;
		// Setting the count to full first makes areAllCollected true at once, before the animation
		// ends.
		collectedCount = counterslist.Count;
		//first remove all checkmarks
		removeAllCheckmarks();
		
		// Starts eleven coroutines at 0.4 s steps. Indices 0 to 9 fill trumptus1 to trumptus10
		// (index 0 at 0.4 s, index 9 at 4.0 s), and index 10 lights the icon at 4.4 s.
		for(int i = 0; i <= 10; i++) {
			StartCoroutine(wait((i+1)*0.4f, i));
		}
	}
	
	private IEnumerator wait(float waitTime, int index) {
		yield return new WaitForSeconds(waitTime);
		// The unlock sound plays once, together with the first checkmark.
		if(index == 0) {
			_soundManager.playSfx(GameConst.SOUND_UNLOCK_ALL_PIECES_OF_TRUMPTUS);
		}
		if(index < 10) {
			setCheckmark(index);
		}
		else {
			lightUpIcon();
		}
	}
	
	public void removeAllCheckmarks() {
		for(int i = 0; i < counterslist.Count; i++) {
			counterslist[i].statusValue = TrumptusCounterCheckmark.STATUS.STANDARD;
		}
		normalIcon.SetActive(true);
		yellowIcon.SetActive(false);
	}
	
	public void setCheckmark(int index) {
		// Checkmark names are 1-based while index is 0-based, so index 0 maps to trumptus1.
		TrumptusCounterCheckmark checkmark = getCheckMark("trumptus"+(index+1));
		checkmark.statusValue = TrumptusCounterCheckmark.STATUS.COLLECTED;
	}
	
	public void lightUpIcon() {
		normalIcon.SetActive(false);
		yellowIcon.SetActive(true);
		_soundManager.playSfx(SoundNameConst.COLLECTING_ALL_TRUMPTUS_PART);
		
		// Only on levelJ does lighting the icon also enable the trumptus on the player.
		if(GameConst.levelName == "levelJ" && playerController != null) {
			playerController.setTrumptusAvailable();
		}
	}
	
	private void checkIfAllCollected() {
		if(counterslist.Count == collectedCount) {
			lightUpIcon();
		}
	}

	public bool areAllCollected() {
		return (counterslist.Count == collectedCount);
	}

	/// <summary>
	/// Linear search by GameObject name that returns null when nothing matches. Callers set
	/// statusValue on the result directly, so every part name needs a checkmark.
	/// </summary>
	private TrumptusCounterCheckmark getCheckMark(string name) {
		for(int i = 0; i < counterslist.Count; i++) {
			if(counterslist[i].name.Equals(name)) {
				return counterslist[i];
			}
		}
		Debug.Log("Trumptus HUD: trumptus slot not found");
		return null;
	}

	public List<string> getCollectedTrumptusParsOnLevel() {
		return trumptusPartsCollected;
	}

	public void trumptusCollected(GameObject trumptus) {
		// On levelJ a part may belong to any level. The matching level's saved list is updated,
		// and saveGame runs after the scan even when nothing matched.
		if(GameConst.levelName == "levelJ") {
			foreach(string levelName in _dataBank.levelOrder) {
				foreach(string trumptusName in _dataBank.levelConfigDict[levelName].trumpet_parts_available) {
					if(trumptusName == trumptus.name && !_dataBank.levelModelDict[levelName].collectedTrumpetParts.Contains(trumptusName)) {
						trumptusPartsCollected.Add(trumptus.name);
						_dataBank.levelModelDict[levelName].collectedTrumpetParts.Add(trumptus.name);
						getCheckMark(trumptus.name).statusValue = TrumptusCounterCheckmark.STATUS.COLLECTED;
						collectedCount++;
						checkIfAllCollected();
						Destroy(trumptus);
					}
				}
			}
			GameObject.Find("-GameController").GetComponent<ConfigManager>().saveGame(false);
		}
		else if(_dataBank.levelConfigDict.ContainsKey(GameConst.levelName) && System.Array.IndexOf(_dataBank.levelConfigDict[GameConst.levelName].trumpet_parts_available, trumptus.name) >= 0 && !_dataBank.levelModelDict[GameConst.levelName].collectedTrumpetParts.Contains(trumptus.name)) {
			trumptusPartsCollected.Add(trumptus.name);
			getCheckMark(trumptus.name).statusValue = TrumptusCounterCheckmark.STATUS.COLLECTED;
			collectedCount++;
			checkIfAllCollected();
			Destroy(trumptus);
		}
	}
	
	void OnDestroy() {
		// Stops the pending fill-animation coroutines along with the object.
		StopAllCoroutines();
	}
}

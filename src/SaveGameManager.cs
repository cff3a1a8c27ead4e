/*
 * Copies the results at the end of a level from the HUD counters into the DataBank models. It
 * records the best dust score for the level, the running dust total, heart counts, trumpet parts,
 * and the unlocked and last-played levels. The HUD objects are looked up by name on every call,
 * and the hearts and trumpet counters are optional. The updates apply only when levelModelDict
 * holds the current level, while resetBoosts(false) runs in either case.
 */
using UnityEngine;
using System;

public class SaveGameManager : MonoBehaviour {
	
	private DataBank _dataBank;
	private ConfigManager _configManager;
	private HudDust dustCounter;
	private HUDHearts heartsCounter;
	private TrumptusCounter trumptusCounter;
	
	private int _lastDustNumber;
	
	public int getLastDustNumber(){
		return _lastDustNumber;
	}
	
	public void saveGameProgress(){
		_dataBank = GameObject.Find("-GameController").GetComponent<DataBank>();
		_configManager = GameObject.Find("-GameController").GetComponent<ConfigManager>();
		dustCounter = GameObject.Find("HudDust").GetComponent<HudDust>();
		if(GameObject.Find("HUDHearts") != null){
            heartsCounter = GameObject.Find("HUDHearts").GetComponent<HUDHearts>();
		}
		if(GameObject.Find("TrumptusCounterBackground") != null){ 
			trumptusCounter = GameObject.Find("TrumptusCounterBackground").GetComponent<TrumptusCounter>();
		}
		
		// Captured before the addition below, so getLastDustNumber returns the total from before
		// this level.
		_lastDustNumber = _dataBank.userModel.collectedDust;
		
		if(_dataBank.levelModelDict.ContainsKey(GameConst.levelName)){
			// The per-level value keeps the best single run, whereas the user total accumulates
			// every run.
			_dataBank.levelModelDict[GameConst.levelName].collectedDusts = Mathf.Max(_dataBank.levelModelDict[GameConst.levelName].collectedDusts, dustCounter.currentScore);

			_dataBank.userModel.collectedDust += dustCounter.currentScore;
			if(heartsCounter != null){ 
				_dataBank.levelModelDict[GameConst.levelName].collectedHeartsBlack += heartsCounter.blackCounter;
				_dataBank.levelModelDict[GameConst.levelName].collectedHeartsBlue += heartsCounter.blueCounter;
				_dataBank.levelModelDict[GameConst.levelName].collectedHeartsRed += heartsCounter.redCounter;
				_dataBank.levelModelDict[GameConst.levelName].collectedHeartsYellow += heartsCounter.yellowCounter;
			}

			if(GameConst.levelName == "levelJ"){ 
				// On levelJ, each collected part is credited to every level whose config lists it,
				// skipping parts that level already holds.
				foreach(string partCollectedOnLevel in trumptusCounter.getCollectedTrumptusParsOnLevel()){
					foreach(string existingLevel in _dataBank.levelOrder){
						foreach(string trumpetPart in _dataBank.levelConfigDict[existingLevel].trumpet_parts_available){
							if(trumpetPart == partCollectedOnLevel){
								if(!_dataBank.levelModelDict[existingLevel].collectedTrumpetParts.Contains(trumpetPart)){
									_dataBank.levelModelDict[existingLevel].collectedTrumpetParts.Add(partCollectedOnLevel);
								}
							}
						}
					}
				}
			} else if(trumptusCounter != null){
				foreach(string newTrumpetPart in trumptusCounter.getCollectedTrumptusParsOnLevel()){
                    _dataBank.levelModelDict[GameConst.levelName].collectedTrumpetParts.Add(newTrumpetPart);                   
				}
			}
			
			int indexOfCurrentLevel = Array.IndexOf(_dataBank.levelOrder , GameConst.levelName);
			
			// ODBLOKOWANIE KOLEJNEGO LEVELA
			if(indexOfCurrentLevel + 1 > Array.IndexOf(_dataBank.levelOrder , _dataBank.userModel.lastUnlockedLevel) && _dataBank.levelOrder.Length > indexOfCurrentLevel + 1){
			    _dataBank.userModel.lastUnlockedLevel = _dataBank.levelOrder[indexOfCurrentLevel + 1];
			}
		
			_dataBank.userModel.isBoostFncUnlocked = true;
			
			if (GameConst.levelName == "levelJ"){ 
				_dataBank.userModel.allLevelsFinished = true;
			}
            
			// Once this flag becomes true it is not recomputed.
			if(!_dataBank.userModel.allTrumptusPartsCollected) { 			
				_dataBank.userModel.allTrumptusPartsCollected = _dataBank.trumpetPartsManager.areAllTrumpetsCollected();
			}

			int levelIndex = Array.IndexOf(_dataBank.levelOrder , GameConst.levelName);
			// The last played level is set to the one after the current level unless the current
			// level is the last.
			if(_dataBank.levelOrder.Length > levelIndex + 1) {
			    _dataBank.userModel.lastPlayedLevel = _dataBank.levelOrder[levelIndex + 1];
			}
			
		}
		_dataBank.resetBoosts(false);
	}
}

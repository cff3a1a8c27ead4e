/*
 * When available, completes trumpet collection outright. initGameplay removes the pools named
 * trumptus1 through trumptus10, and afterInit fills every checkmark on the counter. playLevel adds
 * each trumpet part configured for each level in levelOrder to that level's collected list,
 * skipping ones already present, then marks all parts collected, saves and calls
 * resetTurmpetsBoost. Unavailable instances do nothing in any hook.
 */
using UnityEngine;

public class TrumptetsBoost : Boost {

	private DataBank _dataBank;
	private ConfigManager _configManager;
	private TrumptusCounter _trumptusCounter;


	public TrumptetsBoost(BoostModel model, bool isAvailable, TrumptusCounter trumptusCounter) : base(model, isAvailable){
		_dataBank = GameObject.Find("-GameController").GetComponent<DataBank>();
		_configManager = GameObject.Find("-GameController").GetComponent<ConfigManager>();
		_trumptusCounter = trumptusCounter;
	}

	public override void initGameplay(PoolManager poolManager){
		if(_isAvailable){
			for(int i = 0; i < 10; ++i){
				poolManager._poolDictionary.Remove("trumptus" + (i + 1));
			}
		}
	}

	public override void afterInit(){
		if(_isAvailable){
			_trumptusCounter.fillAllTrumptusCheckmarks();
		}
	}

	public override void playLevel(){
		if(_isAvailable){
			foreach(string levelId in _dataBank.levelOrder){
				foreach(string part in _dataBank.levelConfigDict[levelId].trumpet_parts_available){
					// add all missing trumpet parts, do not allow duplicates
					if(!_dataBank.levelModelDict[levelId].collectedTrumpetParts.Contains(part)){
						_dataBank.levelModelDict[levelId].collectedTrumpetParts.Add(part);
					}
				}
			}
			_dataBank.userModel.allTrumptusPartsCollected = true;
			_configManager.saveGame(false);
			_dataBank.resetTurmpetsBoost();
		}
	}

}

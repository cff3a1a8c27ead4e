/*
 * Per-user save data: profile, collected dust and hearts, level progress flags, and three boost
 * slots.
 */
using UnityEngine;

public class UserModel {
	public string userName;
	public string language;
	public int collectedDust;
	public int collected_heart_black;
	public int collected_heart_blue;
	public int collected_heart_yellow;
	public int collected_heart_red;
	public string lastUnlockedLevel;
	public bool isBoostFncUnlocked;
	public bool allLevelsFinished;
	public string lastPlayedLevel;
	public bool allTrumptusPartsCollected;
	//support first screen
	public bool firstStartGame;
	public string nextLevelName;

	/// <summary>
	/// The array has three slots that start null, so BoostModel objects must be assigned before
	/// they are read.
	/// </summary>
	public BoostModel[] boostModels = new BoostModel[3];
}

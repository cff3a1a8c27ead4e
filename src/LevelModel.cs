using System.Collections.Generic;

/// <summary>
/// Saved progress of one level (config.json levelData).
/// </summary>
public class LevelModel {
	public string id;
	// best run
	public int collectedDusts;
	public int collectedHeartsBlack;
	public int collectedHeartsBlue;
	public int collectedHeartsYellow;
	public int collectedHeartsRed;
	public bool tutorialDone;
	public List<string> collectedTrumpetParts = new List<string>();
}

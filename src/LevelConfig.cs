/// <summary>
/// Fixed settings of one level (gameConfig.json levelData).
/// </summary>
public class LevelConfig {
	public string id;
	// Localization keys
	public string title;
	public string startText;

	public string mainSoundName;
	public string endPopupMusic;

	public string levelSelectIconLeft;
	public string levelSelectIconRight;
	public string levelSelectImg;

	public string endLevelAvatarPopupIcon;
	public string endLevelAvatarPopupBackground;
	public string endLevelAvatarPopupBackgroundDots;

	public string endAvatar;
	public string endAvatarHeader1;
	public string endAvatarTxt1;
	public string endAvatarHeader2;
	public string endAvatarTxt2;

	public bool tearsAvailable;
	// trumpet parts hidden in this level
	public string[] trumpet_parts_available = new string[0];
	// boosts this level unlocks once all four tears are in
	public string[] boostsAvailable = new string[0];
	// boosts that may be used on this level
	public string[] boosts = new string[0];
}

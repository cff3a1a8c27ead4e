using UnityEngine;

/// <summary>
/// End-of-level friendship page for every level but levelJ: the avatar and texts the level's config
/// names. Its button hands on to the results popup.
/// </summary>
public class LevelEndAvatarPopup : MonoBehaviour {
	public GameObject avatarPage;
	public GameObject nextButton;

	public UILabel avatarNameLabel;
	public UILabel header1Label;
	public UILabel text1Label;
	public UILabel header2Label;
	public UILabel text2Label;

	public UISprite avatarIcon;
	public UISprite background;
	public UISprite backgroundDots;

	// The results popup shown after this page; it sits in the same prefab, outside avatarPage.
	public LevelEndPopup levelEndPopup;

	private SoundManager _soundManager;

	// PlayerEndGameManager only instantiates and activates the prefab, so the page fills itself.
	void Start () {
		DataBank dataBank = GameObject.Find ("-GameController").GetComponent<DataBank> ();
		_soundManager = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();

		avatarPage.SetActive (true);
		string music = SoundNameConst.FRIEND_POPUP_MUSIC;
		if (dataBank.levelConfigDict.ContainsKey (GameConst.levelName)) {
			LevelConfig config = dataBank.levelConfigDict[GameConst.levelName];
			// Texts are Localization keys, images atlas sprite names.
			avatarNameLabel.text = Localization.Get (config.endAvatar);
			header1Label.text = Localization.Get (config.endAvatarHeader1);
			text1Label.text = Localization.Get (config.endAvatarTxt1);
			header2Label.text = Localization.Get (config.endAvatarHeader2);
			text2Label.text = Localization.Get (config.endAvatarTxt2);

			avatarIcon.spriteName = config.endLevelAvatarPopupIcon;
			background.spriteName = config.endLevelAvatarPopupBackground;
			backgroundDots.spriteName = config.endLevelAvatarPopupBackgroundDots;

			if (!string.IsNullOrEmpty (config.endPopupMusic)) {
				music = config.endPopupMusic;
			}
		}

		_soundManager.playSfx (SoundNameConst.START_LEVEL_POPUP_APPEARING);
		_soundManager.playMusic (music);

		UIEventListener.Get (nextButton).onClick += OnNextButtonTouch;
	}

	private void OnNextButtonTouch (GameObject button) {
		UIEventListener.Get (nextButton).onClick -= OnNextButtonTouch;
		_soundManager.playSfx (SoundNameConst.FRIEND_POPUP_TAP_NEXT_LEVEL);
		avatarPage.SetActive (false);
		// Active first: showPopup starts its count-up coroutine before it activates itself.
		levelEndPopup.gameObject.SetActive (true);
		levelEndPopup.showPopup ();
	}
}

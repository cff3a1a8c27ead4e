/*
 * Keeps a UIToggle in sync with SoundManager.muteAllSound. Start copies the mute flag into the
 * toggle and label, then listens to onChange, which mutes or restores both volumes and relabels
 * the button. The click sound plays only after OnPress has set pressed, so changes made before the
 * first press stay silent.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour {
	private SoundManager _soundManager;
	public UILabel buttonLabel;
	private bool pressed = false;

	// Use this for initialization
	void Start () {
		_soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		if(_soundManager.muteAllSound) {
			gameObject.GetComponent<UIToggle>().value = true;
			if(buttonLabel != null) {
				buttonLabel.text = Localization.Get("POPUP_PAUSE_SOUND_OFF_BTN");
			}
		}
		else {
			gameObject.GetComponent<UIToggle>().value = false;
			if(buttonLabel != null) {
				buttonLabel.text = Localization.Get("POPUP_PAUSE_SOUND_ON_BTN");
			}	
		}
		EventDelegate.Add(gameObject.GetComponent<UIToggle>().onChange, onChanged);
	}
	
	void OnDestroy() {
		EventDelegate.Remove(gameObject.GetComponent<UIToggle>().onChange, onChanged);
	}
	
	private void onChanged() {
		// A toggle that is on means muted. The click plays before muting so it is still heard, and
		// in the else branch it plays after unmuting.
		if(gameObject.GetComponent<UIToggle>().value) {
			if(pressed) {
				GameObject.Find("SoundManager").GetComponent<SoundManager>().playSfx(SoundNameConst.SOUND_BUTTON);
			}
			muteSounds();
		}
		else {
			playSounds();
			if(pressed) {
				GameObject.Find("SoundManager").GetComponent<SoundManager>().playSfx(SoundNameConst.SOUND_BUTTON);
			}
		}
	}

	private void muteSounds() {
		_soundManager.muteAllSound = true;
		_soundManager.setSfxVolume(0);
		_soundManager.setMusicVolume(0);
		
		if(buttonLabel != null) {
			buttonLabel.text = Localization.Get("POPUP_PAUSE_SOUND_OFF_BTN");
		}
	}
	
	void OnPress() {
		pressed = true;
	}
	
	private void playSounds() {
		_soundManager.muteAllSound = false;
		// Unmuting sets both channels to a fixed 0.7, not to whatever level they had before
		// muting.
		_soundManager.setSfxVolume(0.7f);
		_soundManager.setMusicVolume(0.7f);
		
		if(buttonLabel != null) {
			buttonLabel.text = Localization.Get("POPUP_PAUSE_SOUND_ON_BTN");
		}
	}
}

using UnityEngine;

/// <summary>
/// Credits page. Its mail button opens the mail confirmation, which nothing else opens.
/// </summary>
public class CredistPopup : BasePopupController {
	public GameObject mailButton;
	public SendMailConfirmPopup sendMailConfirmPopup;

	private SoundManager _soundManager;

	protected override void onFinishShow () {
		base.onFinishShow ();
		_soundManager = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
		UIEventListener.Get (mailButton).onClick += onMailButtonTouchHandler;
	}

	private void onMailButtonTouchHandler (GameObject button) {
		// Ignored while the confirmation is already up, so its handlers are not added twice.
		if (!sendMailConfirmPopup.gameObject.activeSelf) {
			_soundManager.playSfx (SoundNameConst.TAP_MAIL);
			sendMailConfirmPopup.ShowPopup (null);
		}
	}

	protected override void OnExitButtonTouchHandler (GameObject button) {
		_soundManager.playSfx (SoundNameConst.TAP_GO_BACK_TO_HOME);
		base.OnExitButtonTouchHandler (button);
	}

	protected override void onFinishHide () {
		UIEventListener.Get (mailButton).onClick -= onMailButtonTouchHandler;
		// Leaving the credits closes a confirmation still open.
		if (sendMailConfirmPopup.gameObject.activeSelf) {
			sendMailConfirmPopup.HidePopup ();
		}
		base.onFinishHide ();
	}
}

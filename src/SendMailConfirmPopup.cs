/*
 * Confirmation popup with a yes button and an exit button, each playing its own sound before
 * closing.
 */
using UnityEngine;

public class SendMailConfirmPopup : BasePopupController {
	public GameObject yesButton;
	private SoundManager _soundManager;

	protected override void onFinishShow()
	{
		base.onFinishShow ();

		_soundManager = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();

		UIEventListener.Get (yesButton).onClick += OnYesButtonTouchHandler;
	}

	private void OnYesButtonTouchHandler(GameObject button) {
		// HidePopup removes the handler again; removing a delegate that is no longer subscribed
		// leaves onClick unchanged.
		UIEventListener.Get (yesButton).onClick -= OnYesButtonTouchHandler;
		_soundManager.playSfx(SoundNameConst.PLAY_BUTTON);
		HidePopup ();
	}
	protected override void OnExitButtonTouchHandler(GameObject button) {
		_soundManager.playSfx(SoundNameConst.HOME_LEVEL_LANGUAGE_SELECTOR);
		base.OnExitButtonTouchHandler (button);
	}
	
	public override void HidePopup()
	{
		base.HidePopup ();
		UIEventListener.Get (yesButton).onClick -= OnYesButtonTouchHandler;
	}
}

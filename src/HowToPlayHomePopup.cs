using UnityEngine;

/// <summary>
/// Help pages of the home screen, one shown at a time, paged with the next and previous buttons.
/// </summary>
public class HowToPlayHomePopup : BasePopupController {
	public GameObject[] pages;
	public GameObject nextButton;
	public GameObject prevButton;

	private int _currentPage;
	private SoundManager _soundManager;

	public override void ShowPopup (object data) {
		base.ShowPopup (data);
		// Every opening starts at the first page.
		showPage (0);
	}

	protected override void onFinishShow () {
		base.onFinishShow ();
		_soundManager = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
		_soundManager.stopMusic ();
		_soundManager.playMusic (SoundNameConst.HOW_TO_PLAY_BG_MUSIC);

		UIEventListener.Get (nextButton).onClick += onNextButtonTouchHandler;
		UIEventListener.Get (prevButton).onClick += onPrevButtonTouchHandler;
	}

	private void showPage (int page) {
		_currentPage = page;
		for (int i = 0; i < pages.Length; i++) {
			pages[i].SetActive (i == page);
		}
		prevButton.SetActive (page > 0);
		nextButton.SetActive (page < pages.Length - 1);
	}

	private void onNextButtonTouchHandler (GameObject button) {
		if (_currentPage < pages.Length - 1) {
			_soundManager.playSfx (SoundNameConst.SWIPE_PAGE);
			showPage (_currentPage + 1);
		}
	}

	private void onPrevButtonTouchHandler (GameObject button) {
		if (_currentPage > 0) {
			_soundManager.playSfx (SoundNameConst.SWIPE_PAGE);
			showPage (_currentPage - 1);
		}
	}

	protected override void OnExitButtonTouchHandler (GameObject button) {
		_soundManager.playSfx (SoundNameConst.TAP_GO_BACK_TO_HOME);
		base.OnExitButtonTouchHandler (button);
	}

	protected override void onFinishHide () {
		UIEventListener.Get (nextButton).onClick -= onNextButtonTouchHandler;
		UIEventListener.Get (prevButton).onClick -= onPrevButtonTouchHandler;
		// The null check lets the home music come back only once per show.
		if (_soundManager != null) {
			_soundManager.stopMusic ();
			_soundManager.playMusic (SoundNameConst.HOME_MUSIC);
			_soundManager = null;
		}
		base.onFinishHide ();
	}
}

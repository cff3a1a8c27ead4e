using UnityEngine;

/// <summary>
/// Base of the home-screen popups. ShowPopup activates the popup and then calls onFinishShow, where
/// subclasses hook their buttons; HidePopup deactivates it and then calls onFinishHide and clean.
/// </summary>
public class BasePopupController : MonoBehaviour {

	public GameObject exitButton;

	public virtual void ShowPopup (object data) {
		gameObject.SetActive (true);
		onFinishShow ();
	}

	public virtual void HidePopup () {
		gameObject.SetActive (false);
		onFinishHide ();
		clean ();
	}

	protected virtual void onFinishShow () {
		// Not every popup has an exit button (ResetGamePopup closes through its resume button).
		if (exitButton != null) {
			UIEventListener.Get (exitButton).onClick += OnExitButtonTouchHandler;
		}
	}

	protected virtual void onFinishHide () {
		if (exitButton != null) {
			UIEventListener.Get (exitButton).onClick -= OnExitButtonTouchHandler;
		}
	}

	protected virtual void OnExitButtonTouchHandler (GameObject button) {
		HidePopup ();
	}

	protected virtual void clean () {
	}
}

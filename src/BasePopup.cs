using UnityEngine;

/// <summary>
/// Base of the in-game popups. Init runs once, the first time the popup's object is active, and
/// Clean when it is destroyed.
/// </summary>
public class BasePopup : MonoBehaviour {

	protected DataBank _dataBank;
	protected SoundManager _soundManager;
	protected EventManager _eventManager;

	// Start runs only once per component, so a popup shown again (PausePopup) does not add its
	// click handlers a second time.
	protected void Start () {
		Init ();
	}

	protected void OnDestroy () {
		Clean ();
	}

	/// <summary>
	/// Subclasses call this first: it finds the managers they use.
	/// </summary>
	public virtual void Init () {
		_dataBank = GameObject.Find ("-GameController").GetComponent<DataBank> ();
		_eventManager = GameObject.Find ("-GameController").GetComponent<EventManager> ();
		_soundManager = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
	}

	public virtual void Clean () {
		_dataBank = null;
		_eventManager = null;
		_soundManager = null;
	}
}

using UnityEngine;

/// <summary>
/// Looping bar: fill grows 0.1 each frame and restarts from empty once it reads exactly 1.
/// </summary>
public class ProgressBarUpdate : MonoBehaviour {
	private UISprite _progresBar;
	// Use this for initialization
	void Start () {
		_progresBar = gameObject.GetComponent<UISprite>();
		_progresBar.fillAmount = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		if(_progresBar != null) {
			if(_progresBar.fillAmount == 1.0f) {
				_progresBar.fillAmount = 0.0f;
			}
			_progresBar.fillAmount += 0.1f;
		}
	}
}

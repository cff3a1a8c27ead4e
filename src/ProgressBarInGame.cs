using UnityEngine;

/// <summary>
/// Level progress: foreground's fill follows the heroine from where she starts to the EndLevel
/// marker.
/// </summary>
public class ProgressBarInGame : MonoBehaviour {

	public UISprite foreground;

	private Transform _player;
	private float _startX;
	private float _endX;

	/// <summary>
	/// Called after the level is placed, so the EndLevel marker from the level file exists.
	/// </summary>
	public void Init() {
		foreground.fillAmount = 0f;
		_player = null;

		GameObject player = GameObject.Find("part");
		GameObject endLevel = GameObject.Find("EndLevel");
		if (player == null || endLevel == null) {
			Debug.Log("ProgressBarInGame: no player or EndLevel in the scene");
			return;
		}
		_player = player.transform;
		_startX = _player.position.x;
		_endX = endLevel.transform.position.x;
	}

	void Update () {
		if (_player == null || _endX <= _startX) {
			return;
		}
		foreground.fillAmount = Mathf.Clamp01((_player.position.x - _startX) / (_endX - _startX));
	}
}

using UnityEngine;

/// <summary>
/// Requests 60 fps as soon as this object loads.
/// </summary>
public class FpsController : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		Application.targetFrameRate=60;
	}

}

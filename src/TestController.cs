/*
 * Caps the frame rate at 60 and, after each render of this camera, moves it right at two units per
 * second.
 */
using UnityEngine;

public class TestController : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		Application.targetFrameRate = 60;
	}
	
	void OnPostRender()
	{
		transform.position += Vector3.right * 2f * Time.smoothDeltaTime;
	}

}

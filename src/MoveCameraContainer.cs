using UnityEngine;

public class MoveCameraContainer : MonoBehaviour {

	public Transform mainCameraTrans;

	// Update is called once per frame
	void Update () 
	{
		// Follows only the camera's x, keeping this object's own y and z.
		transform.position = new Vector3 (mainCameraTrans.position.x, transform.position.y, transform.position.z);
	}
}

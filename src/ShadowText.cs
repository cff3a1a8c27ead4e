using UnityEngine;

public class ShadowText : MonoBehaviour 
{
	public GameObject guiCopy;
	
	void Awake () 
	{
		Vector3 pos = transform.position;
		// Set once: 0.005 below the source label and 1 less on z, so it won't follow later moves.
		pos = new Vector3(guiCopy.transform.position.x,guiCopy.transform.position.y - 0.005f,guiCopy.transform.position.z-1);
		transform.position = pos;
	}
	
	void Update()
	{
		gameObject.GetComponent<UILabel>().text = guiCopy.GetComponent<UILabel>().text;
	}
}

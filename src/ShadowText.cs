/*
 * Makes this label a shadow of another: it sits slightly below that label and one unit lower on z,
 * and copies its text every frame.
 */
using UnityEngine;

public class ShadowText : MonoBehaviour 
{
	public GameObject guiCopy;
	
	void Awake () 
	{
		transform.position = new Vector3(guiCopy.transform.position.x,guiCopy.transform.position.y - 0.005f,guiCopy.transform.position.z-1);
	}
	
	void Update()
	{
		gameObject.GetComponent<UILabel>().text = guiCopy.GetComponent<UILabel>().text;
	}
}

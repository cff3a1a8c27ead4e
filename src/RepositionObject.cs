/*
 * On Start, scales the object's x position by the screen aspect ratio relative to 1.33.
 */
using UnityEngine;

public class RepositionObject : MonoBehaviour {
	
	private float baseRatio = 1.33f;
	
	private float currentRatio;
	private float currentX;
	private float newX;
	
	void Start () {
		currentX = this.transform.position.x;
		currentRatio =  (float)(Screen.width) / Screen.height;	
		// For example, x = 3 on a 16:9 screen gives 3 × 1.778 / 1.33 ≈ 4.01.
		newX = (currentRatio * currentX ) / baseRatio ;
		this.transform.position = new Vector3 (newX, this.transform.position.y, transform.position.z);
	}
	
	
	
}

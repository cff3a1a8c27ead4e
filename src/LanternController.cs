/*
 * For the night level, hides the listed objects and tints the miaElements sprites to 90% gray; for
 * any other level, it deactivates its own GameObject.
 */
using UnityEngine;

public class LanternController : MonoBehaviour {
	private string LEVEL_NIGHT = "levelH";
	
	public GameObject[] elementToHide;
	public SpriteRenderer[] lanternElementToHide;
	public SpriteRenderer[] miaElements;
	
	// Use this for initialization
	public void initController (string levelName) {
		if(levelName.Equals(LEVEL_NIGHT)){
			foreach(GameObject e in elementToHide){
				e.SetActive(false);
			}
			darkElements();
		}
		else this.gameObject.SetActive(false);
	}
	
	private void darkElements(){
		foreach(SpriteRenderer e in miaElements){
			e.color = new Color(0.9f, 0.9f, 0.9f, 1f);
		}
	}
}

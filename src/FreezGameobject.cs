/*
 * Holds the object unrotated at the player's x and y with z at 0, and calls Update from Start so
 * it is placed before the first frame. With average set, it adds the offset from part0 to part2
 * while time runs, and it stops moving while GameConst.GAME_PAUSE is set.
 */
using UnityEngine;

public class FreezGameobject : MonoBehaviour {
	public bool average;
	public GameObject player;
	public GameObject part0;
	public GameObject part2;

	// Use this for initialization
	void Start () {
		Update ();
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.rotation = Quaternion.identity;
		if(!average){
			gameObject.transform.position=new Vector3(player.transform.position.x,player.transform.position.y,0);
		}else{
			if(GameConst.GAME_PAUSE){
				return;
			}

			if(Time.timeScale==0){
				gameObject.transform.position=new Vector3(player.transform.position.x,player.transform.position.y,0);
			}else{
				gameObject.transform.position=new Vector3(player.transform.position.x+(part2.transform.position.x-part0.transform.position.x),player.transform.position.y+(part2.transform.position.y-part0.transform.position.y),0);
			}
		}
	}
}

/*
 * Holds inspector settings: a disable flag and the initial and next scene names.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class RefreshGame : MonoBehaviour {

	public bool disable = false;
    
	public string initLevel = "Bootstrap";
    public string nextLevel = GameConst.SCENE_GAME;
}

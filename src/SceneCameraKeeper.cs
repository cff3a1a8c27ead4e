/*
 * In Awake, hands this scene's camera to the fade transition on "-GameController" and disables the
 * camera; it does nothing when either object is absent.
 */
using UnityEngine;

public class SceneCameraKeeper : MonoBehaviour {

    public Camera camera;

    void Awake() {
		
		if(GameObject.Find("-GameController") == null) return;
		
		SceneFadeTranstion trans = GameObject.Find("-GameController").GetComponent<SceneFadeTranstion>();
        if(trans!=null) {
			trans.nextCamera = camera;
			camera.enabled= false;
		}
    }
}

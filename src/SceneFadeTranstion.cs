/*
 * Fades between scenes by spawning an overlay object whose alpha iTween tweens. TransitionIn
 * spawns a clear overlay and fades it to opaque; TransitionOut spawns an opaque one and fades it
 * to clear. When the tween ends, iTween calls the named private method on this GameObject and
 * passes it the overlay. That method destroys the overlay before calling the finish handler, and
 * an in-transition also enables nextCamera if it is set. No call is guarded, so overlapping calls
 * each spawn their own overlay.
 */
using UnityEngine;

/// <summary>
/// Fade transition between scene 
/// </summary>
public class SceneFadeTranstion : MonoBehaviour , ITransition
{
	public GameObject overlayPrefab;

	[HideInInspector]
	public Camera lastCamera;
	[HideInInspector]
	public Camera nextCamera;
	
	public float fadeTime = .3f;
	
	public event OnTrasitionDelegate startInHandler;
	public event OnTrasitionDelegate finishInHandler;
	public event OnTrasitionDelegate startOutHandler;
	public event OnTrasitionDelegate finishOutHandler;
	
	private void Awake()
	{
		// With no prefab assigned in the Inspector, one named overlay is loaded from a Resources
		// folder.
		if (overlayPrefab == null) 
			overlayPrefab = Resources.Load("overlay" , typeof(GameObject)) as GameObject;
		lastCamera = Camera.allCameras[0]; // by default
	}
	private void OnDestroy()
	{
		overlayPrefab = null;
		lastCamera = null;
		nextCamera = null;
	}
	public void TransitionIn()
	{
		if (startInHandler != null) startInHandler();
		
		var overlayBG 	= Instantiate(overlayPrefab) as GameObject;
		overlayBG.SetActive(true);
		
		overlayBG.transform.localPosition =  new Vector3( 0f , 0f , 1f );
		overlayBG.renderer.material.SetColor("_Color" , new Color(0,0,0,0));
		
		// iTween finds the oncomplete method by name on oncompletetarget, so the names must match
		// transitionInFinish and transitionOutFinish.
		iTween.FadeTo( overlayBG , iTween.Hash(
			"time" 				, 	fadeTime, 
			"alpha" 			, 	1f,
			"oncomplete" 		,	"transitionInFinish",
			"oncompleteparams" 	,	overlayBG,
			"oncompletetarget" 	,	gameObject
			)
		);
	}
	
	public void TransitionOut()
	{
		var overlay = Instantiate(overlayPrefab) as GameObject;
		overlay.SetActive(true);
		
		overlay.transform.localPosition =  new Vector3( 0f , 0f , 1f );
		overlay.renderer.material.SetColor("_Color" , new Color(0,0,0,1));
		
		if (startOutHandler != null) startOutHandler();
		
		iTween.FadeTo( overlay , iTween.Hash(
			"time" 				, 	fadeTime, 
			"alpha" 			, 	0f,
			"oncomplete" 		,	"transitionOutFinish",
			"oncompleteparams" 	,	overlay,
			"oncompletetarget" 	,	gameObject
			)
		);
	}
	
	private void transitionInFinish(GameObject lastOverlay)
	{
	    Destroy( lastOverlay );
		
		if (nextCamera != null) nextCamera.enabled = true;
		if (finishInHandler != null) finishInHandler();
	}
	
	private void transitionOutFinish(GameObject lastOverlay)
	{
	    Destroy( lastOverlay );
		
		if (finishOutHandler != null) finishOutHandler();
	}	
}

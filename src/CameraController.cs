/*
 * Renders the normal and dark cameras into screen-sized render textures and gives both to the
 * plane's material, which blends them by a _progress value eased toward the dust share each frame.
 * Start must run first: it builds the textures, sets the starting dust and sizes the plane for the
 * screen's aspect ratio. Update then moves the rig right only, never back, and zooms all three
 * cameras out as the target climbs.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	public float smoothTime=0.2f;
	private float minPlayerPos=-6.6f;
	private float maxPlayerPos=15f;
	public  Transform target;
	public Camera normalCamera;
	public Camera darkCamera;

	public GameObject texturePlane;
	public Material texturePlaneMaterial;

	public Camera textureCamera;

	private float currentDust;
	private float dustPercent;
	private float maxDust;
	private float lastPlayerX;
	private float maxOrtoPoint;
	private float maxOrtoSize;

	private float baseTextureWidht=21.5f;
	private float maxTextureWidhtOffset=15.5f;
	private float baseRatio=1.33f;

	private RenderTexture normalRenderer;
	private RenderTexture darkRenderer;

	private float currentTextureWidht;
	private float currentTextureWidhtOffset;
	private float currentRatio;



	void Start(){

		Application.targetFrameRate=60;
		// This equals maxPlayerPos: -6.6 + (15 - (-6.6)) = 15, the height span that maps onto full
		// zoom.
		maxOrtoPoint=minPlayerPos+(maxPlayerPos-minPlayerPos);
		maxOrtoSize=5.8f;

		maxDust=GameConst.maxDustInLevel;
		// This must be set before the call below, which adds it to a player dust of zero.
		GameConst.dustOnStart=(int)(maxDust*GameConst.backgroundStartSizeInPercen); 


		calculateDarkCameraViewPort(0);

		currentRatio=Screen.width/(float)Screen.height;
		// Scales the base width to the screen: at 16:9, 1.778 * 21.5 / 1.33 ≈ 28.7.
		currentTextureWidht=currentRatio*baseTextureWidht/baseRatio;
		currentTextureWidhtOffset=currentRatio*maxTextureWidhtOffset/baseRatio;

		normalRenderer = new RenderTexture(Screen.width, Screen.height, 1);
		darkRenderer=  new RenderTexture(Screen.width, Screen.height, 1);

		normalCamera.targetTexture = normalRenderer;
		darkCamera.targetTexture = darkRenderer;

		MeshRenderer planeRenderer = texturePlane.GetComponent<MeshRenderer>();

		texturePlaneMaterial.SetTexture("_Tex2", normalRenderer);
		texturePlaneMaterial.SetTexture ("_MainTex", darkRenderer);

		planeRenderer.material = texturePlaneMaterial;



		normalCamera.rect=new Rect(0,0,1,1);
		darkCamera.rect=new Rect(0,0,1,1);

		darkCamera.Render ();
		normalCamera.Render ();

		texturePlaneMaterial.SetFloat ("_progress",0);
		texturePlaneMaterial.SetFloat ("_ActiveEffect",0);

		lastPlayerX=target.position.x+4f+normalCamera.orthographicSize-6.4f;
	}
	
	
	void Update() {
		// Taking the max against lastPlayerX keeps x from moving left when the target does.
		transform.position=new Vector3(Mathf.Max(lastPlayerX,target.position.x+textureCamera.orthographicSize-6.4f),transform.position.y,transform.position.z);
		lastPlayerX=Mathf.Max(lastPlayerX,target.position.x+3+textureCamera.orthographicSize-6.4f);

		// The value is capped at 1 but not held above 0. A target at y = 1.9 gives (1.9 + 6.6) /
		// 15 ≈ 0.57, and so an ortho size of 8 + 5.8 * 0.57 ≈ 11.3.
		float zoomProgress=Mathf.Min ((target.position.y-minPlayerPos)/maxOrtoPoint,1f);

		textureCamera.transform.localPosition = new Vector3(2f*zoomProgress,-5.5f+5.5f*zoomProgress, 1f);
		textureCamera.orthographicSize =8+maxOrtoSize*zoomProgress;
		normalCamera.orthographicSize = darkCamera.orthographicSize = textureCamera.orthographicSize;


		// SmoothStep with t = 0.1 weights the target by 0.028, so each frame closes about 2.8% of
		// the gap to dustPercent.
		texturePlaneMaterial.SetFloat ("_progress",Mathf.SmoothStep(texturePlaneMaterial.GetFloat ("_progress"),dustPercent,0.1f));

		texturePlane.transform.localScale = new Vector3(currentTextureWidht+currentTextureWidhtOffset*zoomProgress,16f+12f*zoomProgress, 0f);

	}

	public void calculateDarkCameraViewPort(int playerDust)
	{
		currentDust=playerDust+GameConst.dustOnStart;
		dustPercent=currentDust/maxDust;
		dustPercent=Mathf.Min (1,dustPercent);
	}

	void OnDestroy(){

		if(normalRenderer!=null){
			Debug.Log ("Clean normal texture");
			Destroy(normalRenderer);
		}
		
		if(darkRenderer!=null){
			Debug.Log ("Clean darkRenderer texture");
			Destroy(darkRenderer);
		}
	}
}

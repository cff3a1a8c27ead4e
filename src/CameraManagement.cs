/*
 * Splits the screen between two cameras by the share of dust gathered: the normal camera fills the
 * left share, the dark camera the rest, and worldTransition is moved to the seam.
 * calculateDarkCameraViewPort adds the level's starting dust, which ResizeCamera sets, to the
 * player's dust. Update separately eases the rig's y toward the target.
 */
using UnityEngine;

public class CameraManagement : MonoBehaviour {
	
	const int orthographicSizeMin = 2;
	const float orthographicSizeMax= 2.5f;
	
	public Transform target;
	public GameObject worldTransition;

	public float smoothTime = 0.3f;
	
	private float normalCameraStartX=0;
	private float darkCameraStartX;
	private float darkCameraEndX=8.4f;
	
	private float cameraMinX=0.0f;
	
	private float cameraMaxW=1.0f;

	public float maxY=-0.69f;
	public float minY=0;
		
	public Camera normalCamera;
	public Camera darkCamera;



	private Vector2 velocity;
	private Transform thisTransform;
	
	public float currentDust;
	public float dustPercent;
	public float maxDust;

	private float transitionOffset=-8.5f;
	private float rangeTransition=17;
	
	
	
	void Start(){
		 
		thisTransform = transform;

		maxDust=GameConst.maxDustInLevel;

		darkCamera.transform.position = new Vector3(darkCameraStartX, darkCamera.transform.position.y, darkCamera.transform.position.z);
		darkCamera.rect=new Rect(cameraMinX,0,cameraMaxW,1f);

		if(GameConst.backgroundStartSizeInPercen>0){
			ResizeCamera();
			// At a start share of 0.5, openWorld is 8.5 and the boundary lands at x = -8.5 + 8.5 =
			// 0.
			float openWorld=rangeTransition*GameConst.backgroundStartSizeInPercen;
			worldTransition.transform.position=new Vector3(transitionOffset+openWorld,worldTransition.transform.position.y,0);
		}

	}


	public void ResizeCamera(){
		GameConst.dustOnStart=(int)(maxDust*GameConst.backgroundStartSizeInPercen); 
		calculateDarkCameraViewPort(0);
	}
	
	void Update () {
		// Clamps with Max against minY first, then Min against maxY, so maxY bounds the result
		// last.
		float yCameraTarget=Mathf.Min(Mathf.Max(target.position.y,minY),maxY);
		float yCameraPos = Mathf.SmoothDamp(thisTransform.position.y,yCameraTarget, ref velocity.y, smoothTime);
		thisTransform.position = new Vector3(thisTransform.position.x, yCameraPos, thisTransform.position.z);
	}
	
	public void calculateDarkCameraViewPort(int playerDust)
	{
		currentDust=playerDust+GameConst.dustOnStart;


		// With no dust, the dark camera takes the whole width and the normal camera gets a
		// zero-width rect.
		if(currentDust==0){

			darkCamera.transform.position = new Vector3(darkCameraStartX, darkCamera.transform.position.y, darkCamera.transform.position.z);
			darkCamera.rect =new Rect(cameraMinX,0,cameraMaxW,1f);

		
			normalCamera.transform.position = new Vector3(normalCameraStartX, darkCamera.transform.position.y, darkCamera.transform.position.z);
			normalCamera.rect =new Rect(0,0,0,1f);

		}else{
			dustPercent=currentDust/maxDust;// 1/2=0.5, 5/10=0.5
			dustPercent=Mathf.Min (1,dustPercent);

			//darkCamera dark part
			darkCamera.rect =new Rect(cameraMinX+dustPercent,0,cameraMaxW-dustPercent,1f);

			// At dustPercent 0.5, the dark rect starts at 0.5 with width 0.5, dark x is 4.2 and
			// normal x is -8.52 + 4.2 = -4.32.
			float darkOffSet=dustPercent*darkCameraEndX;
			darkCamera.transform.position = new Vector3(darkOffSet, darkCamera.transform.position.y, darkCamera.transform.position.z);

			float normalOffset=-8.52f+darkOffSet;

			//normalCamera normal part
			normalCamera.rect =new Rect(0,0,dustPercent,1f);
			normalCamera.transform.position = new Vector3(normalOffset, normalCamera.transform.position.y, normalCamera.transform.position.z);

			float boundaryOffset=rangeTransition*dustPercent;

			worldTransition.transform.position=new Vector3(transitionOffset+boundaryOffset,worldTransition.transform.position.y,0);

		}

	}
}

/*
 * Drives a 2D orthographic map camera from touch: a two-finger pinch zooms between minZoomSize and
 * maxZoomSize and nudges the view toward the pinch, and a one-finger drag pans it. Start derives
 * the map bounds and the aspect-corrected maximum size, then enables movement after 0.1 s. Update
 * routes input to ZoomMap and MoveCamera, then clamps the camera with CheckCameraMoveInBoudary.
 * Input is ignored while settings are open, while the hand hint is on (GameController.isOffHand
 * false) or while a "ToBuy" object exists. On map 1 the camera is pinned at the origin during the
 * tutorial.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	public static CameraController instan;
	private  float screenWith, screenHeigh;

	private	void Start(){
		instan = null;
		if (!instan) 
			instan = this;
		// On map 1 panning starts locked and the hand hint is moved onto the fire button half a
		// second later; other maps start with input enabled.
		if (GameController.instan.mapIndex == 1) {
			GameController.instan.isOffHand = false;

			Invoke("SetPositionHand",0.5f);
		} else {
			GameController.instan.isOffHand = true;

		}
		screenWith = Screen.width;
		screenHeigh = Screen.height;
		// Bounds are half the map's pixel size divided by 100, e.g. a 2000 px wide map gives
		// boudaryMapX = 10.
		boudaryMapX = pixelWidthMap / 200.0f;
		boudaryMapY = pixelHeightMap / 200.0f;
		// aspect is 1 on a 4:3 screen; on 1920x1080 it is 5760/4320 ≈ 1.33, so a maxZoomSize of 8
		// becomes 6 and wider screens get a smaller maximum size.
		float aspect = 3f*screenWith / (screenHeigh*4f);
		maxZoomSize /= aspect;

		// isMoveCamera stays false until CheckMoveCamera runs, so Update ignores input for the
		// first 0.1 s.
		Invoke ("CheckMoveCamera", 0.1f);
			
		cameraView = cameraZoom.GetComponent<Camera>();

		cameraZoom.GetComponent<Camera>().orthographicSize = maxZoomSize;


	}


	void SetPositionHand(){
		objHand.transform.position = buttonFireNormal.position;
		print(" Pos ButtonNormal "+ buttonFireNormal.position +" Pos Obj Hand: "+ objHand.transform.position);

		objHand.SetActive (true);
	}

	void CheckMoveCamera(){
		isMoveCamera = true;
	}
	/// <summary>
	/// Returns to the origin at the aspect-corrected maximum size computed in Start.
	/// </summary>
	public void SetDefaultCamera(){
		print ("SetDefaultCamera");
		cameraZoom.transform.localPosition = new Vector3 (0, 0, -10);
		cameraZoom.GetComponent<Camera>().orthographicSize = maxZoomSize;
	}
	void Update () {

		if (GameController.instan.mapIndex == 1) {
			if (Tutorial.instan.isTutorial) {
				cameraZoom.transform.localPosition = new Vector3 (0, 0, -10);
				return;
			}
		}
			


		// Pan and zoom only when settings are closed, the startup delay has passed and the hand
		// hint is off.
		if (!ButtonGame.instan.isSetting && isMoveCamera && GameController.instan.isOffHand) {
			if (Input.touchCount > 0 && GameObject.FindWithTag ("ToBuy") == null) {
			ZoomMap ();
			if (!vibrateCameraScript.isVibrate) {
				MoveCamera ();
			}
		} else {
			// With no touch, the pointer's world position is kept current, so the next drag does
			// not start from a stale point.
			positionMouseDown = cameraZoom.GetComponent<Camera> ().ScreenToWorldPoint (Input.mousePosition);
		}
		// Clamping runs every frame of this branch, with or without touches.
		CheckCameraMoveInBoudary (cameraZoom);
	} else if (Input.GetMouseButtonDown(0)) {
			// While input is locked, a click that hits a collider through the button camera is
			// left alone; otherwise the press point is stored.
			Ray ray = cameraButton.GetComponent<Camera> ().ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray))
				return;
			
		positionMouseDown = cameraZoom.GetComponent<Camera> ().ScreenToWorldPoint (Input.mousePosition);
		}
	}

	[SerializeField] private GameObject objHand;
	[SerializeField] private Transform buttonFireNormal;
	[SerializeField] private GameObject cameraButton;
	[SerializeField] private GameObject cameraZoom;
	[SerializeField] private float pixelWidthMap, pixelHeightMap;
	[SerializeField] float speedZoom = 0.9f;
	/// <summary>
	/// maxZoomSize is divided by the screen aspect in Start, so the inspector value is the size for
	/// a 4:3 screen.
	/// </summary>
	[SerializeField] private float minZoomSize = 1.0f, maxZoomSize;
	private float zoomSize = 1.2f;

	[SerializeField] private VibrateCamera vibrateCameraScript;
	private Vector3 positionMouseDown;
	private bool isMoveCamera;
	private Camera cameraView;
	private float boudaryMapX, boudaryMapY;

	private float zoom;
	/// <summary>
	/// distanTouchBegan is the finger spacing at the previous zoom step; it is replaced after each
	/// step, so every change of spacing is applied once.
	/// </summary>
	private float distanTouchBegan;
	private float zoomSizeBegan;
	private float distanTouchMove;
	private bool isClickDown;

	private void ZoomMap()
	{
		if (Input.touchCount == 0)
			return;
		// touchPos values come from cameraButton, which ZoomMap never resizes, so finger spacing
		// is not distorted by the zoom it drives; touchPosCamera values come from the zoomed
		// camera.
		Vector3 touchPos1 = cameraButton.GetComponent<Camera>().ScreenToWorldPoint(Input.GetTouch(0).position);
		Vector3 touchPosCamera1 = cameraZoom.GetComponent<Camera>().ScreenToWorldPoint(Input.GetTouch(0).position);
		if (Input.touchCount == 2)
		{
			// A pinch cancels any one-finger drag in progress.
			isClickDown = false;
			if (Input.GetTouch(1).phase == TouchPhase.Began)
			{
				Vector3 touchPos2 = cameraButton.GetComponent<Camera>().ScreenToWorldPoint(Input.GetTouch(1).position);

				distanTouchBegan = Vector2.Distance (touchPos1, touchPos2);

			}
			if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
			{
				Vector3 touchPos2 = cameraButton.GetComponent<Camera>().ScreenToWorldPoint(Input.GetTouch(1).position);
				Vector3 touchPosCamera2 = cameraZoom.GetComponent<Camera>().ScreenToWorldPoint(Input.GetTouch(1).position);

				Vector3 vectorTouchBegan = (touchPosCamera1 + touchPosCamera2) / 2;
				Vector3 vectorTouchMove = Vector3.zero;

				distanTouchMove = Vector2.Distance (touchPos1, touchPos2);



				zoom = cameraZoom.GetComponent<Camera>().orthographicSize;
				// Spreading the fingers shrinks the size, which zooms in: from size 3 with spacing
				// 2 growing to 2.5, zoom becomes 2.5.
				zoom += (distanTouchBegan - distanTouchMove) ;
				// At a limit the size is clamped, and a pinch pushing further past it only resets
				// the baseline and returns, so overshoot does not build up.
				if (zoom >= maxZoomSize)
				{
					cameraZoom.GetComponent<Camera>().orthographicSize = maxZoomSize;
					if (distanTouchMove < distanTouchBegan)
					{
						distanTouchBegan = distanTouchMove;
						return;
					}
				}
				else if (zoom <= minZoomSize)
				{
					cameraZoom.GetComponent<Camera>().orthographicSize = minZoomSize;
					if (distanTouchMove > distanTouchBegan)
					{
						distanTouchBegan = distanTouchMove;
						return;
					}
				}
				cameraZoom.GetComponent<Camera>().orthographicSize = zoom;

					
					Vector3 touchPosCamera3 = cameraZoom.GetComponent<Camera>().ScreenToWorldPoint(Input.GetTouch(0).position);
					Vector3 touchPosCamera4 = cameraZoom.GetComponent<Camera>().ScreenToWorldPoint(Input.GetTouch(1).position);
					vectorTouchMove = (touchPosCamera3 + touchPosCamera4) / 2;



					// After resizing, the camera moves toward the old pinch midpoint (its mirror
					// when zooming out) by at most the distance the midpoint shifted in world
					// space.
					float distan2 = Vector2.Distance (vectorTouchBegan , vectorTouchMove) ;

					if (distanTouchBegan > distanTouchMove)
						cameraZoom.transform.position = Vector3.MoveTowards(cameraZoom.transform.position, new Vector3(-vectorTouchBegan.x, -vectorTouchBegan.y, cameraZoom.transform.position.z), distan2 );
					else
						cameraZoom.transform.position = Vector3.MoveTowards(cameraZoom.transform.position, new Vector3(vectorTouchBegan.x, vectorTouchBegan.y, cameraZoom.transform.position.z), distan2 );

					distanTouchBegan = distanTouchMove;

					return;
			}
		}


	}

	private void MoveCamera()
	{
		if (Input.touchCount == 1)
		{

			// Unity raises mouse events for touches by default, so these mouse calls track the
			// single finger.
			if (Input.GetMouseButtonDown(0))
			{
				positionMouseDown = cameraView.ScreenToWorldPoint(Input.mousePosition);
				isClickDown = true;
			}
			if (isClickDown)
			{

				// Subtracting the pointer's world offset keeps the grabbed world point under the
				// finger, so the camera moves opposite to the drag.
				Vector3 offset = cameraView.ScreenToWorldPoint(Input.mousePosition) - positionMouseDown;
				cameraZoom.transform.position -= offset;
			}
			if (Input.GetMouseButtonUp(0))
			{
				isClickDown = false;
			}
		}
	}

	private void CheckCameraMoveInBoudary(GameObject cameraObject)
	{

		float sizeOrthographic  = cameraObject.GetComponent<Camera>().orthographicSize;
		// Half the visible width from the orthographic half-height, e.g. size 5 on 1920x1080 gives
		// 8.89.
		float sizeWidth = (sizeOrthographic * screenWith )/ screenHeigh;
		// Limit is |bound − half view| − 0.1: with boudaryMapX 10 and half width 8.89, x is kept
		// within ±1.01. Abs keeps the limit positive when the view is wider than the map.
		float limitX =Mathf.Abs( -sizeWidth + boudaryMapX) - 0.1f;
		float limitY =Mathf.Abs( - sizeOrthographic + boudaryMapY)- 0.1f;
		if (cameraObject.transform.position.x > Mathf.Abs(limitX))
		{
			cameraObject.transform.position = new Vector3(Mathf.Abs(limitX), cameraObject.transform.position.y, cameraObject.transform.position.z);
		}
		if (cameraObject.transform.position.x < -limitX)
		{
			cameraObject.transform.position = new Vector3(-limitX, cameraObject.transform.position.y, cameraObject.transform.position.z);
		}
		if (cameraObject.transform.position.y > Mathf.Abs(limitY))
		{
			cameraObject.transform.position = new Vector3(cameraObject.transform.position.x, Mathf.Abs(limitY), cameraObject.transform.position.z);

		}
		if (cameraObject.transform.position.y < -limitY)
		{
			cameraObject.transform.position = new Vector3(cameraObject.transform.position.x, -limitY, cameraObject.transform.position.z);
		}

		// Fully zoomed out, the camera is held at x = 0.
		if (cameraObject.GetComponent<Camera> ().orthographicSize >= maxZoomSize - 0.0001f) {
			cameraObject.transform.position = new Vector3(0, cameraObject.transform.position.y, cameraObject.transform.position.z);
		}
	}

}

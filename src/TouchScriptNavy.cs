/*
 * Turns finger drags, or the mouse on desktop platforms, into look rotation for the
 * SmoothMouseLook on the same object, and tracks whether any touch is on the fire button. Touches
 * whose finger ids the player's InputControl holds for firing or scope zoom are skipped. A
 * touch-down stores an anchor position in sx and sy. Each move turns the offset from that anchor
 * into rotation and then moves the anchor to the new position.
 */
using UnityEngine;

public class TouchScriptNavy : MonoBehaviour {

	Rect fireButtonRect;
	Rect zoomButtonRect;
	Rect crossHairRect;

	bool isZoom = false;
	bool isFiring = false;
	
	private SmoothMouseLook smoothMouseLook;

	private InputControl inputControl;

	void Start () {
	
		// Both rects are sized from the 960x640 layout through Utils and placed from the
		// bottom-right corner in top-left-origin coordinates. Their widths use getY, so each
		// button keeps its proportions on any screen.
		fireButtonRect = new Rect (Screen.width - Utils.getX(180), Screen.height-Utils.getY(220), Utils.getY(180), Utils.getY(120));
		
		zoomButtonRect = new Rect (Screen.width - Utils.getX(100), Screen.height - Utils.getY(100), Utils.getY(100), Utils.getY(100));
		
		smoothMouseLook = transform.GetComponent<SmoothMouseLook>();

		inputControl = GameObject.FindGameObjectWithTag("Player").GetComponent<InputControl>();
	
	}


	public float sx, sy;
	public float rotationX = 0F;
	public float rotationY = 0F;


	RaycastHit  hit;
	Ray ray;
	
	void Update()
	{
		
		// Cleared each frame and set again by the second loop if any touch lies in the fire rect.
		isFiring = false;
		
		int i=0,  fingerCount = Input.touchCount;
		
		ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
		
		for (i = 0; i < fingerCount; i++) {

		Touch t = Input.GetTouch(i);
		if (t.fingerId == inputControl.fireFingerIndex || t.fingerId == inputControl.scopeZoomHandlerFingerIndex)
		{
			continue;
		}
			if (t.phase == TouchPhase.Began)
				OnTouchDown(t.position);

			if (t.phase == TouchPhase.Moved)
				OnTouchMoved(t.position);
			
			else if (t.phase == TouchPhase.Ended)
					OnTouchUp(t.position);
		}
		
		for (i = 0; i < fingerCount; i++) {
			Touch t = Input.GetTouch(i);
			
						if (isInBounds(fireButtonRect, t.position))
							isFiring = true;
			
				}
		if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
		{
			if (Input.GetMouseButtonDown(0) || Input.GetKey(KeyCode.Space))
				OnTouchDown(new Vector2(Input.mousePosition.x,Input.mousePosition.y));	
			
			else if (Input.GetMouseButton(0))
				OnTouchMoved (new Vector2(Input.mousePosition.x,Input.mousePosition.y) );
			
			else
					OnTouchUp(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
					
				
		}
		
	}

	private void OnTouchDown(Vector2 touch)
	{
	
		sx = touch.x;
		sy = touch.y;
		
	}
	
	private void OnTouchMoved(Vector2 touch)
	{	
		
		if (!isInBounds(fireButtonRect, touch) && !isInBounds(zoomButtonRect, touch))
		{
			
		
		sx = touch.x - sx;  //mouse X delta since last frame
		sy = touch.y - sy;  //mouse Y delta
		
		// The divisor turns pixel motion into degrees. A 40 pixel drag adds 2 degrees when the
		// field of view is above 30 (divisor 20) and about 0.67 when zoomed below 30 (divisor 60).
		// At exactly 30, only smoothMouseLook turns.
		float sens = 60;
		if (Camera.main.fieldOfView > 30)
		{
			sens = 20;
			
		rotationX = transform.eulerAngles.y + sx/sens;
		rotationY += sy/sens;
		}
		else if (Camera.main.fieldOfView < 30)
		{
			rotationX = transform.eulerAngles.y + sx/sens;
			rotationY += sy/sens;
		}


		smoothMouseLook.rotationX += sx/sens;
		smoothMouseLook.rotationY += sy/sens;

		// Keeps the local pitch between 80 degrees down and 70 degrees up.
		rotationY = Mathf.Clamp (rotationY, -80, 70);
			

		sx = touch.x;
		sy = touch.y;
		
		}
		
		else if (isInBounds (fireButtonRect, touch))
			isFiring = true;
	
		
	}
	
	private bool isInBounds(Rect rect, Vector2 position)
	{
		// Touch positions start at the bottom left, while these rects are laid out from the top
		// left, so y is flipped before testing.
		Vector2 temp = new Vector2(position.x, Screen.height-position.y);
		
		return rect.Contains(temp );
	}
	
	
	
	private void OnTouchUp(Vector2 touch)
	{
		
	
	}
	
	
	
	void OnGUI()
	{
			
	}


}

/*
 * Lets the player drag this object's first child by touch or mouse, as seen through HudCamera. The
 * child's local position is kept inside fixed bounds, and its MenuAnimationEventHandler is told
 * after each move. A press that hits the child's collider claims the drag by finger id, using 0
 * for the mouse. Later moves drag the child, and release clears the claim.
 */
using UnityEngine;

public class MainMenuBackgroundScroller : MonoBehaviour {
	
	public Camera HudCamera;
	public float leverMinY;
	public float leverMaxY;
	
	private Vector3 LeverScreenPosition;
	
	private float oldPoint;
	
	private float dragIncrement;
	
	private MenuAnimationEventHandler menuAnimationEventHandler;
	
    private Ray ray;
    private RaycastHit  hit;
       
    private Vector3 startingPoint; 
	
	Vector3 screenPoint;
	Vector3 offset;
	Vector3 scanPos;
	
	int fingerIndex =-1;
	
	void OnEnable()
	{
		
	}
	
	// Use this for initialization
	void Start () 
	{ 
		LeverScreenPosition = HudCamera.WorldToScreenPoint(transform.position);
		
		menuAnimationEventHandler = transform.GetChild(0).GetComponent<MenuAnimationEventHandler>();
	}
	
	// Update is called once per frame
	void Update () 
	{       
		for (int i = 0, iMax = Input.touchCount; i < iMax; i++) 
        {
			
			Touch touch = Input.GetTouch(i);
			
			ray = HudCamera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, transform.position.z)); 
		    if (touch.phase == TouchPhase.Began && Physics.Raycast(ray, out hit))
			{
				Debug.Log(hit.collider.name);
				// Only a touch that starts on the first child begins a drag. Hits on other
				// colliders are just logged.
				if(hit.collider.transform == transform.GetChild(0))
				{
					fingerIndex = touch.fingerId;
					OnMouseDown();
				}
			}
			if (touch.phase == TouchPhase.Moved && fingerIndex == touch.fingerId)
			{
				OnMouseDrag();	
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				if(fingerIndex == touch.fingerId)
				{
					OnTouchUp();
					fingerIndex = -1;
				}
			}
        }	
		
		// The mouse path runs only off mobile. Whenever the button is neither pressed on the child
		// nor held during a drag, the claim is cleared every frame.
		if (!(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
		{
		   ray = HudCamera.ScreenPointToRay(Input.mousePosition); 
		
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit) && hit.collider.transform == transform.GetChild(0))
		{       
					fingerIndex = 0;
					OnMouseDown();
		}
		else if (Input.GetMouseButton(0) && fingerIndex == 0)
		{
					OnMouseDrag();
		}
		else 
		{
			OnTouchUp();
			fingerIndex = -1;
		}
	}
	}//void Update()
				
	private void OnMouseDown()
    {
        scanPos = transform.GetChild(0).localPosition;
        screenPoint = HudCamera.WorldToScreenPoint(scanPos);
        
		// The pointer is always read from Input.mousePosition, on touch as well as mouse. The
		// offset keeps the grab point fixed relative to the child.
		offset = scanPos-HudCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,screenPoint.z));
		
		oldPoint = Input.mousePosition.x;
    }

     private void OnMouseDrag()
    {

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 currentPosition = HudCamera.ScreenToWorldPoint(curScreenPoint) + offset;
		
        // The local position is clamped to x from -120 to 125 and y from -2.8 to 4.6. z follows
        // the pointer's projection.
        transform.GetChild(0).localPosition= new Vector3(  Mathf.Clamp(currentPosition.x,-120,125), 
														   Mathf.Clamp(currentPosition.y,-2.8f,4.6f), 
														   currentPosition.z);   
					
		menuAnimationEventHandler.AdjustRestrictedPosition();
		// Re-running OnMouseDown bases the offset on the new, possibly clamped position, so each
		// frame's move is relative to the previous one. When the pointer reverses after hitting a
		// bound, the child moves back at once, with no dead zone.
		OnMouseDown();
    }
	
	private bool isInBounds(Rect rect ,Vector2 position)
    {
        // Screen y starts at the bottom, but this Rect test expects a top origin, so y is flipped
        // first.
        Vector2 v2position = new Vector2(position.x, Screen.height - position.y) ;

        return rect.Contains(v2position);
    }

    private void OnTouchUp()
    {
    }
	
	
	
}//class of MainMenuBackgroundScroller

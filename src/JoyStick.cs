/*
 * Implements an on-screen joystick knob. A touch or left click on its collider starts a drag, and
 * the knob then follows the pointer across a plane facing the camera. It stays within radius of
 * its rest position and snaps back on release. On mobile, one fingerId is tracked so other touches
 * cannot move the knob. GetPosition reports the knob's offset, scaled so that full deflection has
 * length 1.
 */
using UnityEngine;

public class JoyStick : MonoBehaviour {

	/// <summary>
	/// This is the largest distance, in world units, the knob may move from its rest position. It
	/// also divides the value returned by GetPosition.
	/// </summary>
	public float radius = 3f;
    private Vector3 oldPosition;
    /// <summary>
    /// A value of -1 means no finger currently owns the knob.
    /// </summary>
    private float fingerId = -1;

    public GameObject cameraObject;
    private Camera _camera;
    private float dist;
    private Vector3 v3Offset;
    private Plane plane;
    private float distanceOffset;
    private  Ray ray;
    private RaycastHit  hit;
        
	// Use this for initialization
	void Start () { 
		
	
		 // The rest position is captured once here. Everything afterwards measures from it, so
		 // moving the joystick later does not update it.
		 oldPosition = transform.position;
            _camera = cameraObject.GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
		
	
           
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {

                    ray = _camera .ScreenPointToRay(Input.GetTouch(i).position);  

                    // Only a touch that begins on this collider claims the knob. Move and end
                    // events from other fingers are ignored.
                    if (Input.GetTouch(i).phase == TouchPhase.Began && Physics.Raycast(ray, out hit) && hit.collider != null && hit.collider.transform == transform)
                    {
                        fingerId = Input.GetTouch(i).fingerId;
                        OnMouseDownEvent(Input.GetTouch(i).position);
                    }

                    if (Input.GetTouch(i).phase == TouchPhase.Moved)
                    {
                        if (Input.GetTouch(i).fingerId == fingerId)
                        {
                            OnMouseDragEvent(Input.GetTouch(i).position);

                        }

                    }

                    if (Input.GetTouch(i).phase == TouchPhase.Ended )
                    {
                        if (Input.GetTouch(i).fingerId == fingerId)
                        {
                            OnMouseUpEvent(Input.GetTouch(i).position);
                            fingerId = -1;
                        }

                    }
                   
                }                
            }
            else
            {
                ray = _camera.ScreenPointToRay(Input.mousePosition);         

                if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit) && hit.collider != null && hit.collider.transform == transform)
                {
                    OnMouseDownEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));       
                }
                // On desktop, the drag only updates while the ray still hits the knob. If the
                // cursor slides off the collider, the knob holds its last position until release.
                if (Input.GetMouseButton(0) && Physics.Raycast(ray, out hit) && hit.collider != null && hit.collider.transform == transform)
                {                    
                    OnMouseDragEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));                    
                }
                // Releasing the mouse always snaps the knob back, wherever the cursor is.
                if( Input.GetMouseButtonUp(0))
                {
                    OnMouseUpEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y)); 
                }
            }
	
	}
	
	public Vector3 GetPosition()
    {
        // Example: with radius 3 and the knob 1.5 units right of rest, this returns (0.5, 0, 0).
        return (transform.position - oldPosition) / radius;
    }

    private void OnMouseDownEvent(Vector2 touch)
    {
        // The drag plane passes through the knob and faces the camera. It is set only on press and
        // reused for every drag event until the next press.
        plane.SetNormalAndPosition(_camera.transform.forward, transform.position);
        Ray touchRay = _camera.ScreenPointToRay(touch);

        float distance;
        plane.Raycast(touchRay, out distance);
        // Remembering where on the knob it was grabbed stops it jumping to centre under the
        // pointer.
        v3Offset = transform.position - touchRay.GetPoint(distance);

    }


    private void OnMouseDragEvent(Vector2 touch)
    {
        Ray touchRay = _camera.ScreenPointToRay(touch);
        float distance;
        plane.Raycast(touchRay, out distance);
        Vector3 v3Pos = touchRay.GetPoint(distance);

        Vector3 newPosition = v3Pos + v3Offset;
        Vector3 move = newPosition - oldPosition;

        // ClampMagnitude keeps direction but limits length. With radius 3, a move of (4, 0, 0)
        // becomes (3, 0, 0).
        transform.position = oldPosition + Vector3.ClampMagnitude(move, radius);
    }

    private void OnMouseUpEvent(Vector2 touch)
    {
        transform.position = oldPosition;
    }
}

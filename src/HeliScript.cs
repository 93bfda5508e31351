/*
 * Flies a helicopter from the keyboard every frame. A and D turn the root transform, W and S move
 * it forward and back, and Q and E slide it sideways. Meanwhile iTween eases HeliMesh to a roll
 * angle and HeliObject to a pitch angle, so the model leans into each move. When no control key is
 * held, both tilts ease back to level.
 */
using UnityEngine;

public class HeliScript : MonoBehaviour {

	public Transform HeliObject;
	public Transform HeliMesh;
	
	// Use this for initialization
	void Start () {
	
		// Time.timeScale is global and survives scene loads, so it is forced back to normal speed
		// here.
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {
		
			// Any one of these six keys counts as active flight. Releasing all of them drops to
			// the level-out branch at the bottom.
			if(Input.GetKey(KeyCode.A)||Input.GetKey(KeyCode.D)||Input.GetKey(KeyCode.W)||Input.GetKey(KeyCode.S)||Input.GetKey(KeyCode.Q)||Input.GetKey(KeyCode.E))
			{
				
				// A wins over D when both are held. Mathf.Lerp clamps Time.time to 1, so after the
				// first second of play each frame turns a fixed 0.6 degrees; the step is not
				// scaled by frame time.
				if(Input.GetKey(KeyCode.A))
				{
					iTween.RotateTo(HeliMesh.gameObject, iTween.Hash("z", 20, "time", 2, "easetype", iTween.EaseType.easeOutExpo,"islocal", true));
				transform.Rotate(0, Mathf.Lerp(0, -.6f, Time.time), 0);
				}else
				if(Input.GetKey(KeyCode.D))
				{
					iTween.RotateTo(HeliMesh.gameObject, iTween.Hash("z", -20, "time", 2, "easetype",iTween.EaseType.easeOutExpo,"islocal", true));
				transform.Rotate(0, Mathf.Lerp(0, .6f, Time.time), 0);
				}
				else
				if(!Input.GetKey(KeyCode.Q)&&!Input.GetKey(KeyCode.E))
				iTween.RotateTo(HeliMesh.gameObject, iTween.Hash("z", 0,"time", 2, "easetype",iTween.EaseType.easeOutExpo,"islocal", true));
				
				if(Input.GetKey(KeyCode.W))
				{
						// Pitch uses a gentler ease over 1.7 s. Forward speed, like the turn,
						// settles at a constant 0.6 units per frame after the first second.
						iTween.RotateTo(HeliObject.gameObject, iTween.Hash("x", 20, "time", 1.7f, "easetype", iTween.EaseType.easeInOutQuad,"islocal", true));
					transform.Translate(0,0, Mathf.Lerp(0, .6f, Time.time));
				}else
				if(Input.GetKey(KeyCode.S))
				{
						iTween.RotateTo(HeliObject.gameObject, iTween.Hash("x", -20, "time", 1.7f, "easetype", iTween.EaseType.easeInOutQuad,"islocal", true));
					transform.Translate(0,0, Mathf.Lerp(0, -.4f, Time.time));
				}
				else
					iTween.RotateTo(HeliObject.gameObject, iTween.Hash("x", 0, "time", 2.0f, "easetype", iTween.EaseType.easeInOutQuad,"islocal", true));
			
				if(Input.GetKey(KeyCode.Q))
				{
					iTween.RotateTo(HeliMesh.gameObject, iTween.Hash("z", 20, "time", 2, "easetype", iTween.EaseType.easeOutExpo,"islocal", true));
					// The sideways step settles at 0.09 units per frame. It reuses the same ±20
					// degree roll targets as turning.
					transform.Translate( Mathf.Lerp(0, -.09f, Time.time),0,0);
				}
				
				else
				if(Input.GetKey(KeyCode.E))
				{
					iTween.RotateTo(HeliMesh.gameObject, iTween.Hash("z", -20, "time", 2, "easetype",iTween.EaseType.easeOutExpo,"islocal", true));
					transform.Translate( Mathf.Lerp(0, .09f, Time.time),0,0);
				}
				
							
			}
		
			else
		{
			// In the idle state both tilts return to zero linearly over 1.6 s, not with the eased
			// curves used while flying.
			iTween.RotateTo(HeliMesh.gameObject, iTween.Hash("z", 0, "time", 1.6f, "easetype",iTween.EaseType.linear,"islocal", true));
			iTween.RotateTo(HeliObject.gameObject, iTween.Hash("x", 0, "time", 1.6f, "easetype", iTween.EaseType.linear,"islocal", true));
			
		}
				
				
				
	}
}//class of HeliScript

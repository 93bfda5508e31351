/*
 * Copies the player's world position onto this object every frame, leaving its rotation untouched.
 */
using UnityEngine;

public class HudCameraPositioning : MonoBehaviour {
	
	public GameObject player;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = player.transform.position;
	}
}//class of HudCameraPositioning

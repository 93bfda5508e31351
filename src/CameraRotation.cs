using UnityEngine;

/// <summary>
/// Empty; attaching it changes nothing.
/// </summary>
public class CameraRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}

using UnityEngine;

// A touch button: raises TouchDown_Click_Event with its object when a finger or the mouse goes down on its collider.
public class DialogButton : MonoBehaviour {
	public event System.Action<GameObject> TouchDown_Click_Event;
	public float px, py, pz;

	void Awake () {
		Vector3 s = transform.localScale;
		px = s.x; py = s.y; pz = s.z;
	}

	void OnMouseDown () {
		if (TouchDown_Click_Event != null) TouchDown_Click_Event(gameObject);
	}

	public void ResetButton () {
		transform.localScale = new Vector3(px, py, pz);
	}

	public void SetActive (bool isActive) {
		gameObject.SetActive(isActive);
	}
}

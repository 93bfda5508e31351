/*
 * Turns HUD touches into actions each frame. A touch that begins over the fire button fires once,
 * and one that begins over the zoom button flips zoomHold; each remembers its finger until that
 * finger lifts. A moving finger on neither button counts as a look drag, which during Tutorial(8)
 * sets TUTORIAL_TAG to 9. Start must fetch PlayerGUI and FPSPlayer first.
 */
using UnityEngine;

// Reads touches on the HUD's fire and zoom buttons (on the Player object, beside PlayerGUI and FPSPlayer).
public class InputControl : MonoBehaviour {
	/// <summary>
	/// -1 means that no finger holds the button.
	/// </summary>
	public int fireFingerIndex = -1, scopeZoomHandlerFingerIndex = -1;
	public bool zoomHold;
	public Camera hudCamera;

	PlayerGUI gui;
	FPSPlayer player;

	void Start () {
		gui = GetComponent<PlayerGUI> ();
		player = GetComponent<FPSPlayer> ();
	}

	void Update () {
		for (int i = 0; i < Input.touchCount; i++) {
			Touch t = Input.GetTouch (i);
			if (t.phase == TouchPhase.Began) {
				if (On (gui.FireButton, t)) {
					fireFingerIndex = t.fingerId;
					player.Fire ();
				} else if (On (gui.ZoomButton, t)) {
					scopeZoomHandlerFingerIndex = t.fingerId;
					zoomHold = !zoomHold;
					if (GamePlay.Tutorial (9))
						gui.ButtonClickEventsForTutorial ();
				}
			} else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {
				// Resetting these lets a later drag by a reused finger id count as a look drag.
				if (t.fingerId == fireFingerIndex)
					fireFingerIndex = -1;
				if (t.fingerId == scopeZoomHandlerFingerIndex)
					scopeZoomHandlerFingerIndex = -1;
			} else if (t.phase == TouchPhase.Moved && t.fingerId != fireFingerIndex && t.fingerId != scopeZoomHandlerFingerIndex
				&& GamePlay.Running () && GamePlay.Tutorial (8)) {
				// The first look drag of the tutorial.
				gui.TouchDragTutorialComplete ();
				GameConstants.TUTORIAL_TAG = 9;
			}
		}
	}

	/// <summary>
	/// True only when the button exists, is active, and is the first thing the HUD camera's ray
	/// through the touch hits.
	/// </summary>
	bool On (GameObject button, Touch t) {
		RaycastHit hit;
		return button && button.activeInHierarchy
			&& Physics.Raycast (hudCamera.ScreenPointToRay (new Vector3 (t.position.x, t.position.y, 0)), out hit)
			&& hit.transform == button.transform;
	}
}

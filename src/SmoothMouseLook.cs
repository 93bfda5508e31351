/*
 * Each LateUpdate clamps rotationX and rotationY to the first Constraint and turns the object by
 * them. ResetRotationAngles reads both angles back from a rotation, wrapped into -180..180.
 */
using UnityEngine;
using System;

// Turns its camera by rotationX (yaw) and rotationY (pitch), which TouchScriptNavy adds to.
public class SmoothMouseLook : MonoBehaviour {
	[Serializable]
	public class Constraint {
		public float minX = -60, maxX = 60, minY = -30, maxY = 30;
	}
	public float rotationX, rotationY;
	public Constraint[] constraint = { new Constraint () };

	void LateUpdate () {
		Constraint c = constraint[0];
		rotationX = Mathf.Clamp (rotationX, c.minX, c.maxX);
		rotationY = Mathf.Clamp (rotationY, c.minY, c.maxY);
		// Pitch is negated, so a positive rotationY tilts the view up.
		transform.localRotation = Quaternion.Euler (-rotationY, rotationX, 0);
	}

	public void ResetRotationAngles (Quaternion rotation) {
		Vector3 e = rotation.eulerAngles;
		rotationX = Wrap (e.y);
		// Example: an x angle of 350 wraps to -10, which gives rotationY 10.
		rotationY = -Wrap (e.x);
	}

	static float Wrap (float a) {
		a %= 360;
		return a > 180 ? a - 360 : a < -180 ? a + 360 : a;
	}
}

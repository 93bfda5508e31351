// Stand-in for the Unity engine (host, not rebuilt): Camera, a perspective view (local +Z forward) over Screen.width x Screen.height.
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;

		// The first enabled camera on an active object tagged MainCamera.
		public static Camera main {
			get { foreach (Camera c in Engine.Live<Camera>()) if (c.en && c.tag == "MainCamera") return c; return null; }
		}

		// Pixels per unit at depth 1.
		float F { get { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		// x, y pixels (origin bottom left), z the depth along forward.
		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = F / (l.z == 0 ? 1e-6f : l.z);
			return new Vector3(Screen.width / 2f + l.x * f, Screen.height / 2f + l.y * f, l.z);
		}
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			float f = position.z / F;
			return transform.position + transform.rotation * new Vector3((position.x - Screen.width / 2f) * f, (position.y - Screen.height / 2f) * f, position.z);
		}
		// From the camera's position through that pixel.
		public Ray ScreenPointToRay (Vector3 position) {
			return new Ray(transform.position, transform.rotation * new Vector3((position.x - Screen.width / 2f) / F, (position.y - Screen.height / 2f) / F, 1));
		}
		public Ray ViewportPointToRay (Vector3 position) {
			return ScreenPointToRay(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
		}
	}
}

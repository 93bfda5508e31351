// Stand-in for the Unity engine (host, not rebuilt): Plane, a unit normal and a distance from the origin.
namespace UnityEngine {
	public struct Plane {
		public Vector3 normal;
		public float distance;
		public Plane (Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }

		public void SetNormalAndPosition (Vector3 inNormal, Vector3 inPoint) { this = new Plane(inNormal, inPoint); }

		// False when the ray is parallel (enter 0) or the plane lies behind it (enter negative).
		public bool Raycast (Ray ray, out float enter) {
			float vdot = Vector3.Dot(ray.direction, normal), ndot = -Vector3.Dot(ray.origin, normal) - distance;
			if (Mathf.Approximately(vdot, 0)) { enter = 0; return false; }
			enter = ndot / vdot;
			return enter > 0;
		}
	}
}

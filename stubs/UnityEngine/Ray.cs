// Stand-in for the Unity engine (host, not rebuilt): Ray, an origin and a unit direction.
namespace UnityEngine {
	public struct Ray {
		Vector3 o, d;
		public Ray (Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }

		public Vector3 origin { get { return o; } }
		public Vector3 direction { get { return d; } }
		public Vector3 GetPoint (float distance) { return o + d * distance; }

		public override string ToString () { return "Origin: " + o + ", Dir: " + d; }
	}
}

// Stand-in for the Unity engine (host, not rebuilt): Transform, the position/rotation/scale hierarchy.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform par;
		internal readonly List<Transform> kids = new List<Transform>();

		internal Transform () {}

		// Setting the parent keeps the world position and rotation (and about the scale).
		public Transform parent {
			get { return par; }
			set {
				if ((object)value == par) return;
				for (Transform q = value; q != null; q = q.par) if (q == this) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				bool was = go.activeInHierarchy;
				if (par != null) par.kids.Remove(this);
				par = value;
				if (value != null) value.kids.Add(this);
				position = p; rotation = r;
				ls = value == null ? s : Div(s, value.lossyScale);
				if (was != go.activeInHierarchy) Engine.Activate(go, !was);
			}
		}
		public Transform root { get { Transform t = this; while (t.par != null) t = t.par; return t; } }
		public int childCount { get { return kids.Count; } }
		public Transform GetChild (int index) { return kids[index]; }
		/// <summary>
		/// Only a direct child with this exact name matches here, while Unity's Find and FindChild
		/// also accept a path such as a/b.
		/// </summary>
		public Transform FindChild (string name) { return kids.Find(k => k.name == name); }

		public Vector3 position {
			get { return par == null ? lp : par.TransformPoint(lp); }
			set { lp = par == null ? value : par.InverseTransformPoint(value); }
		}
		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion rotation {
			get { return par == null ? lr : par.rotation * lr; }
			set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 lossyScale { get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		// Self space.
		public void Translate (Vector3 translation) { position += TransformDirection(translation); }
		public void Translate (float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate (Vector3 eulerAngles) { lr = lr * Quaternion.Euler(eulerAngles); }
		public void Rotate (float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void LookAt (Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt (Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt (Vector3 worldPosition, Vector3 worldUp) {
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
		}

		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }
		public Vector3 TransformPoint (Vector3 p) {
			Vector3 v = lp + lr * Vector3.Scale(ls, p);
			return par == null ? v : par.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint (Vector3 p) {
			Vector3 q = par == null ? p : par.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(lr) * (q - lp), ls);
		}
		// A vector (rotated and scaled, not moved) to world space and back.
		internal Vector3 Vec (Vector3 v) { Vector3 w = lr * Vector3.Scale(ls, v); return par == null ? w : par.Vec(w); }
		internal Vector3 InvVec (Vector3 v) { return Div(Quaternion.Inverse(lr) * (par == null ? v : par.InvVec(v)), ls); }
		static Vector3 Div (Vector3 a, Vector3 b) { return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z); }
	}
}

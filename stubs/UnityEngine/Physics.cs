// Stand-in for the Unity engine (host, not rebuilt): Physics queries, colliders, rigidbodies (moved by velocity) and contacts.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct RaycastHit {
		public Collider collider;
		public Vector3 normal;
		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public class Collision {
		public readonly Collider collider;
		public Collision (Collider other) { collider = other; }
	}

	// No gravity and no collision response: a non-kinematic body only moves by its velocity.
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic, useGravity = true;
		internal Vector3 moved;
	}

	public class Collider : Component {
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody {
			get { for (Transform t = transform; t != null; t = t.par) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r) return r; } return null; }
		}
		// A hit nearer than best (unit direction d; no hit from inside).
		internal virtual bool Cast (Vector3 o, Vector3 d, ref RaycastHit h, ref float best) { return false; }
		internal virtual void Bounds (out Vector3 lo, out Vector3 hi) { lo = hi = transform.position; }
		internal bool Hit (Vector3 o, Vector3 d, float t, Vector3 n, ref RaycastHit h, ref float best) {
			if (t < 0 || t > best) return false;
			best = t;
			h = new RaycastHit { collider = this, normal = n };
			return true;
		}
	}

	// An oriented box: the transform's world TRS applied to center and size.
	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
		internal override bool Cast (Vector3 o, Vector3 d, ref RaycastHit h, ref float best) {
			Vector3 lo = transform.InverseTransformPoint(o) - center, ld = transform.InvVec(d);
			float[] O = { lo.x, lo.y, lo.z }, D = { ld.x, ld.y, ld.z }, E = { size.x / 2, size.y / 2, size.z / 2 };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(D[i]) < 1e-12f) { if (Math.Abs(O[i]) > E[i]) return false; continue; }
				float a = (-E[i] - O[i]) / D[i], b = (E[i] - O[i]) / D[i];
				if (a > b) { float s = a; a = b; b = s; }
				if (a > near) { near = a; axis = i; }
				if (b < far) far = b;
			}
			if (near > far || near < 0) return false;
			Vector3[] ax = { Vector3.right, Vector3.up, Vector3.forward };
			Vector3 n = Vector3.Cross(transform.Vec(ax[(axis + 1) % 3]), transform.Vec(ax[(axis + 2) % 3])).normalized;
			return Hit(o, d, near, Vector3.Dot(n, d) > 0 ? -n : n, ref h, ref best);
		}
		internal override void Bounds (out Vector3 lo, out Vector3 hi) {
			lo = hi = transform.TransformPoint(center - size / 2);
			for (int i = 1; i < 8; i++) {
				Vector3 p = transform.TransformPoint(center + Vector3.Scale(size, new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f)));
				Physics.Grow(ref lo, ref hi, p, p);
			}
		}
	}

	// Radius scaled by the largest axis of the lossy scale.
	public class SphereCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;
		float R { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		internal override bool Cast (Vector3 o, Vector3 d, ref RaycastHit h, ref float best) {
			Vector3 c = transform.TransformPoint(center), oc = o - c;
			float r = R, b = Vector3.Dot(oc, d), q = oc.sqrMagnitude - r * r, disc = b * b - q;
			if (q <= 0 || disc < 0) return false;
			float t = -b - (float)Math.Sqrt(disc);
			return Hit(o, d, t, (o + d * t - c).normalized, ref h, ref best);
		}
		internal override void Bounds (out Vector3 lo, out Vector3 hi) {
			Vector3 c = transform.TransformPoint(center), e = Vector3.one * R;
			lo = c - e; hi = c + e;
		}
	}

	public static class Physics {
		static HashSet<long> touching = new HashSet<long>();
		static readonly HashSet<int> ignored = new HashSet<int>();

		public static bool Raycast (Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity); }
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance); }
		// The nearest enabled collider of an active object (triggers too; layer 2, Ignore Raycast, skipped).
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			bool any = false;
			foreach (Collider c in Colliders()) if (c.go.layer != 2 && c.Cast(origin, d, ref hitInfo, ref maxDistance)) any = true;
			return any;
		}

		public static void IgnoreLayerCollision (int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static void IgnoreLayerCollision (int layer1, int layer2, bool ignore) {
			int k = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
			if (ignore) ignored.Add(k); else ignored.Remove(k);
		}

		static List<Collider> Colliders () { return Engine.Live<Collider>().FindAll(c => c.enabled); }
		internal static void Grow (ref Vector3 lo, ref Vector3 hi, Vector3 a, Vector3 b) {
			lo = new Vector3(Math.Min(lo.x, Math.Min(a.x, b.x)), Math.Min(lo.y, Math.Min(a.y, b.y)), Math.Min(lo.z, Math.Min(a.z, b.z)));
			hi = new Vector3(Math.Max(hi.x, Math.Max(a.x, b.x)), Math.Max(hi.y, Math.Max(a.y, b.y)), Math.Max(hi.z, Math.Max(a.z, b.z)));
		}
		internal static void Clear () { touching.Clear(); ignored.Clear(); }

		// Moves bodies, then sends OnTriggerEnter / OnCollisionEnter for pairs that start to overlap (world boxes, swept for moved bodies).
		internal static void Step () {
			foreach (Rigidbody r in Engine.Live<Rigidbody>()) {
				r.moved = r.isKinematic ? Vector3.zero : r.velocity * Time.deltaTime;
				if (!r.isKinematic) r.transform.position += r.moved;
			}
			List<Collider> cs = Colliders();
			int n = cs.Count;
			var lo = new Vector3[n]; var hi = new Vector3[n]; var rb = new Rigidbody[n];
			for (int i = 0; i < n; i++) {
				cs[i].Bounds(out lo[i], out hi[i]);
				rb[i] = cs[i].attachedRigidbody;
				if (rb[i] != null) Grow(ref lo[i], ref hi[i], lo[i] - rb[i].moved, hi[i] - rb[i].moved);
			}
			var now = new HashSet<long>();
			var enter = new List<Collider[]>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++) {
					// Any two colliders on different bodies can pair here, even if neither has a
					// Rigidbody. Unity sends trigger and collision messages only when at least one
					// of the pair has a Rigidbody.
					if (ReferenceEquals(rb[i], rb[j]) || ignored.Contains(Math.Min(cs[i].go.layer, cs[j].go.layer) * 32 + Math.Max(cs[i].go.layer, cs[j].go.layer))) continue;
					// Overlap is tested on world axis-aligned bounds only. Rotated boxes and
					// spheres can therefore report contact before their shapes meet, while Unity
					// tests the actual shapes.
					if (lo[i].x > hi[j].x || lo[j].x > hi[i].x || lo[i].y > hi[j].y || lo[j].y > hi[i].y || lo[i].z > hi[j].z || lo[j].z > hi[i].z) continue;
					int a = cs[i].GetInstanceID(), b = cs[j].GetInstanceID();
					long k = (long)Math.Min(a, b) << 32 | (uint)Math.Max(a, b);
					now.Add(k);
					if (!touching.Contains(k)) enter.Add(new[] { cs[i], cs[j] });
				}
			touching = now;
			foreach (Collider[] p in enter) {
				if (p[0].isTrigger || p[1].isTrigger) { p[0].go.SendMessage("OnTriggerEnter", p[1]); p[1].go.SendMessage("OnTriggerEnter", p[0]); }
				else { p[0].go.SendMessage("OnCollisionEnter", new Collision(p[1])); p[1].go.SendMessage("OnCollisionEnter", new Collision(p[0])); }
			}
		}
	}
}

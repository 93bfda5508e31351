// Stand-in for the Unity engine (host, not rebuilt): Object, null once destroyed; Destroy, DontDestroyOnLoad, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int lastId;
		int id = ++lastId;
		internal bool destroyed;

		public virtual string name { get; set; }
		public int GetInstanceID () { return id; }
		public override bool Equals (object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode () { return id; }
		public override string ToString () { return name + " (" + GetType().Name + ")"; }

		public static implicit operator bool (Object o) { return (object)o != null && !o.destroyed; }
		public static bool operator == (Object a, Object b) {
			if ((object)a == null) return !b;
			if ((object)b == null) return !a;
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }

		// At the end of the frame, or after t seconds of game time.
		public static void Destroy (Object o) { Destroy(o, 0); }
		public static void Destroy (Object o, float t) { if (o) Engine.destroys.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

		public static void DontDestroyOnLoad (Object o) {
			GameObject g = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
			if (g) g.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate (Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

		static Object Clone (Object o, bool place, Vector3 pos, Quaternion rot) {
			if (!o) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
			if (src == null) {
				Object c = (Object)o.MemberwiseClone();
				c.id = ++lastId; c.name = o.name + "(Clone)";
				return c;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var comps = new List<Component>();
			GameObject g = CopyTree(src, null, map, comps);
			foreach (Component c in comps) {
				Component d = (Component)map[c];
				// Every instance field, private ones included, is copied, and delegates are
				// cleared. Unity copies only serialized fields and leaves the others at their
				// initial values. References into the copied tree are pointed at the copies.
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(d, typeof(Delegate).IsAssignableFrom(f.FieldType) ? null : Map(f.GetValue(c), map));
				if (c is Behaviour) ((Behaviour)d).en = ((Behaviour)c).en;
				d.OnCloned();
			}
			Transform tr = g.transform;
			tr.position = place ? pos : src.transform.position;
			tr.rotation = place ? rot : src.transform.rotation;
			g.name = src.name + "(Clone)";
			if (g.activeSelf) Engine.Activate(g, true);
			return o is GameObject ? g : (Object)map[o];
		}

		static GameObject CopyTree (GameObject s, Transform parent, Dictionary<object, object> map, List<Component> comps) {
			var g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
			g.self = s.self;
			Transform t = g.transform, st = s.transform;
			map[s] = g; map[st] = t;
			if (parent != null) { t.par = parent; parent.kids.Add(t); }
			t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
			foreach (Component c in s.comps)
				if (!(c is Transform)) { map[c] = g.AddRaw(c.GetType()); comps.Add(c); }
			foreach (Transform k in st.kids) CopyTree(k.gameObject, t, map, comps);
			return g;
		}

		// Arrays and lists are copied element by element; references into the original point to the copy.
		static object Map (object v, Dictionary<object, object> map) {
			object r;
			if (v == null || v is Delegate) return null;
			if (map.TryGetValue(v, out r)) return r;
			Array a = v as Array;
			if (a != null && a.Rank == 1) {
				Array b = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue(Map(a.GetValue(i), map), i);
				return b;
			}
			Type t = v.GetType();
			if (v is ArrayList || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) l.Add(Map(e, map));
				return l;
			}
			// Any other object is shared with the original, including a plain serializable class
			// that Unity would copy by value.
			return v;
		}
	}
}

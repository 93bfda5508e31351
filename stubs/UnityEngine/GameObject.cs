// Stand-in for the Unity engine (host, not rebuilt): GameObject, its components, activation, look-ups and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, asset, keep;
		readonly Transform tr;

		public GameObject (string name) {
			this.name = name;
			tr = new Transform { go = this };
			comps.Add(tr);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		string t = "Untagged";
		// An empty tag is in no project's tag list: setting it throws, as in the engine.
		public string tag { get { return t; } set { if (string.IsNullOrEmpty(value)) throw new Exception("Tag: " + value + " is not defined."); t = value; } }
		/// <summary>
		/// The stub keeps any value; Unity accepts only layers 0 to 31 and logs an error for any
		/// other.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (tr.par == null || tr.par.go.activeInHierarchy); } }
		internal bool live { get { return !destroyed && activeInHierarchy && !tr.root.go.asset; } }

		public void SetActive (bool value) {
			if (self == value) return;
			bool was = activeInHierarchy;
			self = value;
			if (was != activeInHierarchy) Engine.Activate(this, value);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent (Type t) {
			Component c = AddRaw(t);
			if (!Engine.Building && live) Engine.Wake(c);
			return c;
		}
		internal Component AddRaw (Type t) {
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = this;
			comps.Add(c);
			return c;
		}

		public T GetComponent<T> () { foreach (Component c in comps) if (c is T) return (T)(object)c; return default(T); }
		public Component GetComponent (string type) { foreach (Component c in comps) if (c.GetType().Name == type) return c; return null; }
		public T[] GetComponents<T> () { return Kids(typeof(T), false, false).ConvertAll(c => (T)(object)c).ToArray(); }
		public T[] GetComponentsInChildren<T> () { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { return Kids(typeof(T), includeInactive, true).ConvertAll(c => (T)(object)c).ToArray(); }
		public Component[] GetComponentsInChildren (Type t, bool includeInactive) { return Kids(t, includeInactive, true).ToArray(); }
		List<Component> Kids (Type t, bool all, bool deep) {
			var l = new List<Component>();
			foreach (GameObject g in deep ? Engine.Hier(this) : new List<GameObject> { this })
				if (all || !deep || g.activeInHierarchy) foreach (Component c in g.comps) if (t.IsInstanceOfType(c)) l.Add(c);
			return l;
		}

		// Calls the method (public or private, 0 or 1 parameter) on every MonoBehaviour; no receiver, nothing.
		public void SendMessage (string methodName) { SendMessage(methodName, null); }
		/// <summary>
		/// Unity's default option, RequireReceiver, logs an error when no method receives the
		/// message; the stub stays silent.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (Component c in comps.ToArray()) if (c is MonoBehaviour && !c.destroyed) Engine.Call((MonoBehaviour)c, methodName, value);
		}

		// Active objects only.
		public static GameObject Find (string name) { foreach (GameObject g in Engine.objects) if (g.name == name && g.activeInHierarchy) return g; return null; }
		/// <summary>
		/// In this stub an undefined tag gives null; Unity throws for it.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { foreach (GameObject g in Engine.objects) if (g.tag == tag && g.activeInHierarchy) return g; return null; }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}
}

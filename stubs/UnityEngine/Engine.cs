// Stand-in for the Unity engine (host, not rebuilt): the host's loop: scenes, frames, lifecycle messages, script errors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static readonly ReadOnlyCollection<GameObject> view = objects.AsReadOnly();
		static int pendingLoad = -1;
		static bool inFrame, loading;

		// Script exceptions (and failed loads) since the last Reset.
		public static int Errors { get; private set; }
		// True while a scene's build action runs: Awake/OnEnable wait until it ends.
		public static bool Building { get; private set; }
		public static int Frame { get; private set; }
		// The scene's live objects in creation order (kept ones included, assets not).
		public static ReadOnlyCollection<GameObject> Objects { get { return view; } }

		public static void RegisterScene (string name, Action build) {
			int i = scenes.FindIndex(s => s.Key == name);
			if (i < 0) scenes.Add(new KeyValuePair<string, Action>(name, build));
			else scenes[i] = new KeyValuePair<string, Action>(name, build);
		}
		public static void LoadScene (string name) { int i = Index(name); if (i >= 0) { Load(i); Pending(); } }
		public static void Run (float seconds) { for (int n = Math.Max(1, Mathf.RoundToInt(seconds / Time.step)); n > 0; n--) Step(); }

		// Destroys everything at once without messages; scenes stay registered.
		public static void Reset () {
			foreach (GameObject g in objects.ToArray()) Kill(g, false);
			Resources.Clear();
			objects.Clear(); destroys.Clear(); Physics.Clear();
			pendingLoad = -1; Building = inFrame = loading = false; Frame = Errors = 0;
			Time.ResetAll(); Input.ResetAll(); Random.seed = 1;
			Application.loadedLevel = 0; Application.loadedLevelName = "";
			Application.platform = RuntimePlatform.Android; Application.internetReachability = NetworkReachability.NotReachable;
		}

		public static void Step () {
			inFrame = true;
			Frame++;
			try {
				bool any = true;
				while (any) {
					any = false;
					foreach (MonoBehaviour b in Behaviours())
						if (!b.started && b.on && !b.destroyed) { b.started = any = true; Call(b, "Start", null); }
				}
				// The stub runs FixedUpdate exactly once per frame, whatever the frame time; Unity
				// runs it zero or more times per frame to keep a fixed time step.
				Each("FixedUpdate");
				Physics.Step();
				if (Input.GetMouseButtonDown(0)) MouseDown();
				Each("Update");
				foreach (MonoBehaviour b in Behaviours())
					foreach (Coroutine c in b.cos.ToArray()) {
						if (!c.done && c.Ready) c.Run();
						if (c.done) b.cos.Remove(c);
					}
				foreach (Animation a in Live<Animation>()) if (a.en && !a.destroyed) a.Tick(Time.deltaTime);
				Each("LateUpdate");
				Time.Advance();
				Input.EndFrame();
				var due = destroys.FindAll(d => Time.time + 1e-4f >= d.Value);
				destroys.RemoveAll(d => Time.time + 1e-4f >= d.Value);
				foreach (var d in due) Kill(d.Key, true);
			} finally { inFrame = false; }
			Pending();
		}

		/// <summary>
		/// The stub sends only OnMouseDown; Unity also sends OnMouseUp, OnMouseDrag, OnMouseEnter,
		/// OnMouseExit and the other mouse messages.
		/// </summary>
		static void MouseDown () {
			foreach (Camera c in Live<Camera>().Where(c => c.en).OrderByDescending(c => c.depth)) {
				RaycastHit h;
				if (Physics.Raycast(c.ScreenPointToRay(Input.mousePosition), out h, c.farClipPlane)) { h.collider.gameObject.SendMessage("OnMouseDown"); return; }
			}
		}

		static void Each (string m) { foreach (MonoBehaviour b in Behaviours()) if (b.started && b.on && !b.destroyed) Call(b, m, null); }
		static List<MonoBehaviour> Behaviours () { return Live<MonoBehaviour>(); }
		// Components of type T on active scene objects, in creation order (a snapshot).
		internal static List<T> Live<T> () where T : Component {
			var l = new List<T>();
			foreach (GameObject g in objects) if (g.activeInHierarchy) foreach (Component c in g.comps) if (c is T) l.Add((T)c);
			return l;
		}
		internal static List<GameObject> Hier (GameObject g) { var l = new List<GameObject>(); Hier(g, l); return l; }
		static void Hier (GameObject g, List<GameObject> l) { l.Add(g); foreach (Transform t in g.transform.kids) Hier(t.go, l); }

		internal static void RequestLoad (int i) {
			if (i < 0 || i >= scenes.Count) { Fail("Level " + i + " couldn't be loaded: not registered."); return; }
			pendingLoad = i;
			if (!inFrame && !loading) Pending();
		}
		static void Pending () { while (pendingLoad >= 0) { int i = pendingLoad; pendingLoad = -1; Load(i); } }
		internal static int Index (string name) {
			int i = scenes.FindIndex(s => s.Key == name);
			if (i < 0) Fail("Level '" + name + "' couldn't be loaded: not registered.");
			return i;
		}
		static void Load (int i) {
			loading = true;
			try { Build(i); } finally { loading = false; }
		}
		static void Build (int i) {
			foreach (GameObject g in objects.ToArray()) if (!g.destroyed && g.transform.par == null && !g.keep) Kill(g, true);
			Application.loadedLevel = i;
			Application.loadedLevelName = scenes[i].Key;
			Time.LevelLoaded();
			Building = true;
			try { scenes[i].Value(); } catch (Exception x) { Error(x); } finally { Building = false; }
			foreach (GameObject g in objects.ToArray()) foreach (Component c in g.comps.ToArray()) Wake(c);
		}

		// Awake the first time, then OnEnable, for a component whose object is active.
		internal static void Wake (Component c) {
			if (c.destroyed || !c.go.live) return;
			if (!c.awoken) { c.awoken = true; c.Msg("Awake", null); }
			if (!c.on && c.En && !c.destroyed && c.go.live) { c.on = true; c.Msg("OnEnable", null); }
		}
		// The object (and children) became active or inactive in the hierarchy.
		internal static void Activate (GameObject g, bool active) {
			if (active && Building) return;
			foreach (GameObject x in Hier(g))
				foreach (Component c in x.comps.ToArray()) {
					if (active) { Wake(c); continue; }
					if (c.on) { c.on = false; c.Msg("OnDisable", null); }
					if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
				}
		}
		internal static void Kill (Object o, bool messages) {
			if (!o) return;
			GameObject g = o as GameObject;
			Component k = o as Component;
			if (g != null) {
				List<GameObject> all = Hier(g);
				if (messages) {
					foreach (GameObject x in all) foreach (Component c in x.comps.ToArray()) if (c.on) { c.on = false; c.Msg("OnDisable", null); }
					foreach (GameObject x in all) foreach (Component c in x.comps.ToArray()) if (c.awoken && !c.destroyed) c.Msg("OnDestroy", null);
				}
				if (g.transform.par != null) g.transform.par.kids.Remove(g.transform);
				foreach (GameObject x in all) {
					x.destroyed = true;
					foreach (Component c in x.comps) { c.destroyed = true; if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines(); }
				}
				objects.RemoveAll(x => x.destroyed);
			} else if (k != null) {
				if (k is Transform) { Fail("Destroying the transform component is not allowed."); return; }
				if (messages) {
					if (k.on) { k.on = false; k.Msg("OnDisable", null); }
					if (k.awoken) k.Msg("OnDestroy", null);
				}
				k.go.comps.Remove(k);
				k.destroyed = true;
				if (k is MonoBehaviour) ((MonoBehaviour)k).StopAllCoroutines();
			} else o.destroyed = true;
		}

		// Messages by reflection: the first method of that name (public or private, 0 or 1 parameter), derived classes first.
		static MethodInfo Method (Type t, string n) {
			Dictionary<string, MethodInfo> d;
			MethodInfo m = null;
			if (!methods.TryGetValue(t, out d)) methods[t] = d = new Dictionary<string, MethodInfo>();
			if (d.TryGetValue(n, out m)) return m;
			for (Type b = t; m == null && b != typeof(MonoBehaviour); b = b.BaseType)
				m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == n && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
			return d[n] = m;
		}
		internal static void Call (MonoBehaviour b, string n, object arg) {
			MethodInfo m = Method(b.GetType(), n);
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			try {
				IEnumerator e = m.Invoke(b, ps.Length == 0 ? null : new[] { Arg(arg, ps[0].ParameterType) }) as IEnumerator;
				if (e != null && !b.destroyed) b.StartCoroutine(e);
			} catch (Exception x) { Error(x is TargetInvocationException && x.InnerException != null ? x.InnerException : x); }
		}
		// An AnimationEvent gives its int, float or string parameter as the method takes it.
		static object Arg (object a, Type t) {
			AnimationEvent ev = a as AnimationEvent;
			if (ev != null && t != typeof(AnimationEvent))
				a = t == typeof(int) ? ev.intParameter : t == typeof(float) ? ev.floatParameter : t == typeof(string) ? (object)ev.stringParameter : null;
			if (a != null && !t.IsInstanceOfType(a)) try { a = Convert.ChangeType(a, t); } catch (Exception) { a = null; }
			return a == null && t.IsValueType ? Activator.CreateInstance(t) : a;
		}

		internal static void Error (Exception x) { Errors++; Debug.LogError("Script error: " + x); }
		internal static void Fail (string message) { Errors++; Debug.LogError(message); }
	}
}

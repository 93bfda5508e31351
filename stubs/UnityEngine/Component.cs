// Stand-in for the Unity engine (host, not rebuilt): Component, Behaviour (enabled) and MonoBehaviour (messages, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject go;
		internal bool awoken, on; // Awake sent; OnEnable sent (and no OnDisable since)

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		/// <summary>
		/// Read-only in this stub; in Unity a component's tag can also be set.
		/// </summary>
		public string tag { get { return go.tag; } }

		public T GetComponent<T> () { return go.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T> () { return go.GetComponentsInChildren<T>(false); }
		public Component[] GetComponentsInChildren (Type t) { return go.GetComponentsInChildren(t, false); }

		public AudioSource audio { get { return go.audio; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public Animation animation { get { return go.animation; } }

		internal virtual bool En { get { return true; } }
		// Engine messages (Awake, OnEnable, OnDisable, OnDestroy) to built-in components.
		internal virtual void Msg (string m, object arg) {}
		internal virtual void OnCloned () {}
	}

	public class Behaviour : Component {
		internal bool en = true;
		public bool enabled {
			get { return en; }
			set {
				if (en == value) return;
				en = value;
				if (!awoken || !go.live) return;
				if (value && !on) { on = true; Msg("OnEnable", null); }
				else if (!value && on) { on = false; Msg("OnDisable", null); }
			}
		}
		internal override bool En { get { return en; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal readonly List<Coroutine> cos = new List<Coroutine>();

		internal override void Msg (string m, object arg) { Engine.Call(this, m, arg); }

		public Coroutine StartCoroutine (IEnumerator routine) {
			if (!go.activeInHierarchy) { Engine.Fail("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); return null; }
			var c = new Coroutine();
			c.st.Push(routine);
			cos.Add(c);
			c.Run();
			if (c.done) cos.Remove(c);
			return c;
		}
		public void StopAllCoroutines () { foreach (Coroutine c in cos) c.done = true; cos.Clear(); }
	}

	public class YieldInstruction {}

	// Waits that long in game time.
	public sealed class WaitForSeconds : YieldInstruction {
		internal float s;
		public WaitForSeconds (float seconds) { s = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal readonly Stack<IEnumerator> st = new Stack<IEnumerator>();
		internal bool done;
		int frame;
		float until;
		Coroutine wait;

		internal bool Ready { get { return Engine.Frame > frame && (wait != null ? wait.done : Time.time + 1e-4f >= until); } }

		// Runs until the next yield that waits (a nested IEnumerator runs first, to its end).
		internal void Run () {
			while (!done) {
				IEnumerator e = st.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception x) { Engine.Error(x); done = true; return; }
				if (done) return;
				if (!more) { st.Pop(); done = st.Count == 0; continue; }
				object y = e.Current;
				if (y is IEnumerator) { st.Push((IEnumerator)y); continue; }
				frame = Engine.Frame;
				wait = y as Coroutine;
				until = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).s : 0;
				return;
			}
		}
	}
}

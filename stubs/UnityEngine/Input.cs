// Stand-in for the Unity engine (host, not rebuilt): Input, keys, mouse and touches that the host presses.
using System.Collections.Generic;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>
	/// Has only fingerId, phase and position; Unity's Touch also carries deltaPosition, deltaTime,
	/// tapCount and more.
	/// </summary>
	public struct Touch {
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// Only a few keys are defined here; Unity's enum has many more.
	/// </summary>
	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		LeftShift = 304, LeftControl = 306,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly List<Touch> touches = new List<Touch>();
		static bool mouseHeld, mouseDown, mouseUp;
		static int mouseFinger = -1;

		/// <summary>
		/// A writable field in this stub; in Unity, mousePosition is a read-only property.
		/// </summary>
		public static Vector3 mousePosition;

		public static bool GetKey (KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown (KeyCode k) { return down.Contains(k); }
		public static bool GetKeyUp (KeyCode k) { return up.Contains(k); }
		/// <summary>
		/// Only button 0 is ever reported in this stub; Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButton (int b) { return b == 0 && mouseHeld; }
		public static bool GetMouseButtonDown (int b) { return b == 0 && mouseDown; }
		public static bool GetMouseButtonUp (int b) { return b == 0 && mouseUp; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int i) { return touches[i]; }

		// Host: keys.
		public static void PressKey (KeyCode k) { if (held.Add(k)) down.Add(k); }
		public static void ReleaseKey (KeyCode k) { if (held.Remove(k)) up.Add(k); }

		// Host: touches. The first finger down (while no other is) also drives the mouse, as on a phone.
		public static void BeginTouch (int fingerId, Vector2 pos) {
			int i = Find(fingerId);
			Touch t = new Touch { fingerId = fingerId, phase = TouchPhase.Began, position = pos };
			if (i < 0) touches.Add(t); else touches[i] = t;
			if (mouseFinger < 0) { mouseFinger = fingerId; mousePosition = pos; mouseDown = mouseHeld = true; }
		}
		public static void MoveTouch (int fingerId, Vector2 pos) {
			int i = Find(fingerId);
			if (i < 0) return;
			Touch t = touches[i];
			t.position = pos;
			if (t.phase != TouchPhase.Began) t.phase = TouchPhase.Moved;
			touches[i] = t;
			if (fingerId == mouseFinger) mousePosition = pos;
		}
		public static void EndTouch (int fingerId) {
			int i = Find(fingerId);
			if (i < 0) return;
			Touch t = touches[i];
			t.phase = TouchPhase.Ended;
			touches[i] = t;
			if (fingerId == mouseFinger) { mouseFinger = -1; mouseHeld = false; mouseUp = true; }
		}
		static int Find (int fingerId) { return touches.FindIndex(t => t.fingerId == fingerId); }

		// Host: the end of each frame clears one-frame flags and settles touches.
		public static void EndFrame () {
			down.Clear(); up.Clear(); mouseDown = mouseUp = false;
			touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touches.Count; i++) {
				Touch t = touches[i];
				t.phase = TouchPhase.Stationary;
				touches[i] = t;
			}
		}
		public static void ResetAll () {
			held.Clear(); down.Clear(); up.Clear(); touches.Clear();
			mouseHeld = mouseDown = mouseUp = false; mouseFinger = -1; mousePosition = Vector3.zero;
		}
	}
}

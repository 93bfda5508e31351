// Stand-in for the Unity engine (host, not rebuilt): Animation, named clips that run in game time (no loop) and send their events.
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class AnimationEvent {
		public float time, floatParameter;
		public int intParameter;
		public string functionName, stringParameter;
	}

	public class AnimationClip : Object {
		public float length;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent (AnimationEvent evt) { events.Insert(events.FindLastIndex(e => e.time <= evt.time) + 1, evt); }
	}

	public sealed class AnimationState {
		public string name;
		public AnimationClip clip;
		public float time, speed = 1;
		public float length { get { return clip != null ? clip.length : 0; } }
		internal bool playing;
		internal int next;
	}

	public class Animation : Behaviour {
		public AnimationClip clip;
		public bool playAutomatically = true;
		List<AnimationState> states = new List<AnimationState>();
		bool autoPlayed;

		public void AddClip (AnimationClip clip, string newName) {
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = clip });
		}
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public bool isPlaying { get { return states.Exists(s => s.playing); } }
		public bool IsPlaying (string name) { AnimationState s = this[name]; return s != null && s.playing; }

		// Starts that clip from 0 and stops the others.
		public bool Play () {
			if (clip == null) return false;
			if (!states.Exists(s => s.clip == clip)) AddClip(clip, clip.name);
			return Begin(states.Find(s => s.clip == clip));
		}
		/// <summary>
		/// The stub ignores fadeLength: the named state starts at once and all others stop, whereas
		/// Unity blends between them over that time.
		/// </summary>
		public void CrossFade (string animation, float fadeLength) { Begin(this[animation]); }
		public void Stop () { foreach (AnimationState s in states) { s.playing = false; s.time = 0; } }
		bool Begin (AnimationState s) {
			if (s == null) return false;
			Stop();
			s.playing = true; s.next = 0;
			return true;
		}

		internal override void Msg (string m, object arg) {
			if (m == "OnEnable" && playAutomatically && !autoPlayed) { autoPlayed = true; Play(); }
		}
		internal override void OnCloned () {
			states = states.ConvertAll(s => new AnimationState { name = s.name, clip = s.clip, speed = s.speed });
			autoPlayed = false;
		}
		// Each event whose time is passed goes once per play to the object (SendMessage); the clip stops at its length.
		internal void Tick (float dt) {
			foreach (AnimationState s in states.ToArray()) {
				if (!s.playing) continue;
				s.time += dt * s.speed;
				List<AnimationEvent> ev = s.clip != null ? s.clip.events : new List<AnimationEvent>();
				while (s.playing && s.next < ev.Count && ev[s.next].time <= s.time) { AnimationEvent e = ev[s.next++]; go.SendMessage(e.functionName, e); }
				if (s.playing && s.time >= s.length) { s.playing = false; s.time = 0; }
			}
		}
	}
}

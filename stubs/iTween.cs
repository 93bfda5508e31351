// Stand-in for the iTween tween library (outside code): each tween is an iTween component on its target, run in its Update and destroyed when done.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInExpo, easeOutExpo, easeInBack, easeOutElastic }
	public enum LoopType { none, loop, pingPong }
	public enum RestrictAxis { X, Y }
	enum Kind { Move, Scale, Rotate, Fade, Value, PunchScale, PunchRotation }

	Kind kind;
	Hashtable args;
	/// <summary>
	/// The stub defaults to linear, while iTween's default ease type is easeOutExpo.
	/// </summary>
	EaseType ease = EaseType.linear;
	LoopType loop = LoopType.none;
	float time = 1, delay, run, fromV, toV;
	bool ignoreTimeScale, local, begun;
	Vector3 from, to;
	Renderer[] rends;
	float[] fromAlpha;

	public static Hashtable Hash (params object[] a) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < a.Length; i += 2) h[a[i]] = a[i + 1];
		return h;
	}
	public static void MoveTo (GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void RotateTo (GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
	public static void FadeTo (GameObject target, Hashtable args) { Launch(target, args, Kind.Fade); }
	public static void ValueTo (GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }
	public static void PunchScale (GameObject target, Hashtable args) { Launch(target, args, Kind.PunchScale); }
	public static void PunchRotation (GameObject target, Hashtable args) { Launch(target, args, Kind.PunchRotation); }

	// A new tween replaces a running one of the same kind on the object (one still in its delay stays);
	// a call with the same arguments as the running one (a script's Update calling it each frame) is dropped.
	static void Launch (GameObject target, Hashtable args, Kind kind) {
		foreach (iTween old in target.GetComponents<iTween>()) {
			if (old.kind != kind || !old.begun) continue;
			if (old.args.Count == args.Count && args.Keys.Cast<object>().All(k => old.args.Contains(k) && Equals(old.args[k], args[k]))) return;
			old.enabled = false; Destroy(old);
		}
		iTween t = target.AddComponent<iTween>();
		t.args = args; t.kind = kind;
		if (args.Contains("time")) t.time = F(args["time"]);
		if (args.Contains("delay")) t.delay = F(args["delay"]);
		if (args["easetype"] is EaseType) t.ease = (EaseType)args["easetype"];
		if (args["looptype"] is LoopType) t.loop = (LoopType)args["looptype"];
		t.ignoreTimeScale = args["ignoretimescale"] is bool && (bool)args["ignoretimescale"];
		t.local = args["islocal"] is bool && (bool)args["islocal"];
	}

	static float F (object o) { return Convert.ToSingle(o); }
	float Axis (string key, float def) { return args.Contains(key) ? F(args[key]) : def; }

	// Reads the start values once the delay is over.
	void Begin () {
		Transform t = transform;
		switch (kind) {
		case Kind.Move: from = local ? t.localPosition : t.position; break;
		case Kind.Rotate: from = local ? t.localEulerAngles : t.eulerAngles; break;
		case Kind.PunchRotation: from = t.localEulerAngles; break;
		// Only numbers are read here, while iTween's ValueTo also tweens Vector2, Vector3, Color
		// and Rect values.
		case Kind.Value: fromV = F(args["from"]); toV = F(args["to"]); break;
		case Kind.Fade:
			rends = gameObject.GetComponentsInChildren<Renderer>();
			fromAlpha = new float[rends.Length];
			for (int i = 0; i < rends.Length; i++) fromAlpha[i] = rends[i].material.color.a;
			toV = F(args.Contains("alpha") ? args["alpha"] : args["amount"]);
			break;
		default: from = t.localScale; break;
		}
		if (kind == Kind.PunchScale || kind == Kind.PunchRotation) to = new Vector3(Axis("x", 0), Axis("y", 0), Axis("z", 0));
		else if (kind != Kind.Fade && kind != Kind.Value) {
			// The target comes only from the x, y and z keys, plus scale for ScaleTo. The position
			// key of MoveTo and the rotation key of RotateTo, which iTween accepts, are ignored
			// here.
			to = kind == Kind.Scale && args["scale"] is Vector3 ? (Vector3)args["scale"] : from;
			to = new Vector3(Axis("x", to.x), Axis("y", to.y), Axis("z", to.z));
			if (kind == Kind.Rotate) to = from + new Vector3(Turn(from.x, to.x), Turn(from.y, to.y), Turn(from.z, to.z));
		}
		if (args.Contains("speed")) {
			float d = kind == Kind.Fade || kind == Kind.Value ? Mathf.Abs(toV - fromV) : (to - from).magnitude, s = F(args["speed"]);
			time = s > 0 ? d / s : 0;
		}
	}

	static float Turn (float a, float b) { return Mathf.Repeat(b - a + 180, 360) - 180; }

	void Update () {
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0) {
			delay -= dt;
			if (delay > 0) return;
			dt = -delay;
		}
		if (!begun) { begun = true; Begin(); }
		run += dt;
		float p = time > 0 ? run / time : 1;
		bool done = loop == LoopType.none && p >= 1;
		p = loop == LoopType.loop ? Mathf.Repeat(p, 1) : loop == LoopType.pingPong ? Mathf.PingPong(p, 1) : Mathf.Min(p, 1);
		Apply(p);
		if (done) Destroy(this);
	}

	void Apply (float p) {
		float e = Ease(ease, p), shake = Mathf.Sin(p * Mathf.PI * 6) * (1 - p);
		Transform t = transform;
		Vector3 v = from + (to - from) * e;
		switch (kind) {
		case Kind.Move: if (local) t.localPosition = v; else t.position = v; break;
		case Kind.Rotate: if (local) t.localEulerAngles = v; else t.eulerAngles = v; break;
		case Kind.Scale: t.localScale = v; break;
		case Kind.PunchScale: t.localScale = from + to * shake; break;
		case Kind.PunchRotation: t.localEulerAngles = from + to * shake; break;
		case Kind.Value:
			// The callback always goes to the tweened object, and onstart and oncomplete are never
			// sent. iTween honours onupdatetarget and those other callbacks.
			string method = args["onupdate"] as string;
			if (method != null) gameObject.SendMessage(method, fromV + (toV - fromV) * e);
			break;
		case Kind.Fade:
			for (int i = 0; i < rends.Length; i++) {
				if (!rends[i]) continue;
				Color c = rends[i].material.color;
				c.a = fromAlpha[i] + (toV - fromAlpha[i]) * e;
				rends[i].material.color = c;
			}
			break;
		}
	}

	static float Ease (EaseType e, float t) {
		switch (e) {
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeOutQuad: return t * (2 - t);
		case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		case EaseType.easeInExpo: return t <= 0 ? 0 : Mathf.Pow(2, 10 * (t - 1));
		case EaseType.easeOutExpo: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
		case EaseType.easeInBack: return t * t * (2.70158f * t - 1.70158f);
		case EaseType.easeOutElastic: return t <= 0 || t >= 1 ? t : Mathf.Pow(2, -10 * t) * Mathf.Sin((t * 10 - 0.75f) * 2 * Mathf.PI / 3) + 1;
		default: return t;
		}
	}

	public static void PutOnPath (GameObject target, Vector3[] path, float percent) {
		target.transform.position = PointOnPath(path, percent);
	}
	public static void PutOnPath (GameObject target, Vector3[] path, float percent, RestrictAxis axis) {
		Vector3 p = PointOnPath(path, percent), c = target.transform.position;
		if (axis == RestrictAxis.X) p.x = c.x; else if (axis == RestrictAxis.Y) p.y = c.y; else p.z = c.z;
		target.transform.position = p;
	}

	// A Catmull-Rom curve through every point; 0 is the first point, 1 the last.
	public static Vector3 PointOnPath (Vector3[] path, float percent) {
		int n = path.Length;
		if (n < 2) return n == 1 ? path[0] : Vector3.zero;
		float s = Mathf.Clamp01(percent) * (n - 1);
		int i = Mathf.Min((int)s, n - 2);
		float u = s - i;
		Vector3 a = i > 0 ? path[i - 1] : 2 * path[0] - path[1], b = path[i], c = path[i + 1];
		Vector3 d = i + 2 < n ? path[i + 2] : 2 * path[n - 1] - path[n - 2];
		return 0.5f * (2 * b + (c - a) * u + (2 * a - 5 * b + 4 * c - d) * (u * u) + (3 * b - a - 3 * c + d) * (u * u * u));
	}
}

using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: does the engine's part only. It registers the three scenes, loads the one its first
/// argument names, and turns typed commands (one a line) into a player's input between frames.
/// </summary>
public static class Program {

	public static void Main (string[] args) {
		Start(args);
		string line;
		while ((line = Console.ReadLine()) != null) {
			Command(line);
		}
	}

	/// <summary>
	/// Registers the scenes and loads the one named (default Loader). For Mission the next two
	/// arguments set the mission type and level, as the region selection screen would, and with the
	/// saved tutorial on the mission's tutorial starts (step 7), as the screens leading into it would.
	/// </summary>
	public static void Start (params string[] args) {
		Engine.RegisterScene("Loader", LoaderScene.Build);
		Engine.RegisterScene("MainMenu", MainMenuScene.Build);
		Engine.RegisterScene("Mission", MissionScene.Build);
		string scene = args.Length > 0 ? args[0] : "Loader";
		if (scene == "Mission" && args.Length > 2) {
			GameConstants.SELECTED_MISSION_TYPE = (GameConstants.MISSION_TYPE)Enum.Parse(typeof(GameConstants.MISSION_TYPE), args[1]);
			GameConstants.LEVEL_NO = int.Parse(args[2]);
		}
		if (scene == "Mission" && GameConstants.isTutorialEnabled()) {
			GameConstants.TUTORIAL_TAG = 7;
		}
		Engine.LoadScene(scene);
		// The first moments, before the player acts: the loads, the scripts' Start and the opening animations run.
		Engine.Run(1.2f);
	}

	public static void Command (string line) {
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return;
		}
		try {
			switch (w[0]) {
			case "wait": Engine.Run(Number(w[1])); break;
			case "tap": Tap(w[1]); break;
			case "drag": Drag(new Vector2(Number(w[1]), Number(w[2])), new Vector2(Number(w[3]), Number(w[4]))); break;
			case "key": Key(w[1], 0); break;
			case "hold": Key(w[1], Number(w[2])); break;
			case "look": Look(); break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
			Console.WriteLine("cannot run '" + line.Trim() + "': " + e.Message);
		}
	}

	static float Number (string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void Tap (string name) {
		GameObject target = new List<GameObject>(Engine.Objects).Find(o => o && o.activeInHierarchy && o.name == name);
		if (!target) {
			Console.WriteLine("no active object named " + name);
			return;
		}
		Vector3 point;
		if (!Reach(target, out point)) {
			Console.WriteLine("no camera shows " + name + " where a tap reaches it");
			return;
		}
		Input.BeginTouch(0, point);
		Engine.Step();
		Input.EndTouch(0);
		Engine.Step();
	}

	static void Drag (Vector2 from, Vector2 to) {
		Input.BeginTouch(0, from);
		Engine.Step();
		for (int i = 1; i <= 10; i++) {
			Input.MoveTouch(0, Vector2.Lerp(from, to, i / 10f));
			Engine.Step();
		}
		Input.EndTouch(0);
		Engine.Step();
	}

	static void Key (string name, float seconds) {
		KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), name);
		Input.PressKey(key);
		Engine.Run(Mathf.Max(seconds, Time.step));
		Input.ReleaseKey(key);
		Engine.Step();
	}

	/// <summary>
	/// Prints what a player sees: each active text, then each active object that a tap reaches.
	/// </summary>
	static void Look () {
		List<GameObject> objects = new List<GameObject>(Engine.Objects).FindAll(o => o && o.activeInHierarchy);
		foreach (GameObject o in objects) {
			TextMesh text = o.GetComponent<TextMesh>();
			if (text && text.text != null) {
				Console.WriteLine("text " + o.name + ": " + text.text.Replace("\n", " "));
			}
		}
		foreach (GameObject o in objects) {
			Vector3 point;
			if (o.GetComponent<Collider>() && Reach(o, out point)) {
				Console.WriteLine("tap " + o.name);
			}
		}
	}

	/// <summary>
	/// Where on the screen a tap lands on the object: the first camera (highest depth) whose ray
	/// through the object's screen point hits anything must hit that object.
	/// </summary>
	static bool Reach (GameObject target, out Vector3 point) {
		point = Vector3.zero;
		List<Camera> cameras = Cameras();
		foreach (Camera cam in cameras) {
			Vector3 p = cam.WorldToScreenPoint(target.transform.position);
			if (p.z <= 0 || p.x < 0 || p.y < 0 || p.x >= Screen.width || p.y >= Screen.height) {
				continue;
			}
			foreach (Camera first in cameras) {
				RaycastHit hit;
				if (Physics.Raycast(first.ScreenPointToRay(p), out hit)) {
					point = new Vector3(p.x, p.y, 0);
					for (Transform t = hit.transform; t != null; t = t.parent) {
						if (t == target.transform) {
							return true;
						}
					}
					return false;
				}
			}
		}
		return false;
	}

	static List<Camera> Cameras () {
		List<Camera> cameras = new List<Camera>();
		foreach (GameObject o in Engine.Objects) {
			Camera cam = o ? o.GetComponent<Camera>() : null;
			if (cam && cam.enabled && o.activeInHierarchy) {
				cameras.Add(cam);
			}
		}
		cameras.Sort((a, b) => b.depth.CompareTo(a.depth));
		return cameras;
	}
}

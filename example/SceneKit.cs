using UnityEngine;

/// <summary>
/// What a scene file would hold, made in code: objects under a parent, buttons, texts and cameras.
/// Art is blank: nothing is drawn.
/// </summary>
public static class SceneKit {

	public static GameObject Make (string name, Transform parent, float x, float y, float z) {
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	public static T Add<T> (string name, Transform parent, float x, float y, float z) where T : Component {
		return Make(name, parent, x, y, z).AddComponent<T>();
	}

	/// <summary>
	/// A tappable object: one box collider (the component itself, where it is one) the given size around its position.
	/// </summary>
	public static T Tappable<T> (string name, Transform parent, float x, float y, float width, float height) where T : Component {
		T c = Add<T>(name, parent, x, y, 0);
		(c as BoxCollider ?? c.gameObject.AddComponent<BoxCollider>()).size = new Vector3(width, height, 0.1f);
		return c;
	}

	public static DialogButton Button (string name, Transform parent, float x, float y) {
		return Tappable<DialogButton>(name, parent, x, y, 1.4f, 0.5f);
	}

	public static TextMesh Text (string name, Transform parent, float x, float y, string text) {
		TextMesh t = Add<TextMesh>(name, parent, x, y, 0);
		t.gameObject.AddComponent<MeshRenderer>();
		t.text = text;
		return t;
	}

	public static Camera Camera (string name, Vector3 position, float depth) {
		Camera cam = Add<Camera>(name, null, position.x, position.y, position.z);
		cam.depth = depth;
		return cam;
	}

	public static AudioSource Sound (string name, Transform parent) {
		AudioSource source = Add<AudioSource>(name, parent, 0, 0, 0);
		source.clip = new AudioClip();
		return source;
	}
}

// Stand-in for the iTween tween library's path component (outside code): named node lists, found by name while enabled.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour {
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();
	public float speed;
	public int[] areaIndexes = new int[0];
	static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	void OnEnable () { paths[pathName ?? ""] = this; }

	void OnDisable () {
		iTweenPath p;
		if (paths.TryGetValue(pathName ?? "", out p) && p == this) paths.Remove(pathName ?? "");
	}

	public bool isAreaIndexFound (int level) { return areaIndexes != null && Array.IndexOf(areaIndexes, level) >= 0; }

	public static Vector3[] GetPath (string name) {
		iTweenPath p;
		return name != null && paths.TryGetValue(name, out p) && p ? p.nodes.ToArray() : null;
	}
}

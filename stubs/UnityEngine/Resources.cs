// Stand-in for the Unity engine (host, not rebuilt): Resources, assets that the host registers under a path.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Resources {
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// Host: a GameObject (with its children) leaves the scene: never awakened, not found, kept across loads.
		public static void Register (string path, Object asset) {
			GameObject g = asset as GameObject;
			if (g != null) {
				Transform t = g.transform;
				if (t.par != null) { t.par.kids.Remove(t); t.par = null; }
				g.asset = true;
				foreach (GameObject x in Engine.Hier(g)) Engine.objects.Remove(x);
			}
			assets[path] = asset;
		}
		public static Object Load (string path) { Object o; return assets.TryGetValue(path, out o) && o ? o : null; }
		public static Object Load (string path, Type systemTypeInstance) { Object o = Load(path); return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null; }
		internal static void Clear () { foreach (Object o in assets.Values) Engine.Kill(o, false); assets.Clear(); }
	}
}

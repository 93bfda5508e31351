// Stand-in for the Unity engine (host, not rebuilt): PlayerPrefs, kept in memory and saved to a text file (FilePath).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public static class PlayerPrefs {
		static readonly CultureInfo inv = CultureInfo.InvariantCulture;
		static Dictionary<string, object> store;
		static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "SniperGame", "PlayerPrefs.txt");

		// Host: the file that Save writes and the first access reads; setting it reloads from there.
		public static string FilePath { get { return path; } set { path = value; store = null; } }

		// Host: forgets unsaved values and reads the file again on next access.
		public static void Reload () { store = null; }

		static Dictionary<string, object> Store {
			get {
				if (store != null) return store;
				store = new Dictionary<string, object>();
				if (!File.Exists(path)) return store;
				foreach (string line in File.ReadAllLines(path)) {
					string[] p = line.Split('\t');
					if (p.Length < 3) continue;
					string v = string.Join("\t", p, 2, p.Length - 2);
					int i; float f;
					if (p[1] == "i" && int.TryParse(v, NumberStyles.Integer, inv, out i)) store[p[0]] = i;
					else if (p[1] == "f" && float.TryParse(v, NumberStyles.Float, inv, out f)) store[p[0]] = f;
					else if (p[1] == "s") store[p[0]] = v;
				}
				return store;
			}
		}

		static T Get<T> (string key, T def) { object v; return Store.TryGetValue(key, out v) && v is T ? (T)v : def; }
		public static int GetInt (string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat (string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static void SetInt (string key, int value) { Store[key] = value; }
		public static void SetFloat (string key, float value) { Store[key] = value; }

		public static void Save () {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Store) {
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", inv) : Convert.ToString(kv.Value, inv);
				lines.Add(kv.Key + "\t" + t + "\t" + v.Replace("\n", " ").Replace("\r", " "));
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllLines(path, lines);
		}
	}
}

// Stand-in for the Unity engine (host, not rebuilt): Application, the platform, reachability and scene loading.
namespace UnityEngine {
	public static class Application {
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.NotReachable;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";

		// At the end of the current frame (at once outside a frame).
		public static void LoadLevel (string name) { int i = Engine.Index(name); if (i >= 0) Engine.RequestLoad(i); }
		public static void LoadLevel (int index) { Engine.RequestLoad(index); }
	}
}

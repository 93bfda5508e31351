// Stand-in for the Unity engine (host, not rebuilt): Screen, a fixed 960 x 640 display (the host may change it).
namespace UnityEngine {
	public static class Screen {
		public static int width = 960, height = 640;
	}
}

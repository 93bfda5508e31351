// Stand-in for the Unity engine (host, not rebuilt): Time, a fixed-step frame clock (game time = real step x timeScale).
namespace UnityEngine {
	public static class Time {
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1;

		// Host: real seconds per frame.
		public static float step = 0.02f;

		// Host: one frame.
		public static void Advance () {
			deltaTime = step * timeScale;
			time += deltaTime; timeSinceLevelLoad += deltaTime;
			unscaledDeltaTime = step;
			unscaledTime += step; realtimeSinceStartup += step;
			frameCount++;
		}
		public static void LevelLoaded () { timeSinceLevelLoad = 0; }
		public static void ResetAll () {
			time = deltaTime = unscaledTime = unscaledDeltaTime = timeSinceLevelLoad = realtimeSinceStartup = 0;
			frameCount = 0; timeScale = 1;
		}
	}
}

// Stand-in for the Unity engine (host, not rebuilt): Random, seeded with a fixed seed so a run repeats.
namespace UnityEngine {
	public static class Random {
		static int s = 1;
		static System.Random rng = new System.Random(1);

		// Setting it restarts the sequence (the host sets it on Engine.Reset).
		public static int seed { get { return s; } set { s = value; rng = new System.Random(value); } }

		public static int Range (int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range (float min, float max) { return min + (max - min) * value; }
		public static float value { get { return (float)(rng.Next(0, 0x1000001) / (double)0x1000000); } }
	}
}

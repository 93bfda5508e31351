// Stand-in for the Unity engine (host, not rebuilt): Debug, log lines on the console.
using System;

namespace UnityEngine {
	public static class Debug {
		public static void Log (object message) { Console.Out.WriteLine(message); }
		public static void LogError (object message) { Console.Out.WriteLine("Error: " + message); }
	}
}

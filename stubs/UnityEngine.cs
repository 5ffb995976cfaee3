// Stand-in for the Unity engine: only the members that MLog calls, so it builds and runs outside Unity.
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
	}

	public static class Time {
		static Stopwatch _sw = Stopwatch.StartNew();
		// Nothing renders frames here: the caller advances it.
		public static int frameCount;
		public static float realtimeSinceStartup {
			get {
				return (float)_sw.Elapsed.TotalSeconds;
			}
		}
	}

	public static class Application {
		public static bool isPlaying = true;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.WriteLine("Warning: " + message);
		}

		public static void LogWarning(object message, Object context) {
			Console.WriteLine("Warning: " + message + " (" + context + ")");
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}
	}

	public static class StackTraceUtility {
		// The first line is this method's own frame.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ExtractStackTrace() {
			return new StackTrace().ToString();
		}
	}
}

/*
 * Formats each message, keeps the last 40 formatted lines while the application is playing, and
 * writes to the Unity console only when logging is enabled. Turning logging on replays the kept
 * lines. Critical messages also go to an optional callback with a stack trace, even while console
 * output is off.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

namespace GodLib {
	public static class MLog {
		public static bool LogEnable {
			get {
				return _logEnable;
			}
			set {
				if (_logEnable != value) {
					_logEnable = value;
					if (_logEnable) {	// in case of true
						// Kept entries already carry their prefix and go to the console as they are.
						// Only the text is kept, so all replay as plain logs. The copy guards the loop
						// against a log handler that logs again.
						Queue<string> queueTemp = new Queue<string>(_QueueLog);
						foreach (string log in queueTemp) {
							Debug.Log(log);
						}
					}
				}
			}
		}

		const int _maxQueueCount = 40;
		static bool _logEnable = false;
		static bool _useFrameCount = true;

		static StringBuilder _sb = new StringBuilder();
		public static Queue<string> _QueueLog = new Queue<string>();
		public static CbWriteCriticalLog _cbWriteCriticalLog = null;

		static string MakeLog(object message) {
			_sb.Length = 0;
			if (_useFrameCount) {
				// Example: frame 120 at 3.5 seconds gives "[120:3.500] msg".
				_sb.AppendFormat("[{0}:{1:.000}] {2}", Time.frameCount, Time.realtimeSinceStartup, message);
			} else {
				_sb.Append(message);
			}
			// Outside play mode the line is only returned, not kept.
			if (Application.isPlaying) {
				// When the queue is full, the oldest line is dropped first, so it never holds more
				// than 40.
				if (_QueueLog.Count >= _maxQueueCount) {
					_QueueLog.Dequeue();
				}

				_QueueLog.Enqueue(_sb.ToString());
			}
			return _sb.ToString();
		}

		public static void Log(object message) {
			string log = MakeLog(message);

			// The line is kept before this check, so enabling logging later still shows it.
			if (! LogEnable)
				return;

			Debug.Log(log);
		}

		public static void LogError(object message) {
			string log = MakeLog(message);

			if (! LogEnable)
				return;

			Debug.LogError(log);
		}

		public static void LogWarning(object message) {
			string log = MakeLog(message);

			if (! LogEnable)
				return;

			Debug.LogWarning(log);
		}

		public static void LogWarning(object message, UnityEngine.Object context) {
			string log = MakeLog(message);

			if (! LogEnable)
				return;

			Debug.LogWarning(log, context);
		}
		
		public static void LogCritical(object message) {
			string log = MakeLog(message);
			string stackTrace = StackTraceUtility.ExtractStackTrace();
			// Drops the first line of the trace. With no newline, IndexOf gives -1, and the whole
			// trace is kept.
			stackTrace = stackTrace.Substring(stackTrace.IndexOf("\n") + 1);

			if (_cbWriteCriticalLog != null)
				_cbWriteCriticalLog(log, stackTrace);

			if (! LogEnable)
				return;

			Debug.LogError(log);
		}

		public delegate void CbWriteCriticalLog(string log, string stackTrace);
	}
}

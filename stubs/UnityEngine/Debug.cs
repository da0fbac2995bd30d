// Stand-in for the Unity engine's Debug: prints each message and keeps it, so tests can read
// what the game logged.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum LogType { Log, Warning, Error }

	public static class Debug
	{
		public static readonly List<KeyValuePair<LogType, string>> Logs = new List<KeyValuePair<LogType, string>>();

		public static void Log(object message) { Keep(LogType.Log, message); }
		public static void LogWarning(object message) { Keep(LogType.Warning, message); }
		public static void LogError(object message) { Keep(LogType.Error, message); }
		public static void LogException(Exception exception) { Keep(LogType.Error, exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace); }

		static void Keep(LogType type, object message)
		{
			string _text = message == null ? "Null" : message.ToString();
			Logs.Add(new KeyValuePair<LogType, string>(type, _text));
			Console.WriteLine((type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : "Error: ") + _text);
		}
	}
}

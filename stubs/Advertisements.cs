// Stand-in for the engine's ads service (UnityEngine.Advertisements): supported on Android, ready
// once initialized; Show plays a stand-in ad (it prints that it did) and reports it finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
		public bool pause;
	}

	public static class Advertisement
	{
		static bool _initialized;

		public static bool isSupported { get { return Application.platform == RuntimePlatform.Android; } }

		public static void Initialize(string appId) { _initialized = true; }

		public static bool isReady(string zoneId) { return _initialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			Console.WriteLine("[ad] stand-in ad played (" + (zoneId ?? "default") + ")");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}

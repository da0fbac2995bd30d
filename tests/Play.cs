// Drives the game as the player program does, with game time stepped by hand.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	/// <summary>A new run of the player on an empty save; the data server is down unless one is named.</summary>
	public static void Fresh(string server = "http://127.0.0.1:9/")
	{
		Engine.Reset();
		PlayerPrefs.FilePath = null; // no file: an empty save
		Debug.Logs.Clear();
		AudioSource.played.Clear();
		Application.platform = RuntimePlatform.Android;
		Scenes.Register(server);
	}

	/// <summary>A fresh install played to Main (Install, Login, Intro, Main) and its start-up done.</summary>
	public static void ToMain()
	{
		Fresh();
		Engine.LoadScene("Install");
		Until(() => Engine.sceneName == "Login", 10);
		Wait(0.1f);
		Click("Bn_Start");
		Until(() => Engine.sceneName == "Main", 10);
		Wait(3);
	}

	public static void Wait(float seconds) { Engine.Run(seconds); }

	/// <summary>Steps frames until the condition holds, failing after the given game time.</summary>
	public static void Until(Func<bool> done, float seconds, bool realTime = false)
	{
		for (int i = 0; i * Time.deltaTime < seconds; i++)
		{
			if (done()) return;
			if (realTime) System.Threading.Thread.Sleep(20);
			Engine.Step();
		}
		Assert.True(done(), "timed out");
	}

	public static GameObject Find(string path)
	{
		GameObject g = GameObject.Find(path);
		Assert.True(g != null, "no active " + path);
		return g;
	}

	/// <summary>A tap, then a frame, as the player program takes one command a frame.</summary>
	public static void Click(string path)
	{
		Assert.True(UICamera.Tap(Find(path)), path + " can't be tapped");
		Engine.Step();
	}

	public static void Hold(string path, float seconds)
	{
		GameObject g = Find(path);
		Assert.True(UICamera.Press(g, true), path + " can't be pressed");
		Wait(seconds);
		UICamera.Press(g, false);
	}

	public static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }

	public static bool Logged(string text) { return Debug.Logs.Any(l => l.Value.Contains(text)); }

	public static void NoErrors()
	{
		Assert.Empty(Debug.Logs.Where(l => l.Key != LogType.Log).Select(l => l.Value));
	}
}

// Stand-in for the Unity engine's value types and static services that the scripts use:
// Vector3, Quaternion, Color, Mathf, Random, Time, Screen, Input, Application, SceneManager.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		// Unity applies the angles in Z, X, Y order.
		public static Quaternion Euler(Vector3 e)
		{
			double _d = Math.PI / 360.0;
			double cx = Math.Cos(e.x * _d), sx = Math.Sin(e.x * _d), cy = Math.Cos(e.y * _d), sy = Math.Sin(e.y * _d), cz = Math.Cos(e.z * _d), sz = Math.Sin(e.z * _d);
			return new Quaternion
			{
				x = (float)(sx * cy * cz + cx * sy * sz),
				y = (float)(cx * sy * cz - sx * cy * sz),
				z = (float)(cx * cy * sz - sx * sy * cz),
				w = (float)(cx * cy * cz + sx * sy * sz),
			};
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Clamp01(float v) { return v < 0f ? 0f : v > 1f ? 1f : v; }
	}

	public static class Random
	{
		static System.Random _random = new System.Random();
		public static void InitState(int seed) { _random = new System.Random(seed); }
		// The maximum is left out.
		public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }
		// Both ends are in.
		public static float Range(float min, float max) { return min + (float)(_random.Next(0, 16777217) / 16777216.0 * (max - min)); }
	}

	public static class Time
	{
		/// <summary>
		/// Always 0.02 in this stub, whatever time a frame takes; in Unity it is the measured
		/// duration of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Only stored here, whereas in Unity setting it to NeverSleep keeps the device's screen
		/// from dimming.
		/// </summary>
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		static bool _queuedEscape, _escapeUp;
		public static Vector3 mousePosition;

		public static bool GetKeyUp(KeyCode key) { return key == KeyCode.Escape && _escapeUp; }

		/// <summary>The player's back key: GetKeyUp(Escape) is true in the next frame.</summary>
		public static void PressBack() { _queuedEscape = true; }

		internal static void NextFrame() { _escapeUp = _queuedEscape; _queuedEscape = false; }
		internal static void Clear() { _queuedEscape = _escapeUp = false; mousePosition = new Vector3(); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public enum SystemLanguage
	{
		English, Korean, Japanese, Spanish, Italian, German, French, Portuguese, ChineseTraditional, ChineseSimplified,
		Russian, Finnish, Czech, Unknown
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>What the player program does when the game quits.</summary>
		public static Action quitting;

		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "en": return SystemLanguage.English;
					case "ko": return SystemLanguage.Korean;
					case "ja": return SystemLanguage.Japanese;
					case "es": return SystemLanguage.Spanish;
					case "it": return SystemLanguage.Italian;
					case "de": return SystemLanguage.German;
					case "fr": return SystemLanguage.French;
					case "pt": return SystemLanguage.Portuguese;
					case "zh": return CultureInfo.CurrentUICulture.Name.Contains("Hant") || CultureInfo.CurrentUICulture.Name.EndsWith("TW") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
					case "ru": return SystemLanguage.Russian;
					case "fi": return SystemLanguage.Finnish;
					case "cs": return SystemLanguage.Czech;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		/// <summary>
		/// Unlike Unity, whose Quit ends the player, this stub only logs and runs the quitting
		/// action, and the program goes on unless that action stops it.
		/// </summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			if (quitting != null) quitting();
		}

		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.RequestLoad(sceneName); }
	}
}

namespace UnityEngine.UI
{
	// Stand-in so that `using UnityEngine.UI;` resolves; the scripts use none of its types.
	internal static class Namespace { }
}

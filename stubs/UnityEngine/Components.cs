// Stand-in for the Unity engine's built-in components and assets. Those that need a renderer or
// a sound device are placeholders: Camera (aspect, ScreenToWorldPoint), Animator (Play keeps the
// state name), AudioSource (Play prints the clip's name), AudioClip (a name), TextMesh (text),
// TextAsset (text). BoxCollider is a box for taps and triggers.
using System;

namespace UnityEngine
{
	public class Collider : Behaviour { }

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);
		public bool isTrigger;

		// The box in the world: its middle and its half size.
		internal void Box(out Vector3 middle, out Vector3 half)
		{
			transform.World(out Vector3 p, out Vector3 s);
			middle = p + center;
			half = new Vector3(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f, Math.Abs(size.z * s.z) / 2f);
		}
	}

	public class Camera : Behaviour
	{
		public float aspect = 0.5625f;
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class Animator : Behaviour
	{
		public string state = "";
		public void Play(string stateName) { state = stateName; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool playOnAwake = true;

		/// <summary>The clips played so far, for tests to read.</summary>
		public static readonly System.Collections.Generic.List<string> played = new System.Collections.Generic.List<string>();

		public void Play()
		{
			played.Add(clip == null ? "(none)" : clip.name);
			Console.WriteLine("[sound] " + (clip == null ? "(none)" : clip.name) + (loop ? " (loop)" : ""));
		}

		internal override void OnEngineEnable() { if (playOnAwake && clip != null) Play(); }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
	}
}

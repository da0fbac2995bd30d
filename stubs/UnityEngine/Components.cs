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

		internal bool Overlaps(BoxCollider o)
		{
			Vector3 a = transform.position + center, b = o.transform.position + o.center;
			Vector3 sa = transform.lossyScale, sb = o.transform.lossyScale;
			return Near(a.x, b.x, size.x * sa.x, o.size.x * sb.x) && Near(a.y, b.y, size.y * sa.y, o.size.y * sb.y) && Near(a.z, b.z, size.z * sa.z, o.size.z * sb.z);
		}

		static bool Near(float a, float b, float sizeA, float sizeB) { return Math.Abs(a - b) * 2f <= Math.Abs(sizeA) + Math.Abs(sizeB); }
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

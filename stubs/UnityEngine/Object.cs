// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour): only the members the game's scripts call, plus what the player
// program needs to build scenes. The frame loop, scenes and coroutines are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool _destroyed;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }

		// As in the engine, a destroyed object compares equal to null.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object u ? this == u : IsNull(this) && o == null; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject _source = original is Component c ? c.gameObject : (GameObject)(Object)original;
			GameObject _copy = Engine.Copy(_source);
			if (original is Component oc) return (T)(Object)_copy._components[_source._components.IndexOf(oc)];
			return (T)(Object)_copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			// Unlike Unity, where destroying a Component removes only that component, this stub
			// destroys the whole GameObject the component is on.
			GameObject _go = obj is Component c ? c.gameObject : obj as GameObject;
			if (_go != null) Engine.QueueDestroy(_go, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject _go = target is Component c ? c.gameObject : (GameObject)target;
			_go.transform.root.gameObject._dontDestroy = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool _activeSelf = true;
		internal bool _isPrefab;
		internal bool _dontDestroy;
		internal readonly List<Component> _components = new List<Component>();
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		// Joins the current scene (or, while a prefab is being made, that prefab).
		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			_isPrefab = prefab;
			transform = new Transform();
			Attach(transform);
			Engine.Register(this);
		}

		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get { return !_destroyed && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool _was = activeInHierarchy;
			_activeSelf = value;
			Engine.ActiveChanged(this, _was);
		}

		internal void Attach(Component c)
		{
			c._gameObject = this;
			c._seq = Engine.NextSeq();
			_components.Add(c);
			Engine.Track(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return _components.FirstOrDefault(c => type.IsInstanceOfType(c)); }

		public T GetComponentInChildren<T>()
		{
			// This stub returns this object's own component even when the object is inactive,
			// while Unity's GetComponentInChildren returns a component only from an active
			// GameObject and would give null here.
			Component c = GetComponent(typeof(T));
			if (c != null) return (T)(object)c;
			foreach (Transform t in transform._children)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				T r = t.gameObject.GetComponentInChildren<T>();
				if (r != null) return r;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, Engine.NoValue); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value); }

		// An active object of that name in the scene; "A/B" names B under A, as the engine does.
		public static GameObject Find(string name) { return Engine.Find(name); }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag gives an empty array here, unlike Unity, which throws for a tag not
			// defined in the tag manager.
			return Engine.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;
		internal int _seq;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		internal bool _awoken;
		internal bool _started;
		internal bool _startQueued;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				Engine.EnabledChanged(this);
			}
		}

		// What the engine's own components do when they become enabled and active.
		internal virtual void OnEngineEnable() { }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal double _resumeAt;
		internal int _resumeFrame;
		internal AsyncOperation _waitOp;
		internal bool _done;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}

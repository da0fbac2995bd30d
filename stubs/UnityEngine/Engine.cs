// Stand-in for the Unity engine's player loop: object life cycle (Awake, OnEnable, Start,
// Update, FixedUpdate, OnDestroy), coroutines, SendMessage, Instantiate, Destroy, scene loading,
// fixed-step time and trigger colliders. The player program registers scenes built in code and
// steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Simulates the engine's player loop for scenes built in code. New or activated behaviours get
	/// Awake and OnEnable at once, with Start queued for the next Step. Each Step runs queued
	/// Starts, FixedUpdate, trigger checks, Update and coroutines. At the end of the frame it kills
	/// objects whose Destroy time has come and does any pending scene load, which finishes the
	/// AsyncOperation that RequestLoad returned.
	/// </summary>
	public static class Engine
	{
		internal static readonly object NoValue = new object();
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static readonly List<GameObject> _all = new List<GameObject>();
		// Scripts with Update or FixedUpdate, and colliders: what each frame looks at.
		static readonly List<Behaviour> _ticking = new List<Behaviour>();
		static readonly List<BoxCollider> _colliders = new List<BoxCollider>();
		static readonly List<Behaviour> _startQueue = new List<Behaviour>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<GameObject, double>> _destroyQueue = new List<KeyValuePair<GameObject, double>>();
		static readonly HashSet<(BoxCollider, BoxCollider)> _overlaps = new HashSet<(BoxCollider, BoxCollider)>();
		static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo[]> _methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static int _seq;
		static bool _building;
		static string _pendingScene;
		static AsyncOperation _pendingOp;

		public static int frameCount { get; private set; }
		public static double time { get; private set; }
		public static string sceneName { get; private set; }

		internal static int NextSeq() { return ++_seq; }
		internal static IEnumerable<GameObject> Live() { return _all.Where(g => !g._isPrefab && !g._destroyed); }

		/// <summary>Registers a scene, built in code, under the name the scripts load.</summary>
		public static void RegisterScene(string name, Action build) { _scenes[name] = build; }

		/// <summary>A prefab: outside the scene, seen by no Find and no callback, for Instantiate to copy.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, true); }

		/// <summary>Forgets every object, coroutine and scene state (a new run of the player).</summary>
		public static void Reset()
		{
			foreach (GameObject g in _all.ToList()) Kill(g);
			_all.Clear(); _ticking.Clear(); _colliders.Clear(); _startQueue.Clear(); _coroutines.Clear(); _destroyQueue.Clear(); _overlaps.Clear();
			_pendingScene = null; _pendingOp = null; sceneName = null;
			frameCount = 0; time = 0;
			Input.Clear();
		}

		/// <summary>Loads a scene at once (the player program's first scene).</summary>
		public static void LoadScene(string name) { DoLoad(name); }

		internal static AsyncOperation RequestLoad(string name)
		{
			_pendingScene = name;
			_pendingOp = new AsyncOperation();
			return _pendingOp;
		}

		/// <summary>Runs one frame of Time.deltaTime game time.</summary>
		public static void Step()
		{
			frameCount++;
			time += Time.deltaTime;
			Input.NextFrame();
			RunStarts();
			// Unlike Unity, which runs FixedUpdate zero or more times per frame on its own fixed
			// timestep, this stub calls it exactly once per Step.
			foreach (Behaviour b in Running("FixedUpdate")) Call(b, "FixedUpdate");
			Triggers();
			foreach (Behaviour b in Running("Update")) Call(b, "Update");
			RunCoroutines();
			EndOfFrame();
		}

		/// <summary>Runs frames until the given game time has passed.</summary>
		public static void Run(float seconds)
		{
			int _frames = (int)Math.Round(seconds / Time.deltaTime);
			for (int i = 0; i < _frames; i++) Step();
		}

		internal static void Register(GameObject g) { _all.Add(g); }

		internal static void Track(Component c)
		{
			if (c is BoxCollider box) _colliders.Add(box);
			else if (c is Behaviour b && (Methods(b.GetType(), "Update").Length > 0 || Methods(b.GetType(), "FixedUpdate").Length > 0)) _ticking.Add(b);
		}

		static bool Reached(GameObject g) { return !g._isPrefab && !_building && g.activeInHierarchy; }

		internal static void ComponentAdded(Component c)
		{
			if (!Reached(c.gameObject)) return;
			if (c is Behaviour b) Wake(b);
		}

		internal static void ActiveChanged(GameObject g, bool wasActive)
		{
			if (g._isPrefab || _building) return;
			bool _now = g.activeInHierarchy;
			if (!wasActive && _now)
			{
				foreach (GameObject o in Tree(g).Where(o => o.activeInHierarchy).ToList())
					foreach (Behaviour b in o._components.OfType<Behaviour>().ToList()) Wake(b);
			}
			else if (wasActive && !_now)
			{
				HashSet<GameObject> _tree = new HashSet<GameObject>(Tree(g));
				foreach (Coroutine c in _coroutines) if (_tree.Contains(c._owner.gameObject)) c._done = true;
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b._enabled && Reached(b.gameObject)) Wake(b);
		}

		// Awake once, then OnEnable when enabled; Start is queued for the next frame.
		static void Wake(Behaviour b)
		{
			if (b._destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b._awoken)
			{
				b._awoken = true;
				Call(b, "Awake");
			}
			if (b._enabled && b.gameObject.activeInHierarchy && !b._destroyed)
			{
				Call(b, "OnEnable");
				b.OnEngineEnable();
				QueueStart(b);
			}
		}

		static void QueueStart(Behaviour b)
		{
			if (!b._started && !b._startQueued) { b._startQueued = true; _startQueue.Add(b); }
		}

		static void RunStarts()
		{
			List<Behaviour> _now = _startQueue.ToList();
			_startQueue.Clear();
			foreach (Behaviour b in _now)
			{
				b._startQueued = false;
				if (b._started || b._destroyed || !b._enabled || !b.gameObject.activeInHierarchy) continue;
				b._started = true;
				Call(b, "Start");
			}
		}

		static IEnumerable<Behaviour> Running(string method)
		{
			return _ticking.Where(b => Methods(b.GetType(), method).Length > 0).ToList()
				.Where(b => !b._destroyed && !b.gameObject._isPrefab && b._started && b._enabled && b.gameObject.activeInHierarchy);
		}

		internal static IEnumerable<GameObject> Tree(GameObject g)
		{
			yield return g;
			foreach (Transform t in g.transform._children.ToList())
				foreach (GameObject o in Tree(t.gameObject)) yield return o;
		}

		internal static MethodInfo[] Methods(Type type, string name)
		{
			if (_methodCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			List<MethodInfo> _list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				_list.AddRange(t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
			return _methodCache[(type, name)] = _list.ToArray();
		}

		// Calls a parameterless callback; one that returns IEnumerator starts as a coroutine.
		static void Call(Behaviour b, string method)
		{
			MethodInfo m = Methods(b.GetType(), method).FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m != null) Invoke(b, m, new object[0]);
		}

		static void Invoke(Component target, MethodInfo m, object[] args)
		{
			try
			{
				object _result = m.Invoke(target, args);
				if (_result is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
		}

		internal static void SendMessage(GameObject g, string name, object value) { Send(g, name, value, true); }

		/// <summary>An engine event sent to every active script that has the method (OnApplicationFocus).</summary>
		public static void Broadcast(string name, object value)
		{
			foreach (GameObject g in Live().Where(g => g.activeInHierarchy).ToList()) Send(g, name, value, false);
		}

		/// <summary>Every active object of the scene, in creation order, for the player program to show.</summary>
		public static List<GameObject> Objects() { return Live().Where(g => g.activeInHierarchy).ToList(); }

		/// <summary>Calls the named method on each script of an active object (NGUI and physics events need no receiver).</summary>
		public static bool Send(GameObject g, string name, object value, bool requireReceiver)
		{
			bool _received = false;
			if (g.activeInHierarchy)
			{
				foreach (MonoBehaviour mb in g._components.OfType<MonoBehaviour>().ToList())
				{
					MethodInfo[] _ms = Methods(mb.GetType(), name);
					if (_ms.Length == 0) continue;
					bool _hasValue = value != NoValue;
					MethodInfo m = _ms.FirstOrDefault(x => x.GetParameters().Length == (_hasValue ? 1 : 0)) ?? _ms[0];
					object[] _args = new object[0];
					if (m.GetParameters().Length == 1)
					{
						Type _pt = m.GetParameters()[0].ParameterType;
						object _v = _hasValue ? value : null;
						if (_v == null) _v = _pt.IsValueType ? Activator.CreateInstance(_pt) : null;
						else if (!_pt.IsInstanceOfType(_v) && _v is IConvertible) _v = Convert.ChangeType(_v, _pt);
						_args = new[] { _v };
					}
					_received = true;
					Invoke(mb, m, _args);
				}
			}
			if (!_received && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
			return _received;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { _owner = owner, _routine = routine };
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				c._done = true;
				return c;
			}
			_coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in _coroutines) if (ReferenceEquals(c._owner, owner)) c._done = true;
		}

		static void Advance(Coroutine c)
		{
			bool _more;
			try { _more = c._routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); _more = false; }
			if (!_more) { c._done = true; return; }
			object _y = c._routine.Current;
			c._waitOp = _y as AsyncOperation;
			c._resumeFrame = frameCount + 1;
			c._resumeAt = _y is WaitForSeconds w ? time + w._seconds : 0;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in _coroutines.ToList())
			{
				if (c._done) continue;
				if (c._owner._destroyed || !c._owner.gameObject.activeInHierarchy) { c._done = true; continue; }
				if (c._waitOp != null ? !c._waitOp.isDone : frameCount < c._resumeFrame || time < c._resumeAt - 1e-6) continue;
				Advance(c);
			}
			_coroutines.RemoveAll(c => c._done);
		}

		internal static void QueueDestroy(GameObject g, float t)
		{
			_destroyQueue.Add(new KeyValuePair<GameObject, double>(g, time + t));
		}

		static void EndOfFrame()
		{
			DestroyDue();
			if (_pendingScene != null)
			{
				string _name = _pendingScene;
				AsyncOperation _op = _pendingOp;
				_pendingScene = null;
				DoLoad(_name);
				_op.isDone = true;
			}
		}

		static void DestroyDue()
		{
			List<KeyValuePair<GameObject, double>> _due = _destroyQueue.Where(d => d.Value <= time + 1e-6).ToList();
			_destroyQueue.RemoveAll(d => d.Value <= time + 1e-6);
			foreach (KeyValuePair<GameObject, double> d in _due) Kill(d.Key);
			if (_due.Count > 0) Forget();
		}

		static void Kill(GameObject g)
		{
			if (g._destroyed) return;
			if (g.transform.parent != null) g.transform.parent._children.Remove(g.transform);
			foreach (GameObject o in Tree(g).ToList())
			{
				foreach (Behaviour b in o._components.OfType<Behaviour>().Where(b => b._awoken).ToList()) Call(b, "OnDestroy");
				o._destroyed = true;
				foreach (Component c in o._components) c._destroyed = true;
				_all.Remove(o);
			}
		}

		static void Forget()
		{
			_ticking.RemoveAll(b => b._destroyed);
			_colliders.RemoveAll(b => b._destroyed);
		}

		static void DoLoad(string name)
		{
			if (!_scenes.TryGetValue(name, out Action _build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
			foreach (GameObject g in _all.Where(g => g.transform.parent == null && !g._dontDestroy).ToList()) Kill(g);
			_destroyQueue.RemoveAll(d => d.Key._destroyed);
			_startQueue.RemoveAll(b => b._destroyed);
			Forget();
			Console.WriteLine("[scene] " + name);
			sceneName = name;
			_building = true;
			try { _build(); }
			finally { _building = false; }
			List<Behaviour> _fresh = Live().SelectMany(g => g._components).OfType<Behaviour>().Where(b => !b._awoken).OrderBy(b => b._seq).ToList();
			foreach (Behaviour b in _fresh) Wake(b);
			DestroyDue();
		}

		internal static GameObject Find(string path)
		{
			string[] _parts = path.Split('/');
			foreach (GameObject g in _all)
			{
				if (g._isPrefab || g._destroyed || g.name != _parts[_parts.Length - 1] || !g.activeInHierarchy) continue;
				Transform t = g.transform;
				bool _ok = true;
				for (int i = _parts.Length - 2; i >= 0 && _ok; i--)
				{
					t = t.parent;
					_ok = t != null && t.gameObject.name == _parts[i];
				}
				if (_ok) return g;
			}
			return null;
		}

		// Instantiate: copies the tree; references inside it point at the copies.
		internal static GameObject Copy(GameObject source)
		{
			Dictionary<Object, Object> _map = new Dictionary<Object, Object>();
			List<GameObject> _sources = Tree(source).ToList();
			bool _wasBuilding = _building;
			_building = true;
			foreach (GameObject s in _sources)
			{
				GameObject c = new GameObject(s == source ? s.name + "(Clone)" : s.name, false);
				c.tag = s.tag;
				c._activeSelf = s._activeSelf;
				_map[s] = c;
				_map[s.transform] = c.transform;
				foreach (Component sc in s._components.Skip(1))
				{
					Component cc = (Component)Activator.CreateInstance(sc.GetType(), true);
					c.Attach(cc);
					_map[sc] = cc;
				}
			}
			foreach (GameObject s in _sources)
			{
				GameObject c = (GameObject)_map[s];
				Transform st = s.transform, ct = c.transform;
				if (s != source) ct.SetParent((Transform)_map[st.parent]);
				ct.localPosition = st.localPosition;
				ct.localScale = st.localScale;
				ct.eulerAngles = st.eulerAngles;
				for (int i = 1; i < s._components.Count; i++)
				{
					Component sc = s._components[i], cc = c._components[i];
					if (sc is Behaviour sb) ((Behaviour)cc)._enabled = sb._enabled;
					// Unlike Unity's Instantiate, which copies only serialized fields, this copies
					// every instance field of each script, private ones included. References into
					// the copied tree are redirected to the copies.
					for (Type t = sc.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
							f.SetValue(cc, CopyValue(f.GetValue(sc), _map));
				}
			}
			_building = _wasBuilding;
			GameObject _root = (GameObject)_map[source];
			if (!_building)
				foreach (GameObject o in Tree(_root).Where(o => o.activeInHierarchy).ToList())
					foreach (Behaviour b in o._components.OfType<Behaviour>().ToList()) Wake(b);
			return _root;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
			if (v is Array a)
			{
				Array _copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) _copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return _copy;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList _copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) _copy.Add(CopyValue(x, map));
				return _copy;
			}
			return v;
		}

		// A trigger box gets OnTriggerEnter(other) when another collider's box starts to overlap it.
		static void Triggers()
		{
			List<BoxCollider> _boxes = _colliders.Where(b => b._enabled && !b._destroyed && !b.gameObject._isPrefab && b.gameObject.activeInHierarchy).ToList();
			HashSet<(BoxCollider, BoxCollider)> _now = new HashSet<(BoxCollider, BoxCollider)>();
			if (_boxes.Any(b => b.isTrigger))
			{
				Dictionary<BoxCollider, (Vector3, Vector3)> _world = new Dictionary<BoxCollider, (Vector3, Vector3)>();
				foreach (BoxCollider b in _boxes) { b.Box(out Vector3 m, out Vector3 h); _world[b] = (m, h); }
				foreach (BoxCollider t in _boxes.Where(b => b.isTrigger))
					foreach (BoxCollider o in _boxes)
						if (o.gameObject != t.gameObject && Overlap(_world[t], _world[o])) _now.Add((t, o));
			}
			// Unlike Unity, a trigger event here needs no Rigidbody on either object. Only the
			// trigger's own object gets OnTriggerEnter, while Unity also sends it to the other
			// collider's object. OnTriggerStay and OnTriggerExit are never sent.
			foreach ((BoxCollider, BoxCollider) p in _now)
				if (!_overlaps.Contains(p) && !p.Item1._destroyed && p.Item1.gameObject.activeInHierarchy)
					Send(p.Item1.gameObject, "OnTriggerEnter", p.Item2, false);
			_overlaps.Clear();
			_overlaps.UnionWith(_now);
		}

		static bool Overlap((Vector3, Vector3) a, (Vector3, Vector3) b)
		{
			return Math.Abs(a.Item1.x - b.Item1.x) <= a.Item2.x + b.Item2.x && Math.Abs(a.Item1.y - b.Item1.y) <= a.Item2.y + b.Item2.y && Math.Abs(a.Item1.z - b.Item1.z) <= a.Item2.z + b.Item2.z;
		}
	}
}

// Stand-in for the Unity engine's Transform: a parent, children, local position, scale and
// rotation angles. World position is the parent's position plus the parent's scale times the
// local position (rotation does not move children here).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				bool _was = gameObject.activeInHierarchy;
				SetParent(value);
				Engine.ActiveChanged(gameObject, _was);
			}
		}

		internal void SetParent(Transform value)
		{
			if (_parent != null) _parent._children.Remove(this);
			_parent = value;
			if (value == null) return;
			value._children.Add(this);
			foreach (GameObject o in Engine.Tree(gameObject)) o._isPrefab = value.gameObject._isPrefab;
		}

		public Transform root { get { return _parent == null ? this : _parent.root; } }

		// World position and scale in one walk up the parents.
		internal void World(out Vector3 position, out Vector3 scale)
		{
			if (_parent == null) { position = localPosition; scale = localScale; return; }
			_parent.World(out Vector3 p, out Vector3 s);
			position = new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
			scale = new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
		}

		public Vector3 lossyScale { get { World(out Vector3 p, out Vector3 s); return s; } }

		public Vector3 position
		{
			get { World(out Vector3 p, out Vector3 s); return p; }
			set
			{
				if (_parent == null) { localPosition = value; return; }
				_parent.World(out Vector3 p, out Vector3 s);
				localPosition = new Vector3(Div(value.x - p.x, s.x), Div(value.y - p.y, s.y), Div(value.z - p.z, s.z));
			}
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Quaternion localRotation { get { return Quaternion.Euler(eulerAngles); } }

		public void Translate(Vector3 translation) { position = position + translation; }
	}
}

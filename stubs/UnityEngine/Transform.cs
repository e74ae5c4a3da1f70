// Stand-in for Unity's Transform: children follow their parent's position; rotation and scale are
// each object's own.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform _Parent;
		internal List<Transform> _Children = new List<Transform>();
		Vector3 _LocalPosition;

		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 localPosition { get { return _LocalPosition; } set { _LocalPosition = value; } }
		public Vector3 position
		{
			get { return _Parent == null ? _LocalPosition : _Parent.position + _LocalPosition; }
			set { _LocalPosition = _Parent == null ? value : value - _Parent.position; }
		}
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform root { get { return _Parent == null ? this : _Parent.root; } }
		public Transform parent { get { return _Parent; } set { SetParent(value, true); } }
		public int childCount { get { return _Children.Count; } }
		public Transform GetChild(int index) { return _Children[index]; }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			if (_Parent != null) _Parent._Children.Remove(this);
			_Parent = p;
			if (p != null) p._Children.Add(this);
			if (worldPositionStays) position = world;
		}

		// A direct child by name, inactive ones included.
		public Transform Find(string name)
		{
			foreach (Transform t in _Children)
			{
				// Whole names are compared only, unlike Unity's Transform.Find, which also follows
				// a slash-separated path.
				if (t.name == name) return t;
			}
			return null;
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}

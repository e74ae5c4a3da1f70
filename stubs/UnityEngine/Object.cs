// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _Name = "";
		internal bool _Destroyed;

		public virtual string name { get { return _Name; } set { _Name = value; } }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a._Destroyed, bn = (object)b == null || b._Destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return Engine.Clone(go);
			// A component is copied alone and keeps pointing at the original's gameObject; Unity's
			// Instantiate of a component clones its whole GameObject and returns the copied
			// component.
			Object copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object o) { if (o != null) Engine.PendingDestroy.Add(o); }
		public static void DestroyImmediate(Object o) { Engine.DestroyNow(o); }

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component c ? c.gameObject : o as GameObject;
			// The root of the hierarchy is marked, so a call on a child keeps its whole tree;
			// Unity only accepts root objects and warns otherwise.
			go.transform.root.gameObject._DontDestroy = true;
		}

		// Live, active objects only; prefab assets are never found.
		public static Object FindObjectOfType(Type type)
		{
			foreach (Component c in FindObjectsOfType<Component>())
			{
				if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			var list = new List<T>();
			foreach (GameObject go in Engine.Objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go._Components)
				{
					if (c is T t && !c._Destroyed) list.Add(t);
				}
			}
			return list.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> _Components = new List<Component>();
		internal bool _ActiveSelf = true;
		internal bool _IsAsset;
		internal bool _DontDestroy;

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			_IsAsset = Engine.BuildingAsset;
			if (!_IsAsset) Engine.Objects.Add(this);
			transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			transform._GameObject = this;
			_Components.Add(transform);
			foreach (Type t in components)
			{
				if (t != typeof(RectTransform)) AddComponent(t);
			}
		}

		public bool activeSelf { get { return _ActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return _ActiveSelf && !_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (_ActiveSelf == value) return;
			var before = new List<GameObject>();
			Engine.Walk(this, g => { if (g.activeInHierarchy) before.Add(g); });
			_ActiveSelf = value;
			Engine.Walk(this, g =>
			{
				bool was = before.Contains(g);
				if (was && !g.activeInHierarchy)
				{
					foreach (Component c in g._Components.ToArray()) Engine.Disable(c);
				}
				else if (!was && g.activeInHierarchy && !Engine.Building)
				{
					foreach (Component c in g._Components.ToArray()) Engine.Wake(c);
				}
			});
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c._GameObject = this;
			_Components.Add(c);
			if (!Engine.Building) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in _Components)
			{
				if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in _Components)
			{
				if (c is T t) list.Add(t);
			}
			return list.ToArray();
		}

		// Calls the method of that name, private ones too, on every component of an active object.
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in _Components.ToArray())
			{
				MethodInfo m = Engine.Message(c.GetType(), methodName);
				// A method that no component has is skipped silently; Unity's default
				// SendMessageOptions.RequireReceiver logs an error when nothing receives the
				// message.
				if (m != null) Engine.Invoke(c, m, value);
			}
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.Objects)
			{
				// The whole name is compared only; Unity's GameObject.Find also accepts a path
				// with slashes to reach a child.
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject _GameObject;
		internal bool _Awoken;
		internal bool _Started;

		public GameObject gameObject { get { return _GameObject; } }
		public Transform transform { get { return _GameObject.transform; } }
		public string tag { get { return _GameObject.tag; } }
		public override string name { get { return _GameObject.name; } set { _GameObject.name = value; } }

		public T GetComponent<T>() { return _GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return _GameObject.GetComponents<T>(); }

		// The engine's own work for built-in components, once a frame.
		internal virtual void Tick() { }
	}

	public class Behaviour : Component
	{
		bool _Enabled = true;
		public bool enabled
		{
			get { return _Enabled; }
			set
			{
				if (_Enabled == value) return;
				// Only disabling reaches the engine; setting true again calls no OnEnable here,
				// unlike Unity, which calls it on an active object.
				if (!value) Engine.Disable(this);
				_Enabled = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { Owner = this, Routine = routine };
			Engine.Resume(co);
			return co;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour Owner;
		internal IEnumerator Routine;
		internal object Wait;
		internal int Frame;
	}

	public class YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
}

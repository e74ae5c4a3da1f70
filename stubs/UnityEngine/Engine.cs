// Stand-in for the Unity player loop: the world of live objects, Awake/Start, the frame step, scenes,
// resources, time, input, screen and the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static List<GameObject> Objects = new List<GameObject>();
		internal static List<Object> PendingDestroy = new List<Object>();
		internal static List<Coroutine> Coroutines = new List<Coroutine>();
		internal static int BuildDepth;
		internal static bool BuildingAsset;
		internal static int Frame;
		static Dictionary<(Type, string), MethodInfo> _Messages = new Dictionary<(Type, string), MethodInfo>();

		// While a scene or a copy is being built, Awake waits until the whole hierarchy exists.
		internal static bool Building { get { return BuildDepth > 0; } }

		internal static void Walk(GameObject go, Action<GameObject> act)
		{
			act(go);
			foreach (Transform t in go.transform._Children.ToArray()) Walk(t.gameObject, act);
		}

		// The most derived class's method of that name, private ones too.
		internal static MethodInfo Message(Type type, string name)
		{
			if (_Messages.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
				}
				if (found != null) break;
			}
			return _Messages[(type, name)] = found;
		}

		// A script's exception is logged and the frame goes on, as in Unity.
		internal static void Invoke(Component c, MethodInfo m, object value)
		{
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		static void Call(Component c, string name)
		{
			MethodInfo m = Message(c.GetType(), name);
			if (m != null) Invoke(c, m, null);
		}

		internal static void Wake(Component c)
		{
			if (c._Awoken || c._Destroyed || c.gameObject._IsAsset || !c.gameObject.activeInHierarchy) return;
			c._Awoken = true;
			Call(c, "Awake");
		}

		internal static void WakeAll()
		{
			foreach (GameObject go in Objects.ToArray())
			{
				foreach (Component c in go._Components.ToArray()) Wake(c);
			}
		}

		internal static void Disable(Component c)
		{
			if (c is Behaviour b && b.enabled && c._Awoken) Call(c, "OnDisable");
		}

		static void Broadcast(string name)
		{
			foreach (GameObject go in Objects.ToArray())
			{
				foreach (Component c in go._Components.ToArray())
				{
					if (c is MonoBehaviour b && b._Started && b.enabled && !b._Destroyed && go.activeInHierarchy) Call(b, name);
				}
			}
		}

		static void StartAll()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (GameObject go in Objects.ToArray())
				{
					foreach (Component c in go._Components.ToArray())
					{
						if (c is MonoBehaviour b && b._Awoken && !b._Started && b.enabled && !b._Destroyed && go.activeInHierarchy)
						{
							b._Started = true;
							any = true;
							Call(b, "Start");
						}
					}
				}
			}
		}

		static List<T> Live<T>() where T : Component
		{
			var list = new List<T>();
			foreach (GameObject go in Objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go._Components)
				{
					if (c is T t) list.Add(t);
				}
			}
			return list;
		}

		// Runs the coroutine to its next yield.
		internal static void Resume(Coroutine co)
		{
			Coroutines.Remove(co);
			if (co.Owner._Destroyed || !co.Owner.gameObject.activeInHierarchy) return;
			bool more;
			try { more = co.Routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); return; }
			if (!more) return;
			co.Wait = co.Routine.Current;
			co.Frame = Frame;
			Coroutines.Add(co);
		}

		static void ResumeAll(Func<object, bool> waitsFor)
		{
			foreach (Coroutine co in Coroutines.ToArray())
			{
				if (co.Frame < Frame && waitsFor(co.Wait)) Resume(co);
			}
		}

		// One frame: scene load, Start, FixedUpdate and physics, Update, coroutines, LateUpdate.
		internal static void Step()
		{
			Frame++;
			Input.NextFrame();
			SceneManager.LoadPending();
			StartAll();
			// FixedUpdate and physics run exactly once a frame here, and not at all while
			// timeScale is 0; Unity runs them zero or more times a frame on a fixed timestep.
			if (Time.deltaTime > 0)
			{
				Broadcast("FixedUpdate");
				foreach (Rigidbody2D r in Live<Rigidbody2D>()) r.Simulate(Time.deltaTime);
				ResumeAll(w => w is WaitForFixedUpdate);
			}
			Broadcast("Update");
			foreach (Component c in Live<Component>()) c.Tick();
			ResumeAll(w => !(w is WaitForFixedUpdate || w is WaitForEndOfFrame));
			Broadcast("LateUpdate");
			ResumeAll(w => w is WaitForEndOfFrame);
			foreach (Object o in PendingDestroy.ToArray()) DestroyNow(o);
			PendingDestroy.Clear();
		}

		/// <summary>
		/// OnDisable is sent, but OnDestroy is never called here, unlike Unity, which calls it on
		/// each destroyed MonoBehaviour.
		/// </summary>
		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			if (o is GameObject go)
			{
				var active = new List<GameObject>();
				Walk(go, g => { if (g.activeInHierarchy) active.Add(g); });
				foreach (GameObject g in active)
				{
					foreach (Component c in g._Components.ToArray()) Disable(c);
				}
				go.transform.SetParent(null, true);
				Walk(go, g =>
				{
					foreach (Component c in g._Components) c._Destroyed = true;
					g._Destroyed = true;
					Objects.Remove(g);
				});
			}
			else if (o is Component c)
			{
				if (c.gameObject.activeInHierarchy) Disable(c);
				c._Destroyed = true;
				c.gameObject._Components.Remove(c);
			}
			else o._Destroyed = true;
		}

		// A deep copy: components get the fields Unity serializes, re-pointed into the copy.
		internal static GameObject Clone(GameObject src)
		{
			var map = new Dictionary<Object, Object>();
			BuildDepth++;
			GameObject root = CloneTree(src, map);
			foreach (var pair in map)
			{
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			root.name = src.name + "(Clone)";
			BuildDepth--;
			if (!Building) WakeAll();
			return root;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.tag = src.tag;
			go.layer = src.layer;
			go._ActiveSelf = src._ActiveSelf;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.rotation = src.transform.rotation;
			go.transform.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src._Components)
			{
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			}
			foreach (Transform t in src.transform._Children)
			{
				CloneTree(t.gameObject, map).transform.SetParent(go.transform, false);
			}
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))))) continue;
					object v = f.GetValue(from);
					if (v is Object o && map.TryGetValue(o, out Object copy)) v = copy;
					else if (v is UnityEvent e) v = e.Copy();
					f.SetValue(to, v);
				}
			}
		}

		internal static void Reset()
		{
			foreach (GameObject go in Objects.ToArray())
			{
				if (go.transform.parent == null) DestroyNow(go);
			}
			PendingDestroy.Clear();
			Coroutines.Clear();
			SceneManager.LoadScene(null);
			Time.timeScale = 1.0f;
			Input.SetMouseButton(0, false);
			Input.NextFrame();
		}
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1.0f;
		/// <summary>
		/// A fixed 1/60 s at timeScale 1 and 0 when paused; Unity measures the real frame time.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60.0f; } }
	}

	public static class Input
	{
		static bool _Held, _Now, _Down, _Up;

		// Host lever: the held state of a mouse button (the screen), read from the next frame on.
		public static void SetMouseButton(int button, bool held) { if (button == 0) _Held = held; }
		internal static void NextFrame()
		{
			_Down = _Held && !_Now;
			_Up = !_Held && _Now;
			_Now = _Held;
		}
		public static bool GetMouseButton(int button) { return button == 0 && _Now; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && _Down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _Up; }
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Application
	{
		public static string persistentDataPath
		{
			// A PersistentData folder beside the program, created on each read; Unity gives a
			// per-app data folder.
			get { return Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "PersistentData")).FullName; }
		}
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		/// <summary>
		/// Always true here; in Unity it is false outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Only logs; Unity opens the URL.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Resources
	{
		static Dictionary<string, Func<GameObject>> _Prefabs = new Dictionary<string, Func<GameObject>>();
		static Dictionary<string, Object> _Loaded = new Dictionary<string, Object>();

		// Host lever: registers the builder of a prefab asset.
		public static void Add(string path, Func<GameObject> build)
		{
			_Prefabs[path] = build;
			_Loaded.Remove(typeof(GameObject).Name + ":" + path);
		}

		public static T Load<T>(string path) where T : Object
		{
			string key = typeof(T).Name + ":" + path;
			if (!_Loaded.TryGetValue(key, out Object o))
			{
				o = LoadNew(typeof(T), path);
				if (o != null) _Loaded[key] = o;
			}
			return o as T;
		}

		static Object LoadNew(Type type, string path)
		{
			if (type == typeof(TextAsset))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
				return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = path } : null;
			}
			// The art is missing: a blank placeholder named after the path.
			if (type == typeof(Sprite)) return new Sprite { name = path };
			if (type == typeof(GameObject) && _Prefabs.TryGetValue(path, out Func<GameObject> build))
			{
				Engine.BuildingAsset = true;
				try { return build(); }
				finally { Engine.BuildingAsset = false; }
			}
			return null;
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			// The asset is loaded at once and isDone is always true here; Unity loads over later
			// frames.
			return new ResourceRequest { asset = Load<T>(path) };
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public struct Scene
	{
		public string name { get; internal set; }

		public GameObject[] GetRootGameObjects()
		{
			var list = new List<GameObject>();
			foreach (GameObject go in Engine.Objects)
			{
				if (go.transform.parent == null && !go._DontDestroy) list.Add(go);
			}
			return list.ToArray();
		}
	}

	public static class SceneManager
	{
		static Scene _Active;
		static string _Pending;

		// The host builds the scene's objects here; they wake when it returns.
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return _Active; }

		// Takes effect at the start of the next frame.
		public static void LoadScene(string sceneName) { _Pending = sceneName; }

		internal static void LoadPending()
		{
			if (_Pending == null) return;
			_Active = new Scene { name = _Pending };
			_Pending = null;
			foreach (GameObject go in _Active.GetRootGameObjects()) Engine.DestroyNow(go);
			Engine.BuildDepth++;
			try { sceneLoaded?.Invoke(_Active, LoadSceneMode.Single); }
			finally { Engine.BuildDepth--; }
			Engine.WakeAll();
		}
	}
}

namespace UnityEditor
{
	public static class EditorApplication
	{
		// Runs one frame.
		public static void Step() { UnityEngine.Engine.Step(); }

		// Leaves play mode: every object is destroyed, time and input are reset.
		public static void ExitPlaymode() { UnityEngine.Engine.Reset(); }
	}
}

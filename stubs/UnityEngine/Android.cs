// Stand-in for Android's Java bridge: objects keep their class, constructor arguments and calls;
// startActivity logs the intent it would start.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		string _ClassName;
		object[] _Args;
		List<KeyValuePair<string, object[]>> _Calls = new List<KeyValuePair<string, object[]>>();

		public AndroidJavaObject(string className, params object[] args)
		{
			_ClassName = className;
			_Args = args;
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)(object)new AndroidJavaObject(_ClassName + "." + fieldName);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)(object)new AndroidJavaObject(_ClassName + "." + methodName, args);
		}

		// An Intent's setters return the Intent.
		public T Call<T>(string methodName, params object[] args)
		{
			_Calls.Add(new KeyValuePair<string, object[]>(methodName, args));
			// Non-Intent objects return default here; Unity returns what the Java method returns.
			return _ClassName == "android.content.Intent" ? (T)(object)this : default(T);
		}

		public void Call(string methodName, params object[] args)
		{
			_Calls.Add(new KeyValuePair<string, object[]>(methodName, args));
			if (methodName == "startActivity") Debug.Log("startActivity " + args[0]);
		}

		/// <summary>
		/// Releases nothing here, unlike Unity's, which frees the Java reference.
		/// </summary>
		public void Dispose() { }

		// An intent as: action, package, type, extras and data.
		public override string ToString()
		{
			var parts = new List<string>();
			if (_Args.Length > 0) parts.Add("action=" + _Args[0]);
			foreach (var call in _Calls)
			{
				switch (call.Key)
				{
					case "setAction": parts.Add("action=" + call.Value[0]); break;
					case "setPackage": parts.Add("package=" + call.Value[0]); break;
					case "setType": parts.Add("type=" + call.Value[0]); break;
					case "putExtra": parts.Add(call.Value[0] + "=" + call.Value[1]); break;
				}
			}
			if (_Args.Length > 1) parts.Add("data=" + ((AndroidJavaObject)_Args[1])._Args[0]);
			return "Intent(" + string.Join(", ", parts) + ")";
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

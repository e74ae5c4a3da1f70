// Stand-in for UnityEngine.UI and UnityEngine.Events: the state the scripts set and read, and click events.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		List<UnityAction> _Listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { _Listeners.Add(call); }
		public void Invoke()
		{
			foreach (UnityAction call in _Listeners.ToArray()) call();
		}

		// A copied object gets its own event with the listeners it had.
		internal UnityEvent Copy()
		{
			UnityEvent e = (UnityEvent)MemberwiseClone();
			e._Listeners = new List<UnityAction>(_Listeners);
			return e;
		}
	}
}

namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color pressedColor;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		public bool interactable = true;
		public ColorBlock colors;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class ScrollRect : Behaviour
	{
		public Vector2 velocity;
	}
}

namespace UnityEngine.Advertisements
{
	// Unity Ads: the scripts only name its namespace.
	public static class Advertisement { }
}

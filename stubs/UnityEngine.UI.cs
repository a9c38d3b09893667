// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): the widgets'
// state and events only; nothing is drawn. The host clicks them.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener(UnityAction call) { calls += call; }

		public void Invoke()
		{
			if (calls != null)
				calls();
		}
	}

	public class UnityEvent<T0>
	{
		UnityAction<T0> calls;

		public void AddListener(UnityAction<T0> call) { calls += call; }

		public void Invoke(T0 arg0)
		{
			if (calls != null)
				calls(arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Button : Component
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class ScrollRect : Component { }

	// Its toggles can't all be off: turning one on turns the others off, and a click can't turn the
	// one that is on off.
	public class ToggleGroup : Component { }

	public class Toggle : Component
	{
		public class ToggleEvent : UnityEvent<bool> { }

		public ToggleEvent onValueChanged = new ToggleEvent();
		public ToggleGroup group;
		bool on;

		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				if (on && group != null)
					foreach (Toggle other in Engine.all.OfType<Toggle>().Where(t => t.group == group && t != this).ToArray())
						other.isOn = false;
				onValueChanged.Invoke(on);
			}
		}

		// A tap on the toggle.
		public void Click()
		{
			if (group == null || !on)
				isOn = !on;
		}
	}
}

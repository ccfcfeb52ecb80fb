// Stand-in for UnityEngine.Events, UnityEngine.UI and UnityEngine.EventSystems: controls keep their
// values, and changing a value fires its event as Unity's controls do.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveListener(UnityAction call) => calls.Remove(call);
		public void Invoke() { foreach (var c in calls.ToArray()) c(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
		public void Invoke(T0 arg0) { foreach (var c in calls.ToArray()) c(arg0); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class TextGenerator
	{
		internal Text owner;
		/// <summary>
		/// This is always the set fontSize, even with resizeTextForBestFit on, unlike Unity, which
		/// reports the size chosen to fit the text.
		/// </summary>
		public int fontSizeUsedForBestFit => owner.fontSize;
	}

	public class Text : Graphic
	{
		public string text = "";
		public TextAnchor alignment = TextAnchor.UpperLeft;
		public Font font;
		public int fontSize = 14;
		public bool resizeTextForBestFit;
		public TextGenerator cachedTextGenerator => new TextGenerator { owner = this };
	}

	public class Image : Graphic { }

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Selectable : Behaviour { }

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class ToggleGroup : Behaviour { }

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		public ToggleGroup group;
		bool on;
		// Turning one toggle of a group on turns the others off.
		public bool isOn
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				if (on && group) foreach (var t in Object.FindObjectsOfType<Toggle>().Where(t => t != this && t.group == group)) t.isOn = false;
				onValueChanged.Invoke(on);
			}
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue, maxValue = 1;
		float current;
		public float value
		{
			get => current;
			set
			{
				value = Math.Clamp(value, minValue, maxValue);
				if (current == value) return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Scrollbar : Selectable
	{
		public float size;
	}

	public class InputField : Selectable
	{
		public string text = "";
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

	public struct RaycastResult
	{
		public GameObject gameObject;
		public Vector3 worldPosition;
	}

	public class PointerEventData
	{
		public RaycastResult pointerCurrentRaycast;
		public PointerEventData(EventSystem eventSystem) { }
	}

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current => FindObjectsOfType<EventSystem>().FirstOrDefault();
		// The host's pointer never rests on a panel when it picks a thing in the room.
		public bool IsPointerOverGameObject() => false;
	}
}

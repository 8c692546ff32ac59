// Stand-in for Unity's UI package (UnityEngine.UI): the graphics and controls the app uses.
// Nothing renders; the stand-in player taps Buttons and Toggles and shows texts.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}


	public class Text : Graphic
	{
		public string text { get; set; } = string.Empty;
	}


	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
	}


	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}


	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		private bool on;

		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

		/// <summary> onValueChanged is raised when the value changes. </summary>
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value)
				{
					return;
				}
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}


	public class ScrollRect : MonoBehaviour
	{
		public float verticalNormalizedPosition { get; set; }
	}
}

// Stand-in for the Unity engine: UI components (Canvas, Text, Image, Button, ...) keep what is set; nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public bool overrideSorting;
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		protected Color m_Color = Color.white;
		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual Material material { get; set; }
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
	}
	public abstract class MaskableGraphic : Graphic { }
	public class Text : MaskableGraphic
	{
		protected string m_Text = "";
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public Font font;
	}
	public class Image : MaskableGraphic
	{
		public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
		public Sprite sprite;
		Sprite m_OverrideSprite;
		float m_FillAmount = 1f;
		public Sprite overrideSprite { get { return m_OverrideSprite ?? sprite; } set { m_OverrideSprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
		public Type type;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
		/// <summary>
		/// This adds an isActiveAndEnabled check, while Unity's Selectable.IsInteractable looks
		/// only at the interactable flag and canvas groups.
		/// </summary>
		public virtual bool IsInteractable() { return interactable && isActiveAndEnabled; }
	}
	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		/// <summary>What a tap does: onClick, if the button is active, enabled and interactable.</summary>
		public virtual void Press() { if (IsInteractable()) onClick.Invoke(); }
	}
	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue, maxValue = 1f;
		public bool wholeNumbers;
		float m_Value;
		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (wholeNumbers) v = Mathf.Round(v);
				if (m_Value == v) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}
	public class ScrollRect : UIBehaviour
	{
		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
		public RectTransform content;
		public bool horizontal = true, vertical = true;
		public Vector2 velocity;
		Vector2 m_Position = new Vector2(0f, 1f);
		/// <summary>
		/// This only stores the pair and fires onValueChanged when it changes, while Unity derives
		/// it from the content's place in its viewport and moves the content when it is set.
		/// </summary>
		public Vector2 normalizedPosition { get { return m_Position; } set { if (m_Position == value) return; m_Position = value; onValueChanged.Invoke(value); } }
		public float verticalNormalizedPosition { get { return m_Position.y; } set { normalizedPosition = new Vector2(m_Position.x, value); } }
	}
}

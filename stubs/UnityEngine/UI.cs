// Stand-in for the Unity engine: UI components (Canvas, Text, Image, Button, ...) keep what is set; nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
	public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
	public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
	public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }
	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera;
		public int sortingOrder, sortingLayerID;
		public string sortingLayerName = "Default";
		public float planeDistance = 100f, scaleFactor = 1f;
		public bool overrideSorting, pixelPerfect;
		public bool isRootCanvas { get { return transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null; } }
		public static void ForceUpdateCanvases() { }
	}
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
	}
	public class CanvasRenderer : Component
	{
		float m_Alpha = 1f;
		public Color color = Color.white;
		public bool cull;
		public float GetAlpha() { return m_Alpha; }
		public void SetAlpha(float alpha) { m_Alpha = alpha; }
		public void SetColor(Color c) { color = c; }
		public Color GetColor() { return color; }
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public static Material defaultGraphicMaterial { get { return new Material(); } }
		protected Color m_Color = Color.white;
		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public bool raycastTarget = true;
		public virtual Material material { get; set; }
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }
		public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
		public virtual Texture mainTexture { get { return null; } }
		/// <summary>Fades take no time here: the end value is set at once.</summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.SetAlpha(alpha); }
		public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { Color c = targetColor; if (!useAlpha) c.a = m_Color.a; canvasRenderer.SetColor(c); }
		public virtual void SetAllDirty() { }
		public virtual void SetVerticesDirty() { }
		public virtual void SetLayoutDirty() { }
		public virtual void SetMaterialDirty() { }
		public virtual void SetNativeSize() { }
	}
	public abstract class MaskableGraphic : Graphic
	{
		public bool maskable = true;
	}
	public class Text : MaskableGraphic
	{
		protected string m_Text = "";
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public Font font;
		public int fontSize = 14, resizeTextMinSize = 10, resizeTextMaxSize = 40;
		public FontStyle fontStyle;
		public float lineSpacing = 1f;
		public bool supportRichText = true, resizeTextForBestFit, alignByGeometry;
		public TextAnchor alignment = TextAnchor.UpperLeft;
		public HorizontalWrapMode horizontalOverflow;
		public VerticalWrapMode verticalOverflow;
		public float preferredWidth { get { return m_Text.Length * fontSize * 0.5f; } }
		public float preferredHeight { get { return fontSize * lineSpacing; } }
	}
	public class Image : MaskableGraphic
	{
		public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
		public enum FillMethod { Horizontal = 0, Vertical = 1, Radial90 = 2, Radial180 = 3, Radial360 = 4 }
		public enum OriginHorizontal { Left = 0, Right = 1 }
		public enum OriginVertical { Bottom = 0, Top = 1 }
		public enum Origin360 { Bottom = 0, Right = 1, Top = 2, Left = 3 }
		public Sprite sprite;
		Sprite m_OverrideSprite;
		float m_FillAmount = 1f;
		public Sprite overrideSprite { get { return m_OverrideSprite ?? sprite; } set { m_OverrideSprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
		public Type type;
		public FillMethod fillMethod = FillMethod.Radial360;
		public int fillOrigin;
		public bool fillClockwise = true, preserveAspect, fillCenter = true;
		public override Texture mainTexture { get { return overrideSprite != null ? overrideSprite.texture : null; } }
	}
	public class RawImage : MaskableGraphic
	{
		public Texture texture;
		public Rect uvRect = new Rect(0, 0, 1, 1);
		public override Texture mainTexture { get { return texture; } }
	}

	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
		public float colorMultiplier, fadeDuration;
		public static ColorBlock defaultColorBlock { get { return new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.gray, disabledColor = Color.gray, colorMultiplier = 1f, fadeDuration = 0.1f }; } }
	}
	public class Selectable : UIBehaviour
	{
		public enum Transition { None = 0, ColorTint = 1, SpriteSwap = 2, Animation = 3 }
		public bool interactable = true;
		public Graphic targetGraphic;
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
		public Transition transition = Transition.ColorTint;
		public ColorBlock colors = ColorBlock.defaultColorBlock;
		public virtual bool IsInteractable() { return interactable && isActiveAndEnabled; }
		public virtual void Select() { EventSystem es = EventSystem.current; if (es != null) es.SetSelectedGameObject(gameObject); }
	}
	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		/// <summary>What a tap does: onClick, if the button is active and interactable.</summary>
		public virtual void Press() { if (IsInteractable()) onClick.Invoke(); }
	}
	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		public Graphic graphic;
		public ToggleGroup group;
		bool m_IsOn;
		public bool isOn { get { return m_IsOn; } set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); } }
	}
	public class ToggleGroup : UIBehaviour { public bool allowSwitchOff; }
	public class Slider : Selectable
	{
		public enum Direction { LeftToRight = 0, RightToLeft = 1, BottomToTop = 2, TopToBottom = 3 }
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue, maxValue = 1f;
		public bool wholeNumbers;
		public Direction direction;
		public RectTransform fillRect, handleRect;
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
		public float normalizedValue { get { return Mathf.Approximately(minValue, maxValue) ? 0f : Mathf.InverseLerp(minValue, maxValue, value); } set { this.value = Mathf.Lerp(minValue, maxValue, value); } }
	}
	public class Scrollbar : Selectable
	{
		[Serializable] public class ScrollEvent : UnityEvent<float> { }
		public ScrollEvent onValueChanged = new ScrollEvent();
		public float value, size = 0.2f;
		public int numberOfSteps;
	}
	public class ScrollRect : UIBehaviour
	{
		public enum MovementType { Unrestricted = 0, Elastic = 1, Clamped = 2 }
		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
		public RectTransform content, viewport;
		public bool horizontal = true, vertical = true, inertia = true;
		public float decelerationRate = 0.135f, elasticity = 0.1f, scrollSensitivity = 1f;
		public MovementType movementType = MovementType.Elastic;
		public Scrollbar horizontalScrollbar, verticalScrollbar;
		public Vector2 velocity;
		Vector2 m_Position = new Vector2(0f, 1f);
		public Vector2 normalizedPosition { get { return m_Position; } set { if (m_Position == value) return; m_Position = value; onValueChanged.Invoke(value); } }
		public float horizontalNormalizedPosition { get { return m_Position.x; } set { normalizedPosition = new Vector2(value, m_Position.y); } }
		public float verticalNormalizedPosition { get { return m_Position.y; } set { normalizedPosition = new Vector2(m_Position.x, value); } }
		public void StopMovement() { velocity = Vector2.zero; }
	}
	public class InputField : Selectable
	{
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public SubmitEvent onEndEdit = new SubmitEvent();
		public Text textComponent;
		public Graphic placeholder;
		public int characterLimit;
		string m_Text = "";
		public string text { get { return m_Text; } set { m_Text = value ?? ""; onValueChanged.Invoke(m_Text); } }
	}
	public abstract class BaseMeshEffect : UIBehaviour { }
	public class Shadow : BaseMeshEffect { public Color effectColor = new Color(0, 0, 0, 0.5f); public Vector2 effectDistance = new Vector2(1, -1); public bool useGraphicAlpha = true; }
	public class Outline : Shadow { }
	public class Mask : UIBehaviour { public bool showMaskGraphic = true; }
	public class RectMask2D : UIBehaviour { }
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize = 0, ScaleWithScreenSize = 1, ConstantPhysicalSize = 2 }
		public ScaleMode uiScaleMode;
		public Vector2 referenceResolution = new Vector2(800, 600);
		public float matchWidthOrHeight, scaleFactor = 1f;
	}
	public class GraphicRaycaster : UIBehaviour { public bool ignoreReversedGraphics = true; }
	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding = new RectOffset();
		public TextAnchor childAlignment;
	}
	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing;
		public bool childForceExpandWidth = true, childForceExpandHeight = true, childControlWidth, childControlHeight;
	}
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class GridLayoutGroup : LayoutGroup { public Vector2 cellSize = new Vector2(100, 100), spacing; }
	public class LayoutElement : UIBehaviour { public float minWidth = -1, minHeight = -1, preferredWidth = -1, preferredHeight = -1, flexibleWidth = -1, flexibleHeight = -1; public bool ignoreLayout; }
	public class ContentSizeFitter : UIBehaviour
	{
		public enum FitMode { Unconstrained = 0, MinSize = 1, PreferredSize = 2 }
		public FitMode horizontalFit, verticalFit;
	}
	public static class LayoutRebuilder
	{
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
		public static void MarkLayoutForRebuild(RectTransform rect) { }
	}
}

namespace UnityEngine
{
	[Serializable]
	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
		public int horizontal { get { return left + right; } }
		public int vertical { get { return top + bottom; } }
	}
}

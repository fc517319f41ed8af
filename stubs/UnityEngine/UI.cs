// Stand-in for Unity's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems): plain holders
// of the state that the scripts set and read; a Button's onClick is invoked by the host as a tap would.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}
	public class Canvas : Behaviour
	{
		public int sortingOrder { get; set; }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
	public class BaseEventData { }
	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) { }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
	}
	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
	}
	/// <summary>No UI is drawn, so a raycast into it meets nothing.</summary>
	public class EventSystem : UIBehaviour
	{
		static EventSystem s_Current;
		/// <summary>
		/// Creates an EventSystem object on first use in this stub; in Unity, current is null when
		/// no event system is active.
		/// </summary>
		public static EventSystem current => s_Current ? s_Current : s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { }
	}
	public interface IEventSystemHandler { }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform => transform as RectTransform ?? (RectTransform)gameObject.AddComponent(typeof(RectTransform));
		public Material material { get; set; }
	}
	public class MaskableGraphic : Graphic { }
	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
		public Font font { get; set; }
		public TextAnchor alignment { get; set; }
	}
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1f;
		public void SetNativeSize() { }
	}
	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
		public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
	}
	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
		public Graphic targetGraphic { get; set; }
		/// <summary>
		/// Reads the Image on this object and ignores any assignment in this stub; Unity's image
		/// gets and sets targetGraphic as an Image.
		/// </summary>
		public Image image { get => GetComponent<Image>(); set { } }
	}
	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}
	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		bool m_IsOn;
		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
		public ToggleGroup group { get; set; }
		/// <summary>
		/// Turning a toggle on here leaves the others in its group on, unlike Unity, where the
		/// group switches them off.
		/// </summary>
		public bool isOn { get => m_IsOn; set { if (m_IsOn != value) { m_IsOn = value; onValueChanged.Invoke(value); } } }
	}
	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		float m_Value;
		public float minValue { get; set; } = 0f;
		public float maxValue { get; set; } = 1f;
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		public float value { get => m_Value; set { float v = Mathf.Clamp(value, minValue, maxValue); if (m_Value != v) { m_Value = v; onValueChanged.Invoke(v); } } }
	}
	public class Scrollbar : Selectable
	{
		public float value { get; set; }
		public float size { get; set; }
	}
	public class ToggleGroup : UIBehaviour
	{
		public IEnumerable<Toggle> ActiveToggles() => System.Linq.Enumerable.Where(FindObjectsOfType<Toggle>(), t => t.isOn && t.group == this);
	}
	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string> { }
		public class SubmitEvent : UnityEvent<string> { }
		public string text { get; set; } = "";
		public int characterLimit { get; set; }
		public Text textComponent { get; set; }
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
	}
}

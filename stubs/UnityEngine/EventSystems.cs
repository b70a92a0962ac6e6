// Stand-in for the Unity engine: the UI behaviour base and the event system object.
namespace UnityEngine.EventSystems
{
	/// <summary>Base of the UI components; objects with one get a RectTransform.</summary>
	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		protected virtual void OnRectTransformDimensionsChange() { }
		protected virtual void OnTransformParentChanged() { }
		protected virtual void OnCanvasGroupChanged() { }
		public bool IsDestroyed() { return this == null; }
	}
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get { return FindObjectOfType<EventSystem>(); } }
		public GameObject currentSelectedGameObject { get; private set; }
		public bool sendNavigationEvents = true;
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
		public bool IsPointerOverGameObject() { return false; }
		public bool IsPointerOverGameObject(int pointerId) { return false; }
	}
}

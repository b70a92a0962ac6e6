// Stand-in for the Unity engine: the base of the UI components.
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
	}
}

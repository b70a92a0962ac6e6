using UnityEngine;

namespace Eltanix
{
	/// <summary>
	/// This component will be use as dynamic condition to special actions.
	/// </summary>
	public class SpecialActions : MonoBehaviour
	{
		/// <summary>
		/// Base for per-level hooks; both actions do nothing unless overridden.
		/// </summary>
		public string ActionId;
		public string AffectedLevelId;
		public bool IsActive;

		public virtual void StartLevelAction()
		{

		}

		public virtual void FinishLevelAction()
		{

		}	
	}
}

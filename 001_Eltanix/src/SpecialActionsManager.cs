using System.Collections.Generic;
using UnityEngine;

namespace Eltanix
{
	/// <summary>
	/// Scene object holding the per-level SpecialActions as children. An action's type is its
	/// ActionId, a SpecialActionType name.
	/// </summary>
	public class SpecialActionsManager : MonoBehaviour
	{
		public List<SpecialActions> Actions;

		protected virtual void Awake()
		{
			LoadActions();
		}

		public SpecialActions GetSpecialInitActionByLevel(string levelId)
		{
			return GetSpecialAction(levelId, SpecialActionType.InitLevel);
		}

		public SpecialActions GetSpecialFinishActionByLevel(string levelId)
		{
			return GetSpecialAction(levelId, SpecialActionType.FinishLevel);
		}

		/// <summary>
		/// The first active action of the type for the level, or null.
		/// </summary>
		public virtual SpecialActions GetSpecialAction(string levelId, SpecialActionType type)
		{
			if (!string.IsNullOrEmpty(levelId))
			{
				LoadActions();

				foreach (SpecialActions action in Actions)
				{
					if (action != null && action.IsActive && levelId.Equals(action.AffectedLevelId) && type.ToString().Equals(action.ActionId))
					{
						return action;
					}
				}
			}

			return null;
		}

		protected virtual void LoadActions()
		{
			if (Actions == null || Actions.Count == 0)
			{
				Actions = new List<SpecialActions>(GetComponentsInChildren<SpecialActions>(true));
			}
		}
	}
}

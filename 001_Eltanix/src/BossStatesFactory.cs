/*
 * Creates boss states by cloning the first prefab in BossStatesList whose Id matches, parenting
 * the clone under a shared state parent and giving it the boss controller. Each Create first
 * destroys the existing children of that parent, so older states are removed. Awake resolves the
 * parent: the assigned one, one found by name, or a new one.
 */
using UnityEngine;
using System.Collections.Generic;
using ElvaLia;

namespace Eltanix
{
	public class BossStatesFactory : MonoBehaviour
	{
		public const string DEFAULT_PARENT_NAME = "BossState";

		public List<BossEnemyState> BossStatesList;

		public GameObject StateParent;

		private void Awake()
		{
			CheckStateParent();
		}


		private void CheckStateParent()
		{
			if (StateParent == null)
			{
				StateParent = GameObject.Find(DEFAULT_PARENT_NAME);

				if (StateParent == null)
				{
					StateParent = new GameObject(DEFAULT_PARENT_NAME);
				}
			}
		}

		public BossEnemyState Create(int _stateId, Ben10BossEnemyController _bossController)
		{

			CleanStates();

			BossEnemyState newState = GetEnemyState(_stateId);

			if (newState != null)
			{
				newState.BossController = _bossController;
			}else
			{
				// Returns null when no prefab has the id, and callers must handle that.
				Debug.LogWarning("[BoosStatesFactory] El estado " + _stateId + " No esta cargado en la lista de estados");
			}

			return newState;
		}

		protected BossEnemyState GetEnemyState(int _stateId)
		{

			BossEnemyState newState = null;

			foreach (BossEnemyState bossEnemyState in BossStatesList)
			{
				if (bossEnemyState != null)
				{
					if ((int) bossEnemyState.Id == _stateId)
					{
						newState = (BossEnemyState) Instantiate(bossEnemyState);
						newState.transform.parent = StateParent.transform;
						newState.transform.SetAsLastSibling();
						break;
					}
				}
			}

			return newState;
		}

		public void CleanStates()
		{
			if ( StateParent != null )
			{
				int childs = StateParent.transform.childCount;
				
				// The child count is read once; Unity's Destroy takes effect at the end of the
				// frame, so indexes stay valid during the loop.
				for (int index = 0; index < childs; index++)
				{
					Destroy(StateParent.transform.GetChild(index).gameObject);
				}
			}
		}

	}
}

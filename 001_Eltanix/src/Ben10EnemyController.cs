/*
 * Game-specific enemy controller that plays a state sound on each state change and can throw the
 * enemy back. ThrowEnemy writes EnemyConfig.GoBackDistance before switching to GoBack, so the
 * GoBack state starts with the new distance. An explicit position sets the distance to that
 * position's z offset, while Vector3.zero adds DefaultThrownDistance to the current value.
 */
namespace Eltanix
{
	using UnityEngine;
	using ElvaLia;

	public class Ben10EnemyController : EnemyController
	{
		
		#region Public atributes
		
		public GameObject Shadow;
		public EnemyEnviromentCollisionDetector EnviromentDetector;
		public float DefaultThrownDistance = 80f;
		public Ben10EnemySounds EnemySoundList;
		#endregion
		#region Constructors

		public Ben10EnemyController() : base()
		{
		}

		protected override void Init()
		{
			base.Init();
			if(Shadow!=null)
			{
				// An enemy that starts above height 6 has its shadow hidden.
				if(transform.position.y > 6)
				{
					
					Shadow.SetActive(false);
				} 
			}
		}
		
		public override void ChangeState(int _newStateId, bool finishCurrentState)
		{
			bool skip = false;

			if(!skip)
			{
				base.ChangeState(_newStateId, finishCurrentState);
				if(EnemySoundList!=null)
				{
					EnemySoundList.PlaySFXForState((EnemyStateEnum)_newStateId);
				}
			} 
		}
		public override void NotifyAvoided ()
		{
			LockState(false);
			base.NotifyAvoided();
		}

		public virtual void ThrowEnemy(Vector3 position)
		{
			
			if (position != Vector3.zero)
			{
				EnemyConfig.GoBackDistance = position.z - transform.position.z;
			}
			else
			{
				EnemyConfig.GoBackDistance += DefaultThrownDistance;
			}
			
			ChangeState((int)EnemyStateEnum.GoBack, true);
		}
		#endregion
		
	}
}

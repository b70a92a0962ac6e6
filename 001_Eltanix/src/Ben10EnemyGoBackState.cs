/*
 * Pushes a thrown enemy along +z at BackSpeed while lifting it along an arc taken from MoveCurve.
 * Once Distance reaches TotalDistance, the state switches to Dying if health is gone and to Idle
 * otherwise. StartActions turns on the environment detector and resets the arc clock and height.
 */
namespace Eltanix
{
	using UnityEngine;
	using ElvaLia;

	public class Ben10EnemyGoBackState : EnemyGoBackState
	{
		public AnimationCurve MoveCurve;
		public float CurveHeight = 3.0f;
		
		private float LastHeight;
		private float CurrentTime;



		#region Constructors

		public Ben10EnemyGoBackState() : base()
		{
		}

		protected override void StartActions()
		{
			base.StartActions();
			if (((Ben10EnemyController)EnemyController).EnviromentDetector != null)
			{
				((Ben10EnemyController)EnemyController).EnviromentDetector.gameObject.SetActive(true);
			}
			LastHeight = 0.0f;
			CurrentTime = 0.0f;
		}	
		public override void OnHitPlayer (bool applyPushIfPossible = true)
		{	
		}
		protected override void FinishActions()
		{
			
			base.FinishActions();

		}
		protected override void Update()
		{
			float forwardMovement = Time.deltaTime * BackSpeed;
			CurrentTime += Time.deltaTime;

			Distance += forwardMovement;
			// The curve is sampled at half the elapsed time and scaled by CurveHeight. Only the
			// change since the last frame is applied, so the enemy's height follows the curve
			// without adding it up twice.
			float nextHeight = MoveCurve.Evaluate(CurrentTime/2) * CurveHeight;
			float verticalMovement = nextHeight - LastHeight;

			if(Distance >= TotalDistance)
			{
				if(EnemyController.EnemyConfig.Health<=0)
				{
					ChangeState((int)EnemyStateEnum.Dying, true);
				}
				else
				{
					ChangeState((int)EnemyStateEnum.Idle, true);
				}
			}
			else
			{
				EnemyController.transform.position += new Vector3(0, verticalMovement, forwardMovement);
			}

			LastHeight = nextHeight;
		}
		
		#endregion
	}
}

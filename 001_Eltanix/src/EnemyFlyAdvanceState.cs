namespace Eltanix
{
	using UnityEngine;
	using ElvaLia;


	
	/// <summary>
	/// Enemy state "fly advance".
	/// Fly advance state: estado que se encarga de mostrar comportamientos de enemigos q vullan en vez de correr.
	/// </summary>
	public class EnemyFlyAdvanceState : EnemyState
	{

		#region Public attributes

		/// <summary>
		/// Flying enemy that drops straight down until it is 4 units above the player's height.
		/// </summary>
		public float FlyHeight = 100.0f;
		
		#endregion
		#region Protected attributes
		
		protected float FlySpeed;
		protected Vector3 FinalPosition;

		#endregion
		
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Eltanix.EnemyFlyAdvanceState"/> class.
		/// </summary>
		public EnemyFlyAdvanceState() : base()
		{
		}

		#endregion
		#region IState

		public override void StartState()
		{
			// The target height is the player's position at the start of the state. The player's
			// later movement is not tracked.
			FinalPosition = Ben10GameManager.Instance.Ben10PlayerManager.Ben10PlayerController.transform.position;
			FlySpeed = EnemyController.EnemyConfig.AdvanceSpeed;
			
			base.StartState();
		}

		protected override void FinishActions()
		{
			
			base.FinishActions();

		}
		protected virtual void Update()
		{
			float forwardMovement = Time.deltaTime * FlySpeed;
			// The enemy stops 4 units above the target rather than at its exact height.
			if (EnemyController.transform.position.y <= FinalPosition.y+4)
			{
				ChangeState((int)EnemyStateEnum.Idle, true);
			}
			else
			{
				EnemyController.transform.position += new Vector3(0, -forwardMovement, 0);
			}
			
		}
		#endregion
	}
}

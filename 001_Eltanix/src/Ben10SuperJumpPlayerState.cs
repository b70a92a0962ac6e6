/*
 * Lifts the player straight up until it is JumpHeight above its starting height. From then on it
 * keeps rising while also moving forward by the same step, counts down LaunchTime, and changes to
 * Fall when that reaches zero. Lane, jump, roll, tap and floor-hit events are ignored for the
 * whole state.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class Ben10SuperJumpPlayerState : Ben10PlayerState
    {
        #region variables
        public float JumpHeight = 0.0f;

        public float LaunchTime = 0.0f;

        protected float Speed = 0.0f;

        protected float ActualHeight = 0.0f;

        protected float RemainingLaunchTime = 0.0f;
        #endregion

        public Ben10SuperJumpPlayerState()
            : base()
        {

        }

        #region EventHandler
		public override void OnChangeLane(ElvaLia.ChangeLaneDirection _direction)
        {

        }

        public override void OnJump()
        {

        }

        public override void OnRoll()
        {

        }

        public override void OnTap()
        {

        }

        //Anular Colisiones con el piso
        public override void OnHitFloor(ElvaLia.CollisionData collisionData)
        {

        }

		#endregion

		#region BaseState
		protected override void StartActions()
        {
            base.StartActions();
            // Example: MoveSpeed 10 gives Speed 20, so at deltaTime 0.02 the player moves 0.4
            // units per frame.
            Speed = PlayerController.Config.MoveConfig.MoveSpeed*2;
            // The start height is captured once, and the climb threshold is this value plus
            // JumpHeight.
            ActualHeight = PlayerController.gameObject.transform.position.y;
            RemainingLaunchTime = LaunchTime;
        }

        public override void FinishState()
        {
            base.FinishState();
        }

		public virtual void Update()
        {
            if (!IsPaused)
            {
                float speed = Time.deltaTime * Speed;

                PlayerController.transform.position = PlayerController.transform.position + new Vector3(0, speed, 0);

                // Below the threshold only y changes. At or above it, z advances too and the
                // launch countdown runs.
                if (PlayerController.transform.position.y >= ActualHeight + JumpHeight)
                {
                    RemainingLaunchTime -= Time.deltaTime;
                    PlayerController.transform.position = PlayerController.transform.position + new Vector3(0, 0, speed);

                    if (RemainingLaunchTime <= 0 && !IsPaused)
                    {
                        ChangeState((int)Ben10PlayerStateEnum.Fall, true);
                    }
                }
            }
        }
		#endregion
    }
}

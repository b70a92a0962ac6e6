/*
 * Runs the player along a wall and routes input from there. Each Update moves the
 * CharacterController sideways by FixVelocityToWall, up toward HeightWallPosition in proportion to
 * the gap, and forward by CurrentSpeed, spending WallRunDistance. The run ends through
 * ApplyTransitionOnFinishWall when the distance runs out, unless InfiniteWallRun is set. It also
 * ends in FixedUpdate once WallRunTime has passed without side contact. Lane input may become a
 * side attack; otherwise it jumps to an opposite wall found by raycast, or falls.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class Ben10WallRunPlayerState : WallRunPlayerState
    {
        #region Variables

        protected Ben10EnemyDetector EnemyDetector;

        /// <summary>
        /// Height the run climbs toward, taken from the last wall-run module hit. It stays 0 until
        /// such a hit.
        /// </summary>
        protected float HeightWallPosition;
		#endregion

		#region Config

		/// <summary>
		/// Maximum raycast length when looking for the opposite wall.
		/// </summary>
		public float MaxDistanceBetweenWalls = 7;

		#endregion

		public Ben10WallRunPlayerState()
            : base()
        { }

		#region BaseState

		public override void OnChangeLane(ElvaLia.ChangeLaneDirection _direction)
        {
            // An attack happens only with the detector set and MoveAttack on: Left needs an enemy
            // in the Up zone, Right one in the Down zone. All other cases are wall lane changes.
            if (null != EnemyDetector && PlayerController.Config.AttackConfig.MoveAttack)
            {
                if (_direction == ChangeLaneDirection.Left && null != EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.LocationUp))
                {
                    ChangeState((int)Ben10PlayerStateEnum.LeftAttack, true);
                }
                else if (_direction == ChangeLaneDirection.Right && null != EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.LocationDown))
                {
                    ChangeState((int)Ben10PlayerStateEnum.RightAttack, true);
                }
                else
                {
                    OnWallChangeLane(_direction);
                }
            }
            else
            {
                OnWallChangeLane(_direction);
            }
        }

        public override void OnHitModuleObject(CollisionData data)
        {
            // Only wall-run modules update the height, and other hits are dropped without calling
            // the base. Example: module y 2 with WallRunHeigth 3 gives 5.
            if (data.ModuleObject.Config.IsWallRunEnabled)
            {
                HeightWallPosition = data.ModuleObject.transform.position.y + data.ModuleObject.Config.WallRunHeigth;
            }
        }

        public override void OnJump()
        {
            if (null != EnemyDetector && PlayerController.Config.AttackConfig.JumpAttack)
            {
                if (null != EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.LocationAround))
                {
                    ChangeState((int)Ben10PlayerStateEnum.UpAttack, true);
                }
                else
                {
                    base.OnJump();
                }
            }
            else
            {
                base.OnJump();
            }
        }

        public override void OnRoll()
        {
            if (null != EnemyDetector && PlayerController.Config.AttackConfig.RollAttack)
            {
                // On the wall a roll checks the Behind zone and enters FrontAttack.
                if (null != EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.LocationBehind))
                {
                    ChangeState((int)Ben10PlayerStateEnum.FrontAttack, true);
                }
                else
                {
                    base.OnRoll();
                }
            }
            else
            {
                base.OnRoll();
            }
        }

        public override void OnTap()
        {
            // With both skill flags set the tap is accepted but has no effect here; otherwise it
            // is ignored too.
            if (PlayerController.Config.AttackConfig.CanDoSkill && PlayerController.Config.AttackConfig.IsSkillAvailable)
            {
            }
        }

        #endregion
        protected override void FixedUpdate()
        {
            if (IsStarted && !IsFinished && !IsPaused)
            {
                // Equality means only pure side contact counts. Touching a side and the ground
                // together reads as off the wall.
                bool onWall = PlayerController.CharacterController.collisionFlags == CollisionFlags.Sides;

                if (CurrentTime > WallRunTime && !onWall)
                {
                    ApplyTransitionOnFinishWall();
                }
            }
        }

        protected override void StartActions()
        {
            if (null != ((Ben10PlayerController)PlayerController))
            {
                ((Ben10PlayerController)PlayerController).EnableShadow(false);
            }

            base.StartActions();
            EnemyDetector = ((Ben10PlayerController)PlayerController).GetEnemyDetector();
        }

        protected override void Update()
        {
            if (IsStarted && !IsFinished && !IsPaused)
            {
                if (null != PlayerController)
                {
                    if (null != PlayerController.CharacterController)
                    {
                        float deltaTime = Time.deltaTime;
                        CurrentTime += deltaTime;
                        // Distance ends the run unless InfiniteWallRun is set. Example: 0.1 left,
                        // less than one 0.2 step, finishes on the following frame.
                        if (WallRunDistance <= 0 && !PlayerController.Config.WallRunConfig.InfiniteWallRun) // Caso en el que terminó la distancia
                        {
                            ApplyTransitionOnFinishWall();
                        }
                        else
                        {
                            // Example: HeightWallPosition 5, y 4, deltaTime 0.02, CurrentSpeed 10
                            // gives 1 × 0.02 × 5 = 0.1 up and 0.2 forward. The climb slows as the
                            // gap shrinks, and a negative gap moves down.
                            float upSpeed = (HeightWallPosition - PlayerController.transform.position.y) * deltaTime * (PlayerController.Data.CurrentSpeed / 2);
                            
                            float forwardSpeed = deltaTime * PlayerController.Data.CurrentSpeed;

                            PlayerController.CharacterController.Move(new Vector3(FixVelocityToWall, upSpeed, forwardSpeed));
                            // Only forward movement uses up the distance.
                            WallRunDistance -= forwardSpeed;
                        }
                    }
                }
            }
        }
        #region CustomMethods
        // Del caso en el que no se da un cambio de lado sino que se continua corriendo
        public virtual void OnWallChangeLane(ChangeLaneDirection _direction)
        {
            // A request toward the wall the player is already on does nothing.
            if (_direction != CurrentWallDirection)
            {
                if (_direction == ChangeLaneDirection.Right)
                {
                    // If a wall is found, the player switches to the wall-run lane change in that
                    // direction; otherwise it falls to that side.
                    if (CheckWallOnDirection(_direction))
                    {
                        ChangeState((int)Ben10PlayerStateEnum.WallRunChangeLaneRight, true);
                    }
                    else
                    {
                        ChangeState((int)Ben10PlayerStateEnum.WallRunFallRight, true);
                    }
                }
                else
                {
                    if (CheckWallOnDirection(_direction))
                    {
                        ChangeState((int)Ben10PlayerStateEnum.WallRunChangeLaneLeft, true);
                    }
                    else
                    {
                        ChangeState((int)Ben10PlayerStateEnum.WallRunFallLeft, true);
                    }
                }
            }
        }

        /// <summary>
        /// Raycasts from the player's position for up to MaxDistanceBetweenWalls. The result is
        /// true only if the first collider hit has a ModuleObject in its parents with
        /// IsWallRunEnabled, so anything nearer blocks the wall.
        /// </summary>
        public virtual bool CheckWallOnDirection(ChangeLaneDirection direction)
        {
            bool isAWall = false;
            var angle = Vector3.zero;
            // Right casts along Vector3.right and Left along Vector3.left, toward the wall asked for.
            if (direction == ChangeLaneDirection.Right)
            {
                angle = Vector3.right;
            }
            else
            {
                angle = Vector3.left;
            }
            RaycastHit hit;
            // Hace un cast que chequea si hay una pared al lado
            if (Physics.Raycast(PlayerController.transform.position, angle, out hit, MaxDistanceBetweenWalls))
            {
                var moduleObject = hit.collider.gameObject.GetComponentInParent<ModuleObject>();
                if (null != moduleObject && moduleObject.Config.IsWallRunEnabled)
                {
                    isAWall = true;
                }
            }
            return isAWall;
        }
        #endregion
    }
}

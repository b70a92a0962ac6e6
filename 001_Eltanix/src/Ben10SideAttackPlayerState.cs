/*
 * Drives a sideways attack dash. On start it picks the nearest enemy from the detector, searching
 * the Up zone for a Left move and the Down zone otherwise, locks that enemy, and aims the player
 * at its attack point. That point is clamped to at most one track width from the player. Each
 * Update then moves the CharacterController toward the point until the player's x falls inside the
 * destination range or its z reaches the target, and then applies the queued transition. When no
 * enemy is found, movement is left to the base lane change. Input during the dash only queues the
 * next state, and module hits are resolved by attacking or avoiding the enemy.
 */
using System.Collections.Generic;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class Ben10SideAttackPlayerState : Ben10ChangeLanePlayerState
    {
        #region Variables

        /// <summary>
        /// Attack point of the locked enemy, possibly with x clamped to one TrackWidth from the
        /// player. LookAt aims at it and Update steers toward it.
        /// </summary>
        protected Vector3 TargetPosition;

        protected float JumpSpeed;

        protected float JumpHeight;

        protected AnimationCurve JumpCurve;

        /// <summary>
        /// Seconds since the dash began. It is reset to 0 in StartActions and grown by
        /// Time.deltaTime on each targeted Update.
        /// </summary>
        protected float CurrentTime;

        protected float LastHeight;

        /// <summary>
        /// Set when StartActions finds no enemy in the searched zone. Update then hands movement to
        /// the base lane change instead of steering toward TargetPosition.
        /// </summary>
        protected bool IgnoreTargetPosition;

        /// <summary>
        /// StartActions raises animator layer 1 to full weight only when this and the config's
        /// CombileLayers are both true. FinishActions sets the layer back to 0 either way.
        /// </summary>
        public bool MustCombineLayer = true;

		#endregion

        #region Config

        public float MinHeightToAirAttack = 1;

        /// <summary>
        /// Name of the particle config that ActivateTrail looks up. A null or empty name makes
        /// ActivateTrail do nothing.
        /// </summary>
        public string TrailName = "attack_trail";

		#endregion

		#region EventHandler

		/// <summary>
		/// Jump, roll and lane input do not interrupt the dash. They only record which state
		/// ApplyTransitionOnFinish will enter when it ends.
		/// </summary>
		public override void OnJump()
        {
            TransitionOnFinish = (int)Ben10PlayerStateEnum.Jump;
        }

        public override void OnRoll()
        {
            TransitionOnFinish = (int)Ben10PlayerStateEnum.Roll;
        }

        public override void OnDoubleTap()
        {
            base.OnDoubleTap();
        }

        public override void OnChangeLane(ElvaLia.ChangeLaneDirection _direction)
        {

            // Right queues ChangeLaneRight, and every other direction queues ChangeLaneLeft.
            if (_direction == ChangeLaneDirection.Right)
            {
                TransitionOnFinish = (int)Ben10PlayerStateEnum.ChangeLaneRight;
            }
            else
            {
                TransitionOnFinish = (int)Ben10PlayerStateEnum.ChangeLaneLeft;
            }
        }

        // En caso de que se choque con un modulo físico, no se debe chocar
        public override void OnHitModuleObject(CollisionData collisionData)
        {
            // Only collisions whose config type is ENEMY are handled here; every other hit
            // goes to the base lane-change handling.
            if (null != collisionData && null != collisionData.ModuleObject && null != collisionData.ModuleObject.Config && ModuleObjectType.ENEMY == collisionData.ModuleObject.Config.ObjectType)
            {
                // A non-null controller is required. With a current character and AvoidAttack off
                // the hit becomes an attack; otherwise the enemy is avoided.
                if (null != PlayerController)
                {
                    if (null != ((Ben10PlayerController)PlayerController).CurrentCharacter && !PlayerController.Config.AttackConfig.AvoidAttack) // El player puede atacar objetos
                    {
                        // AttackPosition is cleared before AttackModuleObject switches state.
                        PlayerController.Data.AttackPosition = false; // No ha atacado porque chocó
                        AttackModuleObject(collisionData);
                    }

                    else
                    {
                        // In avoid mode, an EnemyController on the hit object is unlocked, undoing
                        // StartActions' LockState(true), and told it was avoided. The player then
                        // returns to the track on the side it came from.
                        EnemyController ec = collisionData.HitInfo.gameObject.GetComponent<EnemyController>();
                        if (ec != null) // Ataque a un enemigo
                        {
                            PlayerController.Data.AttackPosition = false; // No ha atacado porque chocó
                            ec.LockState(false);
                            collisionData.HitInfo.gameObject.GetComponent<EnemyController>().NotifyAvoided();
                            // A Left dash returns through ReturnToTrackLeft, and any other
                            // direction through ReturnToTrackRight.
                            if (CurrentChangeDirection == ChangeLaneDirection.Left)
                            {
                                ChangeState((int)Ben10PlayerStateEnum.ReturnToTrackLeft, true);
                            }
                            else
                            {
                                ChangeState((int)Ben10PlayerStateEnum.ReturnToTrackRight, true);
                            }
                        }
                        else
                        {
                            // Without an EnemyController on the hit object, no enemy is notified
                            // and the player goes straight to the matching avoid state.
                            if (CurrentChangeDirection == ChangeLaneDirection.Left)
                            {
                                ChangeState((int)Ben10PlayerStateEnum.AvoidEnemyLeft, true);
                            }
                            else
                            {
                                ChangeState((int)Ben10PlayerStateEnum.AvoidEnemyRight, true);
                            }
                        }
                    }
                }
            }
            else
            {
                base.OnHitModuleObject(collisionData);
            }
        }

		#endregion

		#region BaseState

        protected override void FixedUpdate()
        {

        }

		/// <summary>
		/// Shadow and animator layer are set before base.StartActions. IgnoreTargetPosition,
		/// AttackPosition and EnemyDetector are set after it, so those are the values the dash runs
		/// with.
		/// </summary>
		protected override void StartActions()
        {
            if (null != ((Ben10PlayerController)PlayerController))
            {
                ((Ben10PlayerController)PlayerController).EnableShadow(true);
            }

            if (PlayerController.Config.AttackConfig.CombileLayers && MustCombineLayer)
            {
                SetAnimatorLayerWeight(1, 1.0f);
            }

            base.StartActions();

            IgnoreTargetPosition = false;
            PlayerController.Data.AttackPosition = true;
            // The detector must be fetched before the target search below, which calls it on both
            // branches.
            EnemyDetector = ((Ben10PlayerController)PlayerController).GetEnemyDetector();

            if (null != PlayerController)
            {
                ModuleObject target = null;
                ActivateTrail(true);
                // The dash moves at AttackSpeed rather than the usual lane-change speed.
                // StartActions also copies AttackSpeed into JumpSpeed below.
                ChangeLaneSpeed = PlayerController.Config.AttackConfig.AttackSpeed;
                // The lane held before the dash is kept as PreviousLane.
                PlayerController.Data.PreviousLane = PlayerController.Data.ActualLane;

                if (CurrentChangeDirection == ChangeLaneDirection.Left)
                {
                    target = EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.LocationUp);
                    // A found enemy is locked with LockState(true). The avoid path in
                    // OnHitModuleObject unlocks an EnemyController with LockState(false).
                    if (target != null)
                    {
                        ((DestructibleObject)target).LockState(true);
                        TargetPosition = ((DestructibleObject)target).AttackPosition.position;

                        // Example: player x 0, TrackWidth 3, attack point x 5. The gap is 5, which
                        // is more than 3, so the target becomes x 3 with the enemy's y and z kept.
                        if (TargetPosition.x - PlayerController.transform.position.x > PlayerController.Data.TrackWidth)
                        {
                            TargetPosition = new Vector3(PlayerController.transform.position.x + PlayerController.Data.TrackWidth, TargetPosition.y, TargetPosition.z);
                        }
                    }
                    else
                    {
                        IgnoreTargetPosition = true;
                    }
                }
                else
                {
                    target = EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.LocationDown);
                    if (target != null)
                    {
                        ((DestructibleObject)target).LockState(true);
                        TargetPosition = ((DestructibleObject)target).AttackPosition.position;

                        // Mirror of the Left clamp. Example: player x 0, attack point x -5,
                        // TrackWidth 3. The gap is 5, so the target becomes x -3.
                        if (PlayerController.transform.position.x - TargetPosition.x > PlayerController.Data.TrackWidth)
                        {
                            TargetPosition = new Vector3(PlayerController.transform.position.x - PlayerController.Data.TrackWidth, TargetPosition.y, TargetPosition.z);
                        }
                    }
                    else
                    {
                        IgnoreTargetPosition = true;
                    }
                }

                // The player is turned to face the target. FinishState restores
                // Quaternion.identity afterwards.
                PlayerController.gameObject.transform.LookAt(TargetPosition);

                // With no target the base lane change moves by the speed's sign, negative to the left.
                CurrentChangeLaneSpeed = IgnoreTargetPosition && CurrentChangeDirection == ChangeLaneDirection.Left ? -ChangeLaneSpeed : ChangeLaneSpeed;
                // Timer and jump values are reset on every start, so a reused state begins fresh.
                // JumpHeight is always 10.
                CurrentTime = 0.0f;
                LastHeight = 0.0f;
                JumpHeight = 10.0f;
                JumpSpeed = PlayerController.Config.AttackConfig.AttackSpeed;
                JumpCurve = PlayerController.Config.AttackConfig.MoveAttackCurve;
                // A transition already queued before start is kept. Only 0, meaning nothing
                // queued, defaults to Run.
                if (0 == TransitionOnFinish)
                {
                    TransitionOnFinish = (int)Ben10PlayerStateEnum.Run;
                }
            }
        }

        /// <summary>
        /// After the base finish, the lane is recentred, the rotation is reset and the trail is
        /// hidden, in that order.
        /// </summary>
        public override void FinishState()
        {
            base.FinishState();
            BackToCenterLane();
            PlayerController.gameObject.transform.rotation = Quaternion.identity;
			ActivateTrail(false);
        }

        /// <summary>
        /// AttackPosition, set true in StartActions, is cleared before the base transition runs.
        /// </summary>
        protected override void ApplyTransitionOnFinish()
        {
            PlayerController.Data.AttackPosition = false;
            base.ApplyTransitionOnFinish();
        }

        protected override void Update()
        {
            // With no target, the whole frame is the base lane-change update.
            if (IgnoreTargetPosition)
            {
                base.Update();
            }
            else
            {
                if (IsStarted && !IsFinished && !IsPaused)
                {
                    if (null != PlayerController)
                    {
                        if (null != PlayerController.CharacterController)
                        {
                            CurrentTime += Time.deltaTime;
                            // The offset to the target is taken before the arrival test, from this
                            // frame's position.
                            Vector3 direction = TargetPosition - PlayerController.transform.position;

                            #region START_BUG_TANKED

                            // Arrival test on x, with both bounds inclusive. Once inside,
                            // IsStarted is cleared and the transition applied, and the method
                            // returns before moving again this frame.
                            if (PlayerController.transform.position.x >= MinDestinationX && PlayerController.transform.position.x <= MaxDestinationX)
                            {
                                IsStarted = false;
                                ApplyTransitionOnFinish();
                                return;
                            }

                            // Normalizing makes speed depend only on the multipliers. Example:
                            // CurrentChangeLaneSpeed 20 and deltaTime 0.02 give 0.4 units from the
                            // first Move plus 0.02 from the second, 0.42 in all.
                            direction.Normalize();
                            PlayerController.CharacterController.Move(new Vector3(direction.x, direction.y, direction.z) * Time.deltaTime * CurrentChangeLaneSpeed);
                            PlayerController.CharacterController.Move(direction * Time.deltaTime);
                            #endregion
                            // The dash also ends once the player's z comes within Offset of the
                            // target's z.
                            if (PlayerController.transform.position.z >= TargetPosition.z - Offset)
                            {
                                ApplyTransitionOnFinish();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The detector's pending destroy list is cleared and layer 1's weight is dropped to 0
        /// after the base finish.
        /// </summary>
        protected override void FinishActions()
        {
            base.FinishActions();

            EnemyDetector.ClearObjectsToDestroy();

            SetAnimatorLayerWeight(1, 0.0f);
        }

		#endregion

		#region CustomMethods
        /// <summary>
        /// Resolves an attack hit in one of three ways. The "Boss_Hex" config id puts the boss's
        /// parent controller into Hurt. A Ben10DestructibleBoxController is hurt with the current
        /// character's Attack. Anything else damages the detector's queued enemies. In every case a
        /// Left dash enters LeftHitAttack and any other direction RightHitAttack.
        /// </summary>
        protected virtual void AttackModuleObject(CollisionData collisionData)
        {
            if (collisionData.ModuleObject.Config.Id.Equals("Boss_Hex"))
            {
                if (CurrentChangeDirection == ChangeLaneDirection.Left)
                {
                    ChangeState((int)Ben10PlayerStateEnum.LeftHitAttack, true); // Este permite moverse a los lados
                }
                else
                {
                    ChangeState((int)Ben10PlayerStateEnum.RightHitAttack, true); // Este permite moverse a los lados
                }
                // The boss change runs after the player's own state change. GetComponentInParent
                // searches the module object and its parents.
                collisionData.ModuleObject.gameObject.GetComponentInParent<Ben10BossEnemyController>().ChangeState((int)Eltanix.BossStateEnum.Hurt);
            }
            else if (null != collisionData.HitInfo.gameObject.GetComponent<Ben10DestructibleBoxController>())
            {
                collisionData.HitInfo.gameObject.GetComponent<ElvaLia.DestructibleObject>().GetHurt(PlayerController.CurrentCharacter.Level.Attack, true);
                if (CurrentChangeDirection == ChangeLaneDirection.Left)
                {
                    ChangeState((int)Ben10PlayerStateEnum.LeftHitAttack, true); // Este permite moverse a los lados
                }
                else
                {
                    ChangeState((int)Ben10PlayerStateEnum.RightHitAttack, true); // Este permite moverse a los lados
                }
            }
            else
            {
                AttackAffectedEnemies(collisionData);
                if (CurrentChangeDirection == ChangeLaneDirection.Left)
                {
                    ChangeState((int)Ben10PlayerStateEnum.LeftHitAttack, true); // Este permite moverse a los lados
                }
                else
                {
                    ChangeState((int)Ben10PlayerStateEnum.RightHitAttack, true); // Este permite moverse a los lados
                }
            }
        }
        /// <summary>
        /// Damages every object in the detector's ObjectsToDestroy with the main character's
        /// Attack; a null or empty list does nothing. The foreach casts each item to
        /// EnemyController.
        /// </summary>
        protected virtual void AttackAffectedEnemies(CollisionData collisionData)
        {
            List<DestructibleObject> enemyList = new List<DestructibleObject>();
            enemyList = EnemyDetector.ObjectsToDestroy;
            if (null != enemyList && enemyList.Count > 0)
            {
                foreach (EnemyController collider in enemyList)
                {
                    collider.GetHurt(PlayerController.MainCharacter.Level.Attack, true);
                }
            }
        }

        /// <summary>
        /// Shows or hides the trail renderer of the particle config named TrailName. It acts only
        /// when every link of the chain is present and the config is a CharacterTrailConfig;
        /// otherwise it does nothing.
        /// </summary>
        protected void ActivateTrail(bool activate)
        {
            if(null != PlayerController && null != PlayerController.CurrentCharacter && null != PlayerController.CurrentCharacter.ParticlesController && !string.IsNullOrEmpty(TrailName))
            {
                CharacterParticleConfig particleConfig = PlayerController.CurrentCharacter.ParticlesController.GetParticleConfig(TrailName);

                if(null != particleConfig && particleConfig is CharacterTrailConfig)
                {
                    CharacterTrailConfig trailConfig = (particleConfig as CharacterTrailConfig);
                    TrailRenderer trailRenderer = trailConfig.GetTrailInstance();
                    if(trailRenderer != null)
                        trailRenderer.gameObject.SetActive(activate);
                }
            }
        }

		#endregion
    }
}

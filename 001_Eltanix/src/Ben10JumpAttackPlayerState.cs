/*
 * Moves the player straight at the attack point of the enemy below and resolves the hit as either
 * damage or an avoid. StartState picks the target through the enemy detector. Update then closes
 * the distance each frame and calls EnemyCollided on arrival, and a collision with any enemy
 * module object ends the same way. When no target is found, the state leaves at once through
 * DefaultTransitionOnFinish.
 */
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    /// <summary>
    /// Eltanix-specific jump attack state. Overrides EnemyCollided with avoid/stagger path.
    /// </summary>
    public class Ben10JumpAttackPlayerState : JumpPlayerState
    {
        protected Vector3 TargetPosition;
        protected EnemyController TargetEnemy;
        /// <summary>
        /// True when no usable target was found; Update then falls back to the base jump movement.
        /// </summary>
        protected bool IgnoreTargetPosition;

        public Ben10JumpAttackPlayerState() : base()
        {
        }

        public override void OnHitModuleObject(CollisionData collisionData)
        {
            // Only module objects configured as ENEMY take the attack path; other hits use the
            // base handling. The EnemyController is taken from the hit object, and if it has none,
            // EnemyCollided falls back to ApplyTransitionOnFinish.
            if (collisionData != null && collisionData.ModuleObject != null && collisionData.ModuleObject.Config != null && collisionData.ModuleObject.Config.ObjectType == ModuleObjectType.ENEMY)
            {
                var enemyController = collisionData.HitInfo.gameObject.GetComponent<EnemyController>();
                EnemyCollided(enemyController);
            }
            else
            {
                base.OnHitModuleObject(collisionData);
            }
        }

        public override void StartState()
        {
            if ((Ben10PlayerController)PlayerController != null)
            {
                ((Ben10PlayerController)PlayerController).EnableShadow(false);
            }

            base.StartState();
            IgnoreTargetPosition = false;
            // AttackPosition stays true until EnemyCollided clears it on either outcome.
            PlayerController.Data.AttackPosition = true;

            Ben10EnemyDetector enemyDetector = PlayerController.GetComponentInChildren<Ben10EnemyDetector>();
            bool hasTarget = false;

            if (enemyDetector != null)
            {
                ModuleObject nearestEnemy = enemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ENEMY_BELOW);

                if (nearestEnemy != null)
                {
                    EnemyController enemyController = GameObjectUtils.GetComponentInHierarchy<EnemyController>(nearestEnemy.gameObject, true, true);
                    // A target needs both an EnemyController and its AttackPosition transform. If
                    // either is missing, the error is logged and the base movement is used.
                    if (enemyController != null && enemyController.AttackPosition != null)
                    {
                        TargetPosition = enemyController.AttackPosition.position;
                        TargetEnemy = enemyController;
                        hasTarget = true;
                    }
                    else
                    {
                        Debug.LogError("[Ben10JumpAttackPlayerState] You found a Module Object with no EnemyController inside: " + nearestEnemy.name);
                        IgnoreTargetPosition = true;
                    }
                }
                else
                {
                    IgnoreTargetPosition = true;
                }
            }

            if (!hasTarget)
            {
                // hasTarget is false both when the detector is missing and when no usable enemy
                // was found, and in either case the state switches away right away.
                ChangeState(DefaultTransitionOnFinish);
            }
        }

        protected override void Update()
        {
            if (IgnoreTargetPosition == true)
            {
                base.Update();
            }
            else if (IsStarted && !IsFinished && !IsPaused && PlayerController != null && PlayerController.CharacterController != null)
            {
                float deltaTime = Time.deltaTime;
                // The step is RollAttackSpeed times deltaTime, clamped to the remaining distance
                // so the player never passes the target. At speed 20 and 0.02 s the step is 0.4,
                // but with only 0.3 left it is cut to 0.3.
                Vector3 dir = TargetPosition - PlayerController.transform.position;

                //normalize
                dir = Vector3.ClampMagnitude(dir.normalized * PlayerController.Config.AttackConfig.RollAttackSpeed * deltaTime, dir.magnitude);

                PlayerController.CharacterController.Move(dir);

                // Within 0.05 units the attack counts as landed.
                if (Vector3.Distance(PlayerController.transform.position, TargetPosition) < 0.05f)
                {
                    EnemyCollided(TargetEnemy);
                }
            }
        }

        protected virtual void EnemyCollided(EnemyController enemyController)
        {
            if (PlayerController != null && enemyController != null)
            {
                // Both paths clear AttackPosition. With AvoidAttack off, the enemy takes the
                // current character's level attack value and the state goes to AttackOnAir. With
                // it on, the enemy is told it was avoided and the state goes to AvoidEnemyUp.
                if (PlayerController.Config.AttackConfig.AvoidAttack == false)
                {
                    PlayerController.Data.AttackPosition = false;
                    enemyController.GetHurt(PlayerController.CurrentCharacter.Level.Attack, true);
                    ChangeState((int)Ben10PlayerStateEnum.AttackOnAir);
                }
                else
                {
                    PlayerController.Data.AttackPosition = false;
                    enemyController.NotifyAvoided();
                    ChangeState((int)Ben10PlayerStateEnum.AvoidEnemyUp);
                }
            }
            else
            {
                // With no controller or no enemy, the state ends through the normal finish
                // transition.
                ApplyTransitionOnFinish();
            }
        }

    }
}

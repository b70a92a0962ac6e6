/*
 * Run state that turns on animator layer 1 while it is active and resolves enemy collisions
 * immediately. The enemy is hurt with the character's attack level and the player moves to the
 * front hit attack. Other collisions, and collisions without module data or config, fall to the
 * base run handling.
 */
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    public class Ben10MultiLayerRunPlayerState : Ben10RunPlayerState
    {
        public override void OnHitModuleObject(CollisionData collisionData)
        {
            if (collisionData != null && collisionData.ModuleObject != null && collisionData.ModuleObject.Config != null)
            {
                // An enemy is hurt by the player here, and the player then moves to the front hit
                // attack.
                if(collisionData.ModuleObject.Config.ObjectType == ModuleObjectType.ENEMY)
                {
                    // The attack position flag is cleared before the enemy takes damage and the
                    // state changes.
                    PlayerController.Data.AttackPosition = false;
                    collisionData.HitInfo.gameObject.GetComponent<EnemyController>().GetHurt(PlayerController.CurrentCharacter.Level.Attack, true);
                    this.ChangeState((int)Ben10PlayerStateEnum.FrontHitAttack, true);
                }
                else
                {
                    base.OnHitModuleObject(collisionData);
                }
            }
            else
            {
                base.OnHitModuleObject(collisionData);
            }
        }

        protected override void StartActions()
        {
            base.StartActions();
            // Layer 1 goes to full weight on start and back to zero in FinishActions, so it only
            // blends while this state runs.
            this.SetAnimatorLayerWeight(1, 1);
        }

        protected override void FinishActions()
        {
            base.FinishActions();
            this.SetAnimatorLayerWeight(1, 0);
        }
    }
}

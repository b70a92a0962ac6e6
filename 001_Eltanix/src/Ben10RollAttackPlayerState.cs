/*
 * Roll used as an attack. On start it enables the shadow, sets the attack position flag, and
 * replaces roll speed and distance with the attack values. It also weights animator layer 1 if
 * configured and shows the character's trail. Finishing zeroes the layer and hides the trail.
 * While rolling, a collision with an ENEMY module object resolves by AvoidAttack, the object's Id
 * and the current character's Id into a hit, throw, avoid or box-damage outcome. Collisions
 * lacking module data, or with other object types, use the base roll handling.
 */
using ElvaLia;
using System;
using UnityEngine;

namespace Eltanix
{
    public class Ben10RollAttackPlayerState : RollPlayerState
    {
        /// <summary>
        /// Key looked up on the character's particles controller. A null or empty value turns trail
        /// toggling off entirely.
        /// </summary>
        [SerializeField]
        public String TrailName = "attack_trail";

        public override void OnHitModuleObject(CollisionData collisionData)
        {
            if (collisionData != null && collisionData.ModuleObject != null && collisionData.ModuleObject.Config != null)
            {
                
                // Only ENEMY objects are handled here; anything else falls to the base roll
                // collision logic.
                if (collisionData.ModuleObject.Config.ObjectType == ModuleObjectType.ENEMY)
                {
                    // The attack branch needs a current character and AvoidAttack turned off.
                    if (PlayerController.CurrentCharacter != null && !PlayerController.Config.AttackConfig.AvoidAttack)
                    {
                        // The boss with this id is not damaged directly; its controller is moved
                        // to state 6 and the player to the front hit attack.
                        if (collisionData.ModuleObject.Config.Id.Equals("Boss_Hex"))
                        {
                            PlayerController.Data.AttackPosition = false;
                            this.ChangeState((int)Ben10PlayerStateEnum.FrontHitAttack, true);
                            collisionData.ModuleObject.gameObject.GetComponentInParent<Ben10BossEnemyController>().ChangeState((int)Ben10PlayerStateEnum.ChangeLaneRight);
                        }
                        else
                        {
                            PlayerController.Data.AttackPosition = false;

                            // When the current character's Id is "FourArms", the hit object is
                            // thrown rather than only struck.
                            if(((Ben10PlayerController)PlayerController).CurrentCharacter.Id.Equals("FourArms"))
                            {
                                Vector3 lineDirection = Vector3.zero;
                                // The nearest destructible's AttackPosition becomes the throw
                                // target. When no destructible is found, the target stays
                                // Vector3.zero.
                                if (((Ben10PlayerController)PlayerController).GetComponentInChildren<Ben10EnemyDetector>().GetNearestEnemyAtLocation(EnemyLocation.Destructibles) != null)
                                {
                                    DestructibleObject d = (DestructibleObject)((Ben10PlayerController)PlayerController).GetComponentInChildren<Ben10EnemyDetector>().GetNearestEnemyAtLocation(EnemyLocation.Destructibles);
                                    lineDirection = d.AttackPosition.position;
                                }
                                //Si es una caja o contenedor indistructible hay que lanzarlo
                                if (collisionData.HitInfo.gameObject.GetComponent<Ben10DestructibleBoxController>() != null)
                                {
                                    // A box controller is thrown but takes no damage in this
                                    // branch.
                                    collisionData.HitInfo.gameObject.GetComponent<Ben10DestructibleBoxController>().ThrowObject(lineDirection);
                                }
                                //Si no es un enemigo que hay que lanzar y destruir
                                else
                                {
                                    // Any other object is thrown and also hurt with the
                                    // character's attack level. This needs both
                                    // Ben10EnemyController and DestructibleObject on the hit
                                    // GameObject.
                                    collisionData.HitInfo.gameObject.GetComponent<Ben10EnemyController>().ThrowEnemy(lineDirection);
                                    collisionData.HitInfo.gameObject.GetComponent<DestructibleObject>().GetHurt(((Ben10PlayerController)(this.PlayerController)).CurrentCharacter.Level.Attack, true);
                                }
                                // Both throw paths for this character end in ThrowObjects rather
                                // than FrontHitAttack.
                                this.ChangeState((int)Ben10PlayerStateEnum.ThrowObjects, true);
                            }
                            else
                            {
                                // Every other character deals its attack level as damage and moves
                                // to the front hit attack.
                                collisionData.HitInfo.gameObject.GetComponent<DestructibleObject>().GetHurt(((Ben10PlayerController)(this.PlayerController)).CurrentCharacter.Level.Attack, true);
                                this.ChangeState((int)Ben10PlayerStateEnum.FrontHitAttack, true);
                            }

                        }
                    }
                    else
                    {
                        // An avoided enemy is notified and the player avoids it to the front. A
                        // non-enemy is damaged only when it is a box, and the player then returns
                        // to the roll.
                        if (collisionData.HitInfo.gameObject.GetComponent<EnemyController>() != null)
                        {
                            PlayerController.Data.AttackPosition = false;
                            // The enemy controller is notified before the player changes to the
                            // front avoid state.
                            collisionData.HitInfo.gameObject.GetComponent<EnemyController>().NotifyAvoided();
                            this.ChangeState((int)Ben10PlayerStateEnum.AvoidEnemyFront, true);
                        }
                        else
                        {
                            // Only a Ben10DestructibleBoxController is damaged here. Anything else
                            // is passed through, and the player goes back to Roll either way.
                            Ben10DestructibleBoxController box = collisionData.HitInfo.gameObject.GetComponent<Ben10DestructibleBoxController>();
                            if (box != null)
                            {
                                box.GetHurt(((Ben10PlayerController)(this.PlayerController)).CurrentCharacter.Level.Attack, true);
                            }
                            this.ChangeState((int)Ben10PlayerStateEnum.Roll, true);
                        }
                    }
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
            if (((Ben10PlayerController)PlayerController) != null)
            {
                ((Ben10PlayerController)PlayerController).EnableShadow(true);
            }
            // The flag is set before base.StartActions, so it is already on while the base roll
            // start runs.
            PlayerController.Data.AttackPosition = true;
            base.StartActions();
            // These are assigned after base.StartActions, so the attack values are the ones in
            // effect for this roll.
            RollSpeed = PlayerController.Config.AttackConfig.RollAttackSpeed;
            MaxRollDistance = PlayerController.Config.AttackConfig.RollAttackDistance;
            // CombileLayers decides whether layer 1 blends in on start. FinishActions zeroes it
            // regardless.
            if (PlayerController.Config.AttackConfig.CombileLayers)
            {
                this.SetAnimatorLayerWeight(1, 1);
            }
            ActivateTrail(true);
        }

        protected override void FinishActions()
        {
            base.FinishActions();
            this.SetAnimatorLayerWeight(1, 0);
            ActivateTrail(false);
        }

        /// <summary>
        /// Shows or hides the trail by toggling its TrailRenderer's GameObject. It does nothing if
        /// the controller, character, particles controller, config or instance is missing, or if
        /// the config is not a CharacterTrailConfig.
        /// </summary>
        protected void ActivateTrail(bool activate)
        {
            if(PlayerController != null && PlayerController.CurrentCharacter != null && PlayerController.CurrentCharacter.ParticlesController != null && !String.IsNullOrEmpty(TrailName))
            {
                CharacterParticleConfig aux = PlayerController.CurrentCharacter.ParticlesController.GetParticleConfig(TrailName);
                if (aux != null && aux is CharacterTrailConfig)
                {
                    CharacterTrailConfig myTrail = (CharacterTrailConfig)aux;
                    TrailRenderer aux2 = myTrail.GetTrailInstance();
                    if (aux2 != null)
                    {
                        aux2.gameObject.SetActive(activate);
                    }

                }
            }
        }
    }
}

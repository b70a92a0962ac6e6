/*
 * Jump state whose height is the base jump height multiplied by JumpAfterAboveAttackMultiplier
 * once the base setup has run.
 */
using UnityEngine;

namespace ElvaLia
{
    public class AttackFromAbovePlayerState : JumpPlayerState
    {
        public override void OnJump()
        {
            base.OnJump();
        }

        protected override void ConfigJump()
        {
            base.ConfigJump();
            JumpHeight *= PlayerController.Config.JumpConfig.JumpAfterAboveAttackMultiplier;
                
        }
    }
}

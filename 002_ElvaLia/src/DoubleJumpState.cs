/*
 * Jump started from the air: it clears DoubleJumpEnable before the base start, scales the height
 * by DoubleJumpMultiplier and ignores further jump input.
 */
using UnityEngine;

namespace ElvaLia
{
    public class DoubleJumpState : JumpPlayerState
    {
        public override void StartState()
        {
            PlayerController.Data.DoubleJumpEnable = false;
            base.StartState();
        }

        public override void OnJump()
        {
        }

        protected override void ConfigJump()
        {
            base.ConfigJump();
            JumpHeight *= PlayerController.Config.JumpConfig.DoubleJumpMultiplier;
                
        }
    }
}

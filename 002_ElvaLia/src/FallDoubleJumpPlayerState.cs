/*
 * Fall state that ignores jump input, so no double jump starts from it.
 */
using UnityEngine;

namespace ElvaLia
{
    public class FallDoubleJumpPlayerState : FallPlayerState
    {
        public override void OnJump()
        {
        }
    }
}

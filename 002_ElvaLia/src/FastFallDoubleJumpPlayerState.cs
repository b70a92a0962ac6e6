/*
 * Fast fall that ignores jump input, so no double jump starts from it.
 */
using UnityEngine;

namespace ElvaLia
{
    public class FastFallDoubleJumpPlayerState : FastFallPlayerState
    {
        public override void OnJump()
        {
        }
    }
}

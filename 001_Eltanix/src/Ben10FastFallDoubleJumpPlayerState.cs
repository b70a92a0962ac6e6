using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// Eltanix-specific: OnJump is a no-op (can't double jump from fast fall double jump state).
    /// </summary>
    public class Ben10FastFallDoubleJumpPlayerState : FastFallPlayerState
    {
        public Ben10FastFallDoubleJumpPlayerState() : base()
        {
        }

        /// <summary>
        /// Empty on purpose: the double jump is already used.
        /// </summary>
        public override void OnJump()
        {
        }
    }
}

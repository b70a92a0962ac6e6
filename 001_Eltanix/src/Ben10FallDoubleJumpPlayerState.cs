namespace Eltanix
{
    /// <summary>
    /// Eltanix-specific: OnJump is a no-op (can't double jump from fall double jump state).
    /// </summary>
    public class Ben10FallDoubleJumpPlayerState : Ben10FallPlayerState
    {
        public Ben10FallDoubleJumpPlayerState()
            : base()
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

namespace Eltanix
{
    /// <summary>
    /// Eltanix-specific: ApplyTransitionOnFinish checks for a queued Jump for the jump anim.
    /// </summary>
    public class Ben10FallJumpPlayerState : Ben10FallPlayerState
    {
        public Ben10FallJumpPlayerState()
            : base()
        {
        }

        protected override void ApplyTransitionOnFinish()
        {
            // Only a queued jump at the natural end of the fall goes to the fast fall; other cases
            // use the base rules.
            if (!IsStarted && TransitionOnFinish == (int)Ben10PlayerStateEnum.Jump)
            {
                ChangeState((int)Ben10PlayerStateEnum.FastFall);
            }
            else
            {
                base.ApplyTransitionOnFinish();
            }
        }
    }
}

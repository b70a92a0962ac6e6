namespace Eltanix
{
    /// <summary>
    /// Eltanix-specific: ApplyTransitionOnFinish checks TransitionOnFinish==2 for jump anim.
    /// </summary>
    public class Ben10FallJumpPlayerState : Ben10FallPlayerState
    {
        public Ben10FallJumpPlayerState()
            : base()
        {
        }

        protected override void ApplyTransitionOnFinish()
        {
            // Only a queued jump at the natural end of the fall goes to state 8; other cases use
            // the base rules.
            if (!IsStarted && TransitionOnFinish == 2)
            {
                ChangeState(8);
            }
            else
            {
                base.ApplyTransitionOnFinish();
            }
        }
    }
}

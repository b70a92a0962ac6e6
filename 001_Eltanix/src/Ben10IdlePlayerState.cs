/*
 * Idle state that ignores all four inputs. On start it finds the scene's Rustbucket, calls
 * ShowBenHigh and repositions the player.
 */
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    /// <summary>
    /// Eltanix-specific idle state with Rustbucket references.
    /// </summary>
    public class Ben10IdlePlayerState : Ben10PlayerState
    {
        protected Rustbucket Rustbucket;
        protected Ben10MenuGameMode CurrentGameMode;

        public Ben10IdlePlayerState() : base()
        {
        }

        public override void OnChangeLane(ChangeLaneDirection _direction)
        {
            //Nothing
        }

        public override void OnJump()
        {
            //Nothing
        }

        public override void OnRoll()
        {
            //Nothing
        }

        public override void OnTap()
        {
            //Nothing
        }

        protected override void StartActions()
        {
            base.StartActions();

            // The scene is searched each time the state starts. When no Rustbucket exists, both
            // calls are skipped and the start goes on.
            Rustbucket = FindObjectOfType<Rustbucket>();
            if (Rustbucket != null)
            {
                Rustbucket.ShowBenHigh();
                Rustbucket.RepositionPlayer();
            }
        }

        protected override void FinishActions()
        {
            base.FinishActions();
        }
    }
}

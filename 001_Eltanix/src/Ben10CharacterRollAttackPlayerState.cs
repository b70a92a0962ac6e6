/*
 * Roll attack that switches on the character's Up attack effects after the inherited start, and
 * can play a named particle through the character's particle controller.
 */
using UnityEngine;

namespace Eltanix
{
    using ElvaLia;

    public class Ben10CharacterRollAttackPlayerState : Ben10RollAttackPlayerState
    {

        protected override void StartActions()
        {
            base.StartActions();
            if (this.PlayerController.CurrentCharacter != null)
            {
                this.PlayerController.CurrentCharacter.ActivateAttackEffects(ChangeLaneDirection.Up, true);
            }
        }

        protected override void FinishActions()
        {
            base.FinishActions();
        }

        protected ParticleSystem ShowParticle(string particleId)
        {
            // Stays null when the controller, character or particle controller is missing, so
            // callers must check the result.
            ParticleSystem particle = null;
            // Show respawn particle
            if (PlayerController != null && PlayerController.CurrentCharacter != null && PlayerController.CurrentCharacter.ParticlesController != null)
            {
                particle = PlayerController.CurrentCharacter.ParticlesController.PlayParticle(particleId);
            }

            return particle;
        }

    }
}

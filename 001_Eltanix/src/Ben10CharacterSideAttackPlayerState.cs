/*
 * Side attack that, after the inherited start, switches on the character's attack effects in the
 * current lane-change direction.
 */
using UnityEngine;

namespace Eltanix
{
	using ElvaLia;

	public class Ben10CharacterSideAttackPlayerState : Ben10SideAttackPlayerState
	{

		protected override void StartActions()
		{
			base.StartActions();
			if (this.PlayerController.CurrentCharacter != null)
			{
				this.PlayerController.CurrentCharacter.ActivateAttackEffects(this.CurrentChangeDirection, true);
			}
		}
	}
}

/*
 * Lets a trigger start an alternative path in the level generator, but only for allowed
 * characters. A collision finds the player controller and checks its current character against
 * ValidCharacters. On a match, it stores that character and the module that is active at that
 * moment. LaunchTrigger then asks the module generator to build path
 * AlternativePathIndexToActivate, but only if a collision has already stored a module, so a valid
 * collision must come before the launch.
 */
namespace Eltanix
{
	using System;	
	using System.Collections.Generic;

	using UnityEngine;
	using ElvaLia;

	/// <summary>
	/// Determines an specific action for activates the alternative path when the character figures appropaitly
	/// </summary>
	public class AlternativePathActivatorTrigger : TriggerModuleObject 
	{
		public int AlternativePathIndexToActivate;
		public List<string> ValidCharacters;

		/// <summary>
		/// LoadAlternativePathConfig sets these two fields together. CurrentModule works as the
		/// flag that a valid character has touched this trigger, and nothing in this class clears
		/// it after activation.
		/// </summary>
		protected GameCharacter CurrentCharacter;
		protected Module CurrentModule;

		#region Unity calls

		protected override void Awake ()
		{
			base.Awake ();

			CurrentCharacter = null;
			CurrentModule = null;
		}

		#endregion

		#region TriggerModuleObject

		public override void LaunchTrigger()
		{
			base.LaunchTrigger ();

			if(CurrentModule != null)
			{
				ActivateAlternativePath();
			}
		}

		public override void Collide (UnityEngine.ControllerColliderHit hit)
		{
			if (hit != null && hit.gameObject != null) {
				// The search starts from the hit's controller object, not the touched object. A
				// hit with no PlayerController in that hierarchy is ignored, and the collider
				// stays enabled.
				var playerController = GameObjectUtils.GetComponentInHierarchy<PlayerController>(hit.controller.gameObject, true, true);

				if (playerController != null) {
					CheckAlternativePathActivation(playerController);

					if (DisableColliderOnCollide) {
						if (Collider != null) {
							Collider.enabled = false;
						}
					}
				}
			}
		}

		public override void Collide (Collider collider)
		{
			if (collider != null && collider.gameObject != null) {

				// Collider hits always use the Eltanix player controller and ignore which object
				// touched the trigger.
				var playerController = Ben10GameManager.Instance.Ben10PlayerManager.Ben10PlayerController;

				if (playerController != null) {
					CheckAlternativePathActivation(playerController);

					if (DisableColliderOnCollide) {
						if (Collider != null) {
							Collider.enabled = false;
						}
					}
				}
			}
		}

		#endregion


		#region Utils

		protected virtual void CheckAlternativePathActivation(PlayerController playerController)
		{
			var character = playerController.CurrentCharacter;

			if(IsCorrectCharacter(character))
			{
					LoadAlternativePathConfig(character);
			}

		}

		protected virtual bool IsCorrectCharacter(GameCharacter character)
		{
			bool result = false;

			// A character with no id never passes. An empty or null ValidCharacters accepts every
			// character that has an id. Otherwise the id must equal one entry exactly: with the
			// list [A, B], id B gives true and id C gives false.
			if(character != null && !string.IsNullOrEmpty(character.Id))
			{
				if(ValidCharacters != null && ValidCharacters.Count > 0)
				{
					var idCharacter = character.Id;
					foreach(var validId in ValidCharacters)
					{
						if(!string.IsNullOrEmpty(validId) && validId.Equals(idCharacter))
						{
							result = true;
							break;
						}
					}
				}else
				{
					result = true;
				}

			}

			return result;
		}
		
		protected virtual Module GetCurrentModule()
		{
			var module = Ben10GameManager.Instance.ModuleGenerator.GetCurrentActiveModule ();

			return module;
		}

		protected virtual void LoadAlternativePathConfig(GameCharacter character)
		{
			CurrentCharacter = character;
			CurrentModule = GetCurrentModule ();

		}

		protected virtual void ActivateAlternativePath()
		{
			Ben10GameManager.Instance.ModuleGenerator.GenerateAlternativePath(AlternativePathIndexToActivate);
		}
		#endregion
	}
}

/*
 * At level start, replaces the transformation team, reinitialises the HUD transform container,
 * starts already transformed into the chosen alien with added time, and shows the container's
 * center indicator.
 */
using UnityEngine;
using ElvaLia;
using System.Collections.Generic;

namespace Eltanix
{
	public class SpecialActionsInitLevel002 : SpecialActions
	{
		/// <summary>
		/// Placed first in the team and used as the starting transformation; if it is null or
		/// empty, the whole action is skipped.
		/// </summary>
		public string AlienToTansform;
		public float AditionalTransformationTime;

		public override void StartLevelAction()
		{
			TransformationManager transformationManager = Ben10GameManager.Instance.TransformationManager;
			if(transformationManager != null && !string.IsNullOrEmpty(AlienToTansform))
			{
				//Set the team
				transformationManager.CharactersTeam = new List<string>()
				{
					AlienToTansform,
					"FourArms",
					"DiamondHead"
				};

				//Force UI reproduction
				UIHUDTransformContainerController container = FindObjectOfType<UIHUDTransformContainerController>();
				if(container != null)
				{
					container.Init(transformationManager, true);
				}

				//Transform
				transformationManager.StartTransformed(AlienToTansform);
				//Add aditional time
				transformationManager.SetCurrentTransformationTime(AditionalTransformationTime);
				//Show special indicator on container
				transformationManager.SetOptions(TransformationContainerOptions.ShowCenter, true, false);
			}
		}
	}
}

/*
 * Team section of the HUD that shows the team, Ben's skin avatar and an optional body panel. It
 * listens for three pop-ups closing (team selection, alien improvement, Omnitrix improvement) and
 * runs a forced Init after any of them, so the section reflects changes made in those windows.
 * BindEvents and UnBindEvents add and remove the same three handlers, so each bind needs a
 * matching unbind.
 */
using UnityEngine;
using UnityEngine.UI;
using ElvaLia;

namespace Eltanix {
	public class UIHUDTeamSectionController : UITeamConfigController {

		public UIBenSkinAvatar BenAvatar;
		public RectTransform BodyContainer;

		public override void InitControllers (bool forceLoad = false)
		{
			base.InitControllers (forceLoad);

			// The Ben avatar is initialised after the base controllers, with the same forceLoad
			// flag.
			if (BenAvatar != null) {
				BenAvatar.Init (forceLoad);
			}
		}

		public override void UnBindEvents ()
		{
			base.UnBindEvents ();
			
			UIHUDTeamSelectionController.OnTeamSelectionClosed -= HandleOnPopUpDismissed;
			UIImproveAlienController.OnImproveAlienClosed -= HandleOnPopUpDismissed;
			UIImproveOmnitrixController.OnImproveOmnitrixClosed -= HandleOnPopUpDismissed;
		}

		public override void BindEvents ()
		{
			base.BindEvents ();
			
			UIHUDTeamSelectionController.OnTeamSelectionClosed += HandleOnPopUpDismissed;
			UIImproveAlienController.OnImproveAlienClosed += HandleOnPopUpDismissed;
			UIImproveOmnitrixController.OnImproveOmnitrixClosed += HandleOnPopUpDismissed;
		}

		public void ShowBody(bool show) {
			if (BodyContainer != null) {
				BodyContainer.gameObject.SetActive(show);
			}
		}

		public void SelectBen() {
			ShowBenDetails ();
		}

		protected void ShowBenDetails() {
			ShowPopUp (UIManager.UI_BEN_SKIN_DETAILS, false);
		}

		/// <summary>
		/// Shared handler for all three close events; Init(true) rebuilds the section from current
		/// player data.
		/// </summary>
		public virtual void HandleOnPopUpDismissed() {
			Init (true);
		}
	}
}

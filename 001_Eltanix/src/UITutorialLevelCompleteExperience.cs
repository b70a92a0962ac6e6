/*
 * Level-complete tutorial window that points the player to an upgrade. On Init it highlights the
 * image of the first team alien that is ready to upgrade, or the Omnitrix image if no alien is
 * ready. Its action opens the matching upgrade pop-up. Both use GetReadyToUpgradeAlienIndex, whose
 * result indexes both CharactersTeam and AlienUpgradeImages.
 */
using Eltanix;
using System.Collections.Generic;
using UnityEngine;

namespace Eltanix
{
    public class UITutorialLevelCompleteExperience : UITutorial
    {
        #region PUBLIC_MEMBERS

        /// <summary>
        /// Indexed in parallel with CharactersTeam, so it needs at least as many entries as the
        /// team.
        /// </summary>
        public List<GameObject> AlienUpgradeImages;
        public GameObject OmnitrixUpgradeImage;

        #endregion

        public override void Init(bool forceLoad = false)
        {
            base.Init(forceLoad);

            // With no alien images, neither image is shown, even if the Omnitrix is ready.
            if (AlienUpgradeImages != null && AlienUpgradeImages.Count > 0)
            {
                int index = GetReadyToUpgradeAlienIndex();

                if (index >= 0)
                {
                    AlienUpgradeImages[index].SetActive(true);
                }
                else if (OmnitrixReadyToUpgrade())
                {
                    OmnitrixUpgradeImage.SetActive(true);
                }
            }
        }
        /// <summary>
        /// Opens the upgrade pop-up of the first alien ready to upgrade, or the Omnitrix upgrade pop-up otherwise,
        /// and moves on to the next step.
        /// </summary>
        public override void TutorialAction()
        {
            if (GetReadyToUpgradeAlienIndex() >= 0)
            {
                // The index is computed again here, and it matches the check above as long as the
                // upgrade state is unchanged.
                string alienId = Ben10GameManager.Instance.TransformationManager.CharactersTeam[GetReadyToUpgradeAlienIndex()];
                Ben10GameManager.Instance.CurrentGameplayGameMode.CharacterIdSelected = alienId;
                Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.ImproveAlien, false);
            }
            else
            {
                Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.ImproveOmnitrix, false);
            }
            NextStep();
        }

        public virtual int GetReadyToUpgradeAlienIndex()
        {
            int alienReadyToUpgradeIndex = -1;

            List<string> allAliens = Ben10GameManager.Instance.TransformationManager.CharactersTeam;

            // Returns the first ready slot. For example, team [X, Y, Z] with only Y ready gives 1,
            // and none ready gives -1.
            foreach (string alien in allAliens)
            {
                if (Ben10GameManager.Instance.Ben10PlayerManager.CheckAlienReadyToUpgrade(alien))
                {
                    alienReadyToUpgradeIndex = allAliens.IndexOf(alien);
                    break;
                }
            }

            return alienReadyToUpgradeIndex;
        }

        public virtual bool OmnitrixReadyToUpgrade()
        {
            bool isOmnitrixReadyToUpgrade = false;

            isOmnitrixReadyToUpgrade = Ben10GameManager.Instance.Ben10PlayerManager.CheckOmnitrixReadyToUpgrade();

            return isOmnitrixReadyToUpgrade;
        }


    }
}

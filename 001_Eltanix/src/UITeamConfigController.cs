/*
 * Team configuration window showing the player's team members, the omnitrix and the hard-coin
 * balance, and opening the pop-ups that change them. Init runs once unless forced: it takes the
 * player and character managers and writes each slot's index and character id from the player's
 * team. InitControllers then initialises every member, the omnitrix controller and the hard coins.
 * Choosing a member or the omnitrix stores the choice on the current gameplay mode where needed
 * and shows the team-selection, improve-alien or improve-omnitrix pop-up.
 */
using UnityEngine;
using System.Collections.Generic;
using ElvaLia;
using UnityEngine.UI;

namespace Eltanix
{
    public class UITeamConfigController : UIWindowController
    {
        public List<UIHUDTeamMember> Team;

        public UIOmnitrixController OmnitrixController;

        public UIHardCoinsController HardCoinsController;

        protected PlayerManager PlayerManager;

        protected CharacterManager CharacterManager;

        public UITeamConfigController()
        {

        }

        public override void Init(bool forceLoad = false)
        {
            if (!IsInitialized || forceLoad)
            {
                PlayerManager = Ben10GameManager.Instance.PlayerManager;
                CharacterManager = Ben10GameManager.Instance.CharacterManager;

                LoadTeam();

                base.Init(forceLoad);
            }
        }

        public override void InitControllers(bool forceLoad = false)
        {
            base.InitControllers(forceLoad);

            InitTeam();

            if (OmnitrixController != null)
            {
                OmnitrixController.Init(forceLoad);
            }

            if (HardCoinsController != null)
            {
                // The hard-coin display is always reloaded, whatever forceLoad is.
                HardCoinsController.Init(true);
            }
        }

        public void SelectTeamMember(int teamMemberIndex)
        {
            ShowTeamSelection(teamMemberIndex);
        }

        public void SelectOmnitrix()
        {
            ShowOmnitrixDetails();
        }

		public virtual void ShowTeamMemberDetails(int teamMemberIndex)
		{
			UIHUDTeamMember member = GetTeamMember (teamMemberIndex);

			if (member != null)
			{
				Ben10GameManager.Instance.CurrentGameplayGameMode.CharacterIdSelected = member.CharacterDataId;
				ShowPopUp((int) Ben10PopUpType.ImproveAlien);
			}
		}
			
      protected void ShowTeamSelection(int teamMemberIndex)
        {
            Debug.Log("[UITeamConfigController] ShowTeamSelection");
            // The slot index is stored on the gameplay mode before the pop-up is shown, so it is
            // already set when the team-selection pop-up opens.
            Ben10GameManager.Instance.CurrentGameplayGameMode.CurrentTeamMemberSelected = teamMemberIndex;

            ShowPopUp((int)Ben10PopUpType.TeamSelection);
        }

        protected void ShowOmnitrixDetails()
        {
            ShowPopUp((int)Ben10PopUpType.ImproveOmnitrix);
        }

        protected void LoadTeam()
        {
            List<string> playerTeam = PlayerManager.GetTeam();

            // Slots map to the team by position: slot i gets team entry i. Slots past the team's
            // length keep their old values; for example, 3 slots and a team of 2 fill only slots 0
            // and 1.
            if (playerTeam != null && playerTeam.Count > 0 && Team != null && Team.Count > 0)
            {
                int playerTeamCount = playerTeam.Count;
                for (int i = 0, count = Team.Count; i < count; i++)
                {
                    UIHUDTeamMember actualMember = Team[i];
                    if (actualMember != null && i < playerTeamCount)
                    {
                        actualMember.TeamMemberIndex = i;
                        actualMember.CharacterDataId = playerTeam[i];
                    }
                }
            }
        }

        protected void InitTeam()
        {
            if (Team != null && Team.Count > 0)
            {
                foreach (UIHUDTeamMember member in Team)
                {
                    if (member != null)
                    {
                        // Members are always forced to reload, so they pick up the ids just
                        // written by LoadTeam.
                        member.Init(true);
                    }
                }
            }
        }


        /// <summary>
        /// Matches on each member's TeamMemberIndex rather than list position. Returns null when
        /// nothing matches or when the index is outside 0 to Count minus 1. LoadTeam sets
        /// TeamMemberIndex to the list position, so the two agree for filled slots.
        /// </summary>
        protected UIHUDTeamMember GetTeamMember(int index)
        {
            UIHUDTeamMember member = null;

            if (Team != null && index >= 0 && Team.Count > index)
            {
                for (int i = 0, count = Team.Count; i < count; i++)
                {
                    UIHUDTeamMember actualMember = Team[i];
                    if (actualMember.TeamMemberIndex == index)
                    {
                        member = actualMember;
                        break;
                    }
                }
            }

            return member;
        }
    }
}

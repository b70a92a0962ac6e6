/*
 * A gesture tutorial event that has the player transform into an alien. On start it can rewrite
 * the Omnitrix team so that one of ValidAliens can be picked, and set the transform options to
 * show only that alien's slot. It then starts a coroutine that recharges the Omnitrix. Between
 * BindEvents and UnBindEvents it listens to the static TransformationManager.OnTransformationStart
 * event. A transformation start restores the transformation time and player input and ends the
 * event, and ending hides the tutorial arrows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Eltanix.TutorialSystem
{
    public class TransformIntoAlienTutorialEvent : GestureTutorialEvent 
    {
        #region PUBLIC_MEMBERS

        /// <summary>
        /// When false, StartEvent leaves the team and the transform options untouched and only runs
        /// ShowFullOmnitrix.
        /// </summary>
        public bool					    ModifyOmnitrixOptions;
		public List<string>  	        ValidAliens;
        #endregion
        #region PROTECTED_MEMBERS

        /// <summary>
        /// Slot in CharactersTeam that the player is steered to; it stays -1 until a valid alien is
        /// found.
        /// </summary>
        protected int                   AlienToTransformIndex;
        #endregion

        public override void StartEvent()
        {
            base.StartEvent();

            AlienToTransformIndex = -1;

            if (ModifyOmnitrixOptions)
            {
                if (ValidAliens != null && ValidAliens.Count > 0)
                {
					List<string> alienIds = Ben10GameManager.Instance.TransformationManager.CharactersTeam;

                    if (alienIds != null && alienIds.Count > 0)
                    {
                        int charsCount = alienIds.Count;
                        // Picks the first team slot holding any of ValidAliens. For example, team
                        // [A, B, C] with ValidAliens [C] gives index 2.
                        for (int i = 0; i < charsCount; i++)
                        {
            				string charId = alienIds[i];

                            if (!string.IsNullOrEmpty(charId) && ValidAliens.Contains(charId))
                            {
                                AlienToTransformIndex = i;
                                break;
                            }
                        }
                    }

                    // No valid alien is on the team, so slot 0 is overwritten with ValidAliens[0],
                    // or a warning is logged when the team is empty; either way index 0 is used.
                    if (AlienToTransformIndex < 0)
                    {
                        AlienToTransformIndex = 0;
    					if (Ben10GameManager.Instance.TransformationManager.CharactersTeam.Count > AlienToTransformIndex)
    						Ben10GameManager.Instance.TransformationManager.CharactersTeam [AlienToTransformIndex] = ValidAliens [0];	
    					else
    						Debug.LogWarning("[TransformIntoAlienTutorialEvent] There is not enough options");
                    }

                    // Update options
                    TransformationContainerOptions newOption = TransformationContainerOptions.ShowAll;

                    // Slots 0, 1 and 2 map to left, center and right; any higher index keeps
                    // ShowAll.
                    switch (AlienToTransformIndex)
                    {
                        case 0:
                            newOption = TransformationContainerOptions.ShowLeft;
                            break;
                        case 1:
                            newOption = TransformationContainerOptions.ShowCenter;
                            break;
                        case 2:
                            newOption = TransformationContainerOptions.ShowRight;
                            break;
                    }

                    UIHUDTransformContainerController aux = GameObject.FindObjectOfType<UIHUDTransformContainerController>();

                    if (aux != null && !aux.IsInitialized)
                    {
                        aux.Init(Ben10GameManager.Instance.TransformationManager, true);
                    }

                    Ben10GameManager.Instance.TransformationManager.SetOptions(newOption, true, true);
                }
            }

            StartCoroutine(ShowFullOmnitrix());
        }

        protected override void BindEvents()
        {
            base.BindEvents();
            TransformationManager.OnTransformationStart += TransformationManager_OnTransformationStart;
        }

        protected override void UnBindEvents()
        {
            base.UnBindEvents();
            TransformationManager.OnTransformationStart -= TransformationManager_OnTransformationStart;
        }

        private void TransformationManager_OnTransformationStart(ElvaLia.GameCharacter obj)
        {
            // Restores the full transformation time, since ShowFullOmnitrix sets it to 0.01 when
            // the current character is not Ben.
            Ben10GameManager.Instance.TransformationManager.CurrentTransformationTime = Ben10GameManager.Instance.TransformationManager.TransformationTime;
            ElvaLia.GameManager.Instance.PlayerManager.PlayerController.RestoreListenEvent();
            EndEvent();
        }

        public override void EndEvent()
        {
            base.EndEvent();
            Ben10GameManager.Instance.TransformationManager.DisableTutorialArrows();
        }

        protected IEnumerator ShowFullOmnitrix()
        {
            // When the current character's Id is not "Ben", the transformation time is set to 0.01
            // before the recharge.
            if (!Ben10GameManager.Instance.Ben10PlayerManager.Ben10PlayerController.CurrentCharacter.Id.Equals("Ben"))
            {
                Ben10GameManager.Instance.TransformationManager.CurrentTransformationTime = 0.01f;
            }

            TransformationManager.IsPaused = false;

            // Unpauses, waits 0.2 seconds of scaled time, unpauses again, then fully recharges the
            // Omnitrix.
            yield return new WaitForSeconds(0.2f);
            TransformationManager.IsPaused = false;

            Ben10GameManager.Instance.TransformationManager.RechargeFullOmnitrix();

            yield return null;
        }
    }
}

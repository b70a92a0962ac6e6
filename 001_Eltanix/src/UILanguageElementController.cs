/*
 * One entry in the language list. It records which Language it stands for, and Select and Deselect
 * swap the background's override sprite and show or hide the check mark, skipping any reference
 * that is unset.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    public class UILanguageElementController : UIWindowController
    {
        public Language Language;
        public Image BGImage;
        public RectTransform Checker;

        public Sprite SelectedSprite;
        public Sprite DeSelectedSprite;

        public override void Init(bool forceLoad = false)
        {
            base.Init(forceLoad);
        }

        /// <summary>
        /// Nothing to set up here; the entry's look is driven only by Select and Deselect calls
        /// from the selection window.
        /// </summary>
        public override void InitControllers(bool forceLoad = false)
        {
        }

        public void Select()
        {
            if (BGImage != null)
            {
                BGImage.overrideSprite = SelectedSprite;
            }

            if (Checker != null)
            {
                Checker.gameObject.SetActive(true);
            }
        }

        public void Deselect()
        {
            if (BGImage != null)
            {
                BGImage.overrideSprite = DeSelectedSprite;
            }

            if (Checker != null)
            {
                Checker.gameObject.SetActive(false);
            }
        }
    }
}

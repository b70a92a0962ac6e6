/*
 * Omnitrix upgrade window. ShowOmnitrixConfiguration initialises the omnitrix controller and fills
 * the current level bar, then fetches the next level's data. If a next level exists, it fills the
 * next bar, the localized title and the description. It then shows either the free improve button,
 * when experience suffices, or the hard-coin button priced at the missing experience. Improving
 * plays the animation, raises the level through the omnitrix manager and calls Init(true) again.
 * Buying spends hard coins equal to the missing experience, adds that experience and then
 * improves. A tutorial can also start ImproveOmnitrix through a static event.
 */
using UnityEngine;
using System;
using ElvaLia;
using UnityEngine.UI;

namespace Eltanix
{
	public class UIImproveOmnitrixController : UIWindowController
	{
		public UIOmnitrixController Omnitrix;

		public UIHardCoinsController HardCoins;

		public UIOmnitrixLevelBarController ActualLevelBar;

        public UIOmnitrixLevelBarController NextLevelBar;
		/// <summary>
		/// Holds the level found by the last ShowOmnitrixConfiguration, or null at the top level.
		/// ImproveOmnitrix passes it to GoUpLevel, so the configuration must be shown first.
		/// </summary>
		private OmnitrixLevelData NextLevelData;


		/// <summary>
		/// Static event raised by GoBack just before the pop-up closes.
		/// </summary>
		public static event Action OnImproveOmnitrixClosed;

        public string ImproveTriggerName = "improve";

		public Text TittleText;
		public Text DescriptionText;
		public string TitleTextId = "UPGRADE_OMNITRIX_DESCRIPTION_TITLE";
		public string  TransformationTimeTextId = "UPGRADE_OMNITRIX_DESCRIPTION_EXTRA_TIME_TRANSFORMATION";
		public string RandomTextId = "UPGRADE_OMNITRIX_DESCRIPTION_RANDOM";
		public string RechargeTextId = "UPGRADE_OMNITRIX_DESCRIPTION_RECHARGE_VELOCITY";

		public Button Improve;
		public Button ImpoveHardCoin;
		public Text PriceText;

        public bool IsShowed
        {
            get;
            protected set;
        }

        public UIImproveOmnitrixController ()
		{

		}

        public override void InitControllers (bool forceLoad = false)
        {
            if (HardCoins != null)
            {
                HardCoins.Init(false);
            }

            if (ActualLevelBar != null && NextLevelBar != null)
            {
                ActualLevelBar.Init(false);
                NextLevelBar.Init(false);

            }

			// Every InitControllers shows the omnitrix with the fixed id "Omnitrix".
			ShowOmnitrixConfiguration ("Omnitrix");
        }

		public override void Open (bool instantAction = false, Action<UIWindowController> openedCallback = null)
		{
			base.Open(instantAction, openedCallback);
		}

		public override void Close (bool instantAction = false, Action<UIWindowController> closedCallback = null)
		{
			base.Close (instantAction, closedCallback);
		}


		public override void BindEvents ()
		{
			base.BindEvents ();
			UITutorialImproveOmnitrix.OnImproveOmnitrixTutorial += ImproveOmnitrix;
		}

        public override void UnBindEvents ()
        {
            base.UnBindEvents ();
			UITutorialImproveOmnitrix.OnImproveOmnitrixTutorial -= ImproveOmnitrix;
        }
			
		public virtual void ShowOmnitrixConfiguration(string OmnitrixId = null)
		{
			// A null argument keeps the id already on the omnitrix controller.
			if (OmnitrixId != null)
			{
				Omnitrix.OmnitrixId = OmnitrixId;
			}

			Omnitrix.Init (true);

			ActualLevelBar.GetOmnitrixPercentages (Omnitrix.OmnitrixLevelData);

			// The next level is the current level plus one; for example, level 2 looks up level 3.
			// A null result from GetLevelData sends control to the fully-upgraded branch.
			int nextLevel = Omnitrix.OmnitrixLevelData.Level + 1;

			NextLevelData = Singleton<OmnitrixManager> .Instance.GetLevelData (nextLevel, OmnitrixId);

			if (NextLevelData != null)
			{
				NextLevelBar.GetOmnitrixPercentages (NextLevelData);

				float expToNextLevel = Omnitrix.OmnitrixLevelData.ExpToNextLevel;

				PlayerOmnitrixData player = Omnitrix.PlayerOmnitrixLevelData;

				if (TittleText != null)
				{
					string Title = Ben10GameManager.Instance.LanguageManager.GetTextValue (TitleTextId);
					string fill = string.Format(Title,nextLevel.ToString());
					Ben10GameManager.Instance.LanguageManager.ChangeTextValue (fill, TittleText);
				}

				if (DescriptionText != null)
				{
					string _Description = Ben10GameManager.Instance.LanguageManager.GetTextValue (TransformationTimeTextId);
					string _Random = Ben10GameManager.Instance.LanguageManager.GetTextValue (RandomTextId);
					string _Recharge = Ben10GameManager.Instance.LanguageManager.GetTextValue (RechargeTextId);

					// Transformation gain is next minus current, while recharge gain is current
					// minus next, so a shorter next recharging time shows as a positive number.
					// For example, transformation 10 to 12 shows "2", and recharge 8 to 6 also
					// shows "2". The random line always gets "20%".
					string _SpecialAttackFill = string.Format(_Description, (NextLevelData.TransformationTime - Omnitrix.OmnitrixLevelData.TransformationTime).ToString());
					string _RandomFill = string.Format (_Random, "20%");
					string _RechargeFill = string.Format(_Recharge, (Omnitrix.OmnitrixLevelData.RechargingTime - NextLevelData.RechargingTime).ToString());

					string final = _SpecialAttackFill + " " + _RandomFill + " " + _RechargeFill;

					Ben10GameManager.Instance.LanguageManager.ChangeTextValue (final, DescriptionText);
				}

				// For example, with ExpToNextLevel 100 and Exp 70, the hard-coin button shows with
				// price "30". With Exp 100 or more, the free improve button shows instead.
				if (player.Exp >= expToNextLevel)
				{
					ImpoveHardCoin.gameObject.SetActive (false);
					Improve.gameObject.SetActive (true);
				}

				else
				{
					Improve.gameObject.SetActive (false);
					ImpoveHardCoin.gameObject.SetActive (true);
					PriceText.text = (expToNextLevel - player.Exp).ToString() ;
				}
			}

			else
			{
				// Top-level case: the title still uses the next level number, a fixed English
				// message replaces the description, and both upgrade buttons are hidden.
				string Title = Ben10GameManager.Instance.LanguageManager.GetTextValue (TitleTextId);
				string fill = string.Format(Title,nextLevel.ToString());
				Ben10GameManager.Instance.LanguageManager.ChangeTextValue (fill, TittleText);
				DescriptionText.text = "Your Omnitrix is fully upgraded!";

				ImpoveHardCoin.gameObject.SetActive (false);
				Improve.gameObject.SetActive (false);
			}
		}

		public virtual void ImproveOmnitrix()
		{
			LaunchImproveAnimation ();

		    Ben10GameManager.Instance.OmnitrixManager.GoUpLevel(NextLevelData, Omnitrix.OmnitrixId);

			Init (true);
			
		}

		public virtual void BuyImproveOmnitrix()
		{
			// The price is ExpToNextLevel minus Exp, and the player's hard coins must strictly
			// exceed it. For example, a price of 30 needs at least 31 coins.
			if (Ben10GameManager.Instance.Ben10PlayerManager.Player.HardCoins > Omnitrix.OmnitrixLevelData.ExpToNextLevel - Omnitrix.PlayerOmnitrixLevelData.Exp)
			{
				if (Omnitrix.OmnitrixLevelData != null && Omnitrix.PlayerOmnitrixLevelData != null)
				{
					// The same amount is spent as hard coins and then added as experience, which
					// brings the player up to ExpToNextLevel before ImproveOmnitrix levels up.
					Ben10GameManager.Instance.Ben10StoreManager.BuyImprovement (Omnitrix.OmnitrixLevelData.ExpToNextLevel - Omnitrix.PlayerOmnitrixLevelData.Exp);
					Ben10GameManager.Instance.OmnitrixManager.AddExperience (Omnitrix.OmnitrixLevelData.ExpToNextLevel - Omnitrix.PlayerOmnitrixLevelData.Exp);
					ImproveOmnitrix ();
				}
			}
		}
			

        protected virtual void LaunchImproveAnimation()
        {
            if (Animator != null && !string.IsNullOrEmpty(ImproveTriggerName))
            {
                Animator.enabled = true;
                Animator.SetTrigger(ImproveTriggerName);
            }

        }

        public virtual void GoBack()
        {
            if (OnImproveOmnitrixClosed != null)
            {
                OnImproveOmnitrixClosed();
            }

            ClosePopUp(false);
        }

        public override bool CheckForTutorials()
        {
			bool tutorialLaunched = false;

			if (!string.IsNullOrEmpty(UITutorialsID))
			{
				// A PlayerPrefs value keyed by the tutorial id records whether the tutorial ran: 0
				// or absent means not yet. It becomes 1 only once a tutorial instance is created,
				// and only when the player manager reports the omnitrix ready to upgrade, so the
				// tutorial appears at most once.
				int tutorialAlreadyFired = PlayerPrefs.GetInt(UITutorialsID, 0);

				if (tutorialAlreadyFired == 0 && Ben10GameManager.Instance.Ben10PlayerManager.CheckOmnitrixReadyToUpgrade())
				{
					UITutorial tutorial = Ben10GameManager.Instance.UITutorialsManager.InstantiateTutorial(UITutorialsID);

					if (tutorial != null)
					{
						tutorial.Init(true);
						PlayerPrefs.SetInt(UITutorialsID, 1);
					}
				}
			}



            return tutorialLaunched;
        }
    }
}

/*
 * Window for levelling up the alien chosen on the game mode's CharacterIdSelected. On init it
 * loads the alien widget and looks up the data for the next level. If that data exists, it shows
 * the next level's attack and defense and either an improve button or a buy button. If there is no
 * next level, it shows a fully upgraded message and hides both buttons. Improving plays an
 * animator trigger, raises the level through the character manager and runs Init(true) to redraw.
 * Buying first pays hard coins for the missing experience and adds that experience. GoBack raises
 * OnImproveAlienClosed so the team section refreshes.
 */
using UnityEngine;
using UnityEngine.UI;
using ElvaLia;
using System;

namespace Eltanix
{
	public class UIImproveAlienController : UIWindowController {

		public UIHUDTeamMember Alien;
		public UIHardCoinsController HardCoins;
		public Button ImproveButton;
		public Button BuyImprovement;
		public Text ButtonText;
		public Text TitleText;
		public Text UpgradeInfoText;
		public string ImproveTriggerName = "improve";

		public string TitleTextId = "UPGRADE_ALIEN_DESCRIPTION_TITLE";
		public string AttackTextId = "UPGRADE_ALIEN_ATTACK";
		public string DefenseTextId = "UPGRADE_ALIEN_DEFENSE";

		public bool IsShowed
		{
			get;
			protected set;
		}

		/// <summary>
		/// Data for the alien's current level plus one. It is null at max level, which blocks
		/// ImproveAlien and BuyImprove.
		/// </summary>
		protected CharacterLevelData NextLevelData;

		public static event Action OnImproveAlienClosed;

		public override void InitControllers (bool forceLoad = false)
		{
			HardCoins.Init (false);
			ShowAlienConfiguration ();

		}

		public override void Open (bool instantAction = false, Action<UIWindowController> openedCallback = null)
		{
			base.Open (instantAction, openedCallback);
		}

		public override void Close (bool instantAction = false, Action<UIWindowController> closedCallback = null)
		{
			base.Close (instantAction, closedCallback);
		}

		public override void BindEvents ()
		{
			base.BindEvents ();

			// The improve-alien tutorial can trigger ImproveAlien directly.
			UITutorialImproveAlien.OnImproveAlienTutorial += ImproveAlien;
		}

		public override void UnBindEvents ()
		{
			base.UnBindEvents ();

			UITutorialImproveAlien.OnImproveAlienTutorial -= ImproveAlien;

		}

		public override bool CheckForTutorials ()
		{
			bool showed = false;
			if (!string.IsNullOrEmpty (UITutorialsID)) {
				// A PlayerPrefs flag under the tutorial id shows this tutorial at most once. It is
				// shown only when the alien is ready to upgrade, and the flag is set to 1 only if
				// a tutorial was actually created.
				int alreadyUsed = PlayerPrefs.GetInt (UITutorialsID, 0);
				if (alreadyUsed == 0 && Ben10GameManager.Instance.Ben10PlayerManager.CheckAlienReadyToUpgrade (Alien.CharacterDataId)) {
					UITutorial tutorial = Ben10GameManager.Instance.UITutorialsManager.InstantiateTutorial (UITutorialsID);
					if (tutorial != null) {
						tutorial.Init (true);
						PlayerPrefs.SetInt (UITutorialsID, 1);
					}
				}
			}
			return showed;
		}

		public virtual void ShowAlienConfiguration() {
			Alien.CharacterDataId = Ben10GameManager.Instance.CurrentGameplayGameMode.CharacterIdSelected;
			Alien.Init (true);

			// Looks up the data for the level above the one the widget loaded from the character
			// manager.
			NextLevelData = Ben10GameManager.Instance.CharacterManager.GetLevelData (Alien.CharacterLevelData.Level + 1, Alien.CharacterDataId);

			if (NextLevelData != null) {
				if (TitleText != null) {
					string newText = Ben10GameManager.Instance.LanguageManager.GetTextValue (TitleTextId);
					string result = System.String.Format (newText, NextLevelData.Level.ToString ());
					Ben10GameManager.Instance.LanguageManager.ChangeTextValue (result, TitleText);
				}

				string attack = Ben10GameManager.Instance.LanguageManager.GetTextValue (AttackTextId);
				string attackPoints = string.Format (attack, NextLevelData.Attack.ToString ()); 

				string defense = Ben10GameManager.Instance.LanguageManager.GetTextValue (DefenseTextId);
				string defensePoints = string.Format (defense, NextLevelData.Defense.ToString ()); 

				// Attack and defense texts are formatted separately and joined with a single space
				// into one info line.
				string result2 = attackPoints + " " + defensePoints;

				Ben10GameManager.Instance.LanguageManager.ChangeTextValue (result2, UpgradeInfoText);

				InitImprovementButton();
			} else {
				// The max-level texts here are literal strings, not localised ones.
				TitleText.text = "Level " + Alien.CharacterLevelData.Level;
				UpgradeInfoText.text = "Your Alien is fully upgraded!";
				ImproveButton.gameObject.SetActive(false);
				BuyImprovement.gameObject.SetActive(false);
			}
		}

		public virtual void InitImprovementButton() {
			// With enough experience, the free improve button is shown. Otherwise the buy button
			// shows the missing amount: ExpToNextLevel 100 and Exp 70 show "30".
			if (Alien.PlayerCharacterLevelData.Exp >= Alien.CharacterLevelData.ExpToNextLevel) {
				ImproveButton.gameObject.SetActive(true);
				BuyImprovement.gameObject.SetActive(false);
			} else {
				ImproveButton.gameObject.SetActive(false);
				BuyImprovement.gameObject.SetActive(true);
				ButtonText.text = (Alien.CharacterLevelData.ExpToNextLevel - Alien.PlayerCharacterLevelData.Exp).ToString();
			}
		}

		public virtual void ImproveAlien() {
			if (Alien != null && NextLevelData != null) {
				// The animation is triggered before the level change and the Init(true) redraw.
				LaunchImproveAnimation ();

				Ben10GameManager.Instance.Ben10CharacterManager.GoUpLevel (NextLevelData, Alien.CharacterDataId);
				Init(true);
			}
		}

		public virtual void BuyImprove() {
			// Hard coins must be strictly greater than the missing experience. With 30 missing, 30
			// coins does not pass and 31 does.
			if (Ben10GameManager.Instance.Ben10PlayerManager.Player.HardCoins > (Alien.CharacterLevelData.ExpToNextLevel - Alien.PlayerCharacterLevelData.Exp)) {
				if (Alien != null && NextLevelData != null) {
					
					// The same missing amount is both charged through the store manager and added
					// as experience. ImproveAlien then finds the level-up condition met.
					Ben10GameManager.Instance.Ben10StoreManager.BuyImprovement(Alien.CharacterLevelData.ExpToNextLevel - Alien.PlayerCharacterLevelData.Exp);
					Ben10GameManager.Instance.Ben10CharacterManager.AddExperience (Alien.CharacterLevelData.ExpToNextLevel - Alien.PlayerCharacterLevelData.Exp, Alien.CharacterDataId);

					ImproveAlien();
				}
			}
		}

		protected virtual void LaunchImproveAnimation() {
			if (Animator != null && !string.IsNullOrEmpty (ImproveTriggerName)) {
				Animator.enabled = true;
				Animator.SetTrigger (ImproveTriggerName);
			}
		}

		public virtual void GoBack() {
			// The event is raised before the pop-up closes.
			if(OnImproveAlienClosed != null) {
				OnImproveAlienClosed();
			}
			ClosePopUp (false);
		}
	}
}

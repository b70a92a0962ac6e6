/*
 * Team configuration window where the player picks which alien fills each team slot and which item
 * each alien carries. Init reads the selected slot from the current game mode, fills team widgets
 * with ids from the player's team, and then calls the base Init. InitControllers redraws the
 * widgets and moves the selector images onto the chosen slot and alien. Tutorials can also call
 * SelectAlien and SelectItem. Both write the change to the player manager and then re-run
 * Init(true), so the window always redraws from saved state. Closing raises OnTeamSelectionClosed,
 * which the team section uses to refresh itself.
 */
using System;
using System.Collections.Generic;
using ElvaLia;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix {
	public class UIHUDTeamSelectionController : UIWindowController {

		/// <summary>
		/// Raised after both Close and ClosePopUp, once the base close has run.
		/// </summary>
		public static event Action OnTeamSelectionClosed;

		// External references
		public bool MustInitAlienList = false; //This is to handle if we need to reload the alien list in the game
		public bool MustInitItemsList = false; //This is to handle if we need to reload the items list in the game
		public bool MustInitTeam = true;

		// Components references
		public List<UIHUDTeamMember> Team;
		public List<UIHUDCollectibleItem> Items;
		public List<UIHUDAlien> AlienList;
		public UIOmnitrixController OmnitrixController;
		public Image TeamMemberSelector;
		public Image AlienListMemberSelector;
		public Text ObjectTitle;
		public Text ObjectDescription;

		// Common data
		protected PlayerManager PlayerManager;
		protected CharacterManager CharacterManager;
		/// <summary>
		/// A value of -1 means no slot is selected. SelectAlien and SelectItem do nothing while it
		/// is negative.
		/// </summary>
		protected int CurrentTeamMemberSelected = -1;

		public override void BindEvents ()
		{
            UITutorialTeamConfiguration.OnSelectAlienTutorial += SelectAlien;
			UITutorialTeamConfiguration.OnSelectItemTutorial += SelectItem;

			base.BindEvents ();
		}
		public override void UnBindEvents ()
		{
			UITutorialTeamConfiguration.OnSelectAlienTutorial -= SelectAlien;
			UITutorialTeamConfiguration.OnSelectItemTutorial -= SelectItem;

			base.UnBindEvents ();
		}

		public override void Init (bool forceLoad = false)
		{
			PlayerManager = Ben10GameManager.Instance.PlayerManager;
			CharacterManager = Ben10GameManager.Instance.CharacterManager;
			// The selected slot comes from the game mode on every Init; SelectTeamMember writes a
			// choice back there, so it survives a reload.
			CurrentTeamMemberSelected = Ben10GameManager.Instance.CurrentGameplayGameMode.CurrentTeamMemberSelected;

			// LoadTeam runs before base.Init so the team widgets have their ids before any
			// controller is initialised.
			if (MustInitTeam) {
				LoadTeam ();
			}

			if (MustInitAlienList) {
				LoadAlienList ();
			}

			if (MustInitItemsList) {
			}
			
			base.Init (forceLoad);
		}

		public override void InitControllers (bool forceLoad = false)
		{
			if (MustInitTeam) {
				InitTeam ();
			}
			if (MustInitAlienList) {
				InitAlienList ();
			}
			if (MustInitItemsList) {
				InitItems ();
			}

			// Runs even when MustInitTeam is false. It only moves the selector if a widget's
			// TeamMemberIndex matches the selected slot.
			SetTeamMemberSelectorPosition ();

			if (OmnitrixController != null) {
				OmnitrixController.Init (forceLoad);
			}

			if(!String.IsNullOrEmpty (UITutorialsID)) {
				CheckForTutorials();
			}
		}

		public void SelectTeamMember(int teamMemberIndex) {
			UIHUDTeamMember member = GetTeamMember (teamMemberIndex);
			if (member != null) {
				SelectAlienInAlienList (member.CharacterDataId);
				// Stored on the game mode too, where Init reads it back from.
				CurrentTeamMemberSelected = Ben10GameManager.Instance.CurrentGameplayGameMode.CurrentTeamMemberSelected = teamMemberIndex;

				// The title and description show only the first item in the member's inventory.
				// With an empty or null inventory the text is left as it was.
				if (member.PlayerCharacterLevelData.Inventory != null && member.PlayerCharacterLevelData.Inventory.Count > 0) {
					SetAlienItemText(member.PlayerCharacterLevelData.Inventory[0]);
				}

				SetTeamMemberSelectorPosition();
			}
		}

		public void SelectAlien (string alienId) {
			// An alien already on the team is ignored, so one alien can never fill two slots.
			if (IsAlienOnTeam (alienId)) {
				return;
			}

			if (CurrentTeamMemberSelected >= 0) {
				SelectAlienInAlienList (alienId);
				UIHUDTeamMember teamMember = GetTeamMember (CurrentTeamMemberSelected);
				teamMember.CharacterDataId = alienId;
				teamMember.Init (true);
				// The saved team follows the order of the Team list. This happens after the widget
				// gets its new id, so the new alien is included.
				Ben10GameManager.Instance.Ben10PlayerManager.SetTeam (GetActualTeamSelection ());
				Init (true);
			}
		}

		public void SelectItem(string itemId) {
			bool isSelectedAvailable = IsItemSelectedAvailable (itemId);

			// An item is equipped only if a slot is selected, the item is not already on that
			// alien, and the player holds one with usages left. The alien is asked only once a
			// slot is known to be selected.
			if (CurrentTeamMemberSelected >= 0 && !IsItemEquipedOnAlien (itemId) && isSelectedAvailable) {
				UIHUDTeamMember member = GetTeamMember (CurrentTeamMemberSelected);
				Ben10GameManager.Instance.Ben10PlayerManager.EquipItemsToPlayerCharacter(member.CharacterDataId, itemId);
				// The level data is read again after equipping, so the member's Init below draws
				// the updated inventory.
				member.PlayerCharacterLevelData = CharacterManager.GetPlayerCharacterLevelData(member.CharacterDataId);
				SetAlienItemText(itemId);

				member.Init(true);
				Init (true);
			}
		}

		public virtual void SetAlienItemText(string itemId) {
			if (Singleton<ItemsManager>.Instance != null) {
				ItemData itemUsed = Singleton<ItemsManager>.Instance.GetItem (itemId);

				string newText = Ben10GameManager.Instance.LanguageManager.GetTextValue (itemUsed.Name);
				// The item's localised name gets the last character of its id in place of {0}. For
				// example, an id ending in "3" puts "3" into the name.
				string result = System.String.Format (newText, itemUsed.Id.Substring (itemUsed.Id.Length - 1, 1));
				Ben10GameManager.Instance.LanguageManager.ChangeTextValue (result, ObjectTitle);

				newText = Ben10GameManager.Instance.LanguageManager.GetTextValue (itemUsed.Description);
				result = System.String.Format (newText, GetItemAmount (itemUsed));
				Ben10GameManager.Instance.LanguageManager.ChangeTextValue (result, ObjectDescription);

			}
		}

		public virtual string GetItemAmount(ItemData data) {
			string text = string.Empty;
			// Quantity-based types show a count. All other types show a percentage: Percentage
			// 0.25 becomes "25".
			if(data.Type == ItemType.NO_KNOCK_BACK || data.Type == ItemType.SLOW_MOTION) {
				text = data.Quantity.ToString();
			} else {
				text = (data.Percentage * 100f).ToString();
			}
			return text;
		}

		public virtual void SelectAlienInAlienList(string alienId) {
			SetAlienListMemberSelectorPosition (alienId);
		}

		protected void SelectItemInItemList(List<string> itemIds) {
			if (itemIds != null && itemIds.Count > 0) {
				SelectItemInItemList (itemIds [0]);
			}
		}

		public virtual void SelectItemInItemList(string itemId) {
			
		}

		protected void LoadTeam() {
			List<string> team = PlayerManager.GetTeam ();
			// Only the first min(team ids, widgets) slots are filled. With 3 widgets and 2 saved
			// ids, the third widget keeps its previous index and id. Each filled widget's
			// TeamMemberIndex is set to its list position.
			if (team != null && team.Count > 0 && Team != null && Team.Count > 0) {
				int idsCount = team.Count;
				for (int i = 0, count = Team.Count; i < count; i++) {
					UIHUDTeamMember teamMember = Team [i];
					if (teamMember != null && i < idsCount) {
						teamMember.TeamMemberIndex = i;
						teamMember.CharacterDataId = team [i];
					}
				}
			}
		}

		protected void LoadItems() {
			
		}

		protected void LoadAlienList() {
			if (AlienList != null && AlienList.Count > 0) {
				foreach (UIHUDAlien alien in AlienList) {
					if (alien != null) {
						alien.Init(false);
					}
				}
			}
		}
		
		protected void InitTeam() {
			if (Team != null && Team.Count > 0) {
				foreach (UIHUDTeamMember teamMember in Team) {
					if (teamMember != null) {
						teamMember.Init (true);
					}
				}
			}
		}

		protected void SetTeamMemberSelectorPosition() {
			if (Team != null && Team.Count > 0) {
				foreach (UIHUDTeamMember teamMember in Team) {
					// The selector copies the widget's anchors so it sits over that slot. If no
					// widget matches, as with -1, the selector is left where it was and is not
					// hidden.
					if (teamMember != null && CurrentTeamMemberSelected == teamMember.TeamMemberIndex && TeamMemberSelector != null) {
						TeamMemberSelector.rectTransform.anchorMax = teamMember.GetComponent<RectTransform>().anchorMax;
						TeamMemberSelector.rectTransform.anchorMin = teamMember.GetComponent<RectTransform>().anchorMin;
						TeamMemberSelector.gameObject.SetActive(true);
					}
				}
			}
		}

		protected void SetAlienListMemberSelectorPosition(string alienId) {
			if (Team != null && Team.Count > 0) {
				foreach (UIHUDAlien alienListMember in AlienList) {
					if (alienListMember != null && alienListMember.CharacterDataId == alienId && AlienListMemberSelector != null) {
						AlienListMemberSelector.rectTransform.anchorMax = alienListMember.GetComponent<RectTransform>().anchorMax;
						AlienListMemberSelector.rectTransform.anchorMin = alienListMember.GetComponent<RectTransform>().anchorMin;
						AlienListMemberSelector.gameObject.SetActive(true);
					}
				}
			}
		}

		protected void InitAlienList() {
			if (AlienList != null && AlienList.Count > 0) {
				foreach (UIHUDAlien alien in AlienList) {
					if (alien != null) {
						alien.Init (true);
					}
				}
			}
		}

		protected void InitItems() {
			if (Items != null && Items.Count > 0) {
				foreach (UIHUDCollectibleItem item in Items) {
					if (item != null) {
						item.Init (true);
					}
				}
			}
		}

		// Helper methods
		protected UIHUDTeamMember GetTeamMember(int index) {
			UIHUDTeamMember result = null;
			// Lookup is by the widget's TeamMemberIndex, not by list position. The index must be
			// below Team.Count, otherwise the method returns null.
			if (Team != null && index >= 0 && Team.Count > index) {
				for (int i = 0, count = Team.Count; i < count; i++) {
					UIHUDTeamMember teamMember = Team [i];
					if (teamMember.TeamMemberIndex == index) {
						result = teamMember;
						break;
					}
				}
			}
			return result;
		}

		// Validation methods
		public virtual bool IsAlienOnTeam(string member) {
			// Compares the alien id with each team widget's CharacterDataId using string equality.
			bool result = false;
			foreach (UIHUDTeamMember teamMember in Team) {
				if (teamMember.CharacterDataId.Equals (member)) {
					result = true;
					break;
				}
			}
			return result;
		}
		
		public virtual bool IsItemEquipedOnAlien(string itemId) {
			bool result = false;
			// Indexes the id list by position with the selected slot number. This agrees with
			// GetTeamMember because LoadTeam sets each TeamMemberIndex to the widget's position.
			string member = GetActualTeamSelection () [CurrentTeamMemberSelected];
			List<string> items = Ben10GameManager.Instance.Ben10PlayerManager.GetPlayerCharacter (member).Inventory;
			if (items != null && items.Count > 0 && items.Contains (itemId)) {
				result = true;
			}
			return result;
		}

		public virtual bool IsItemSelectedAvailable(string itemId) {
			// True if any entry in the player inventory has this id and MaxUsages above zero. The
			// loop does not stop early, so the whole inventory is scanned.
			bool result = false;
			List<PlayerCollectibleItemData> inventory = Ben10GameManager.Instance.Ben10PlayerManager.GetPlayerInventory ();
			foreach (PlayerCollectibleItemData playerInventoryItem in inventory) {
				if(playerInventoryItem.Id.Equals(itemId) && playerInventoryItem.MaxUsages > 0) {
					result = true;
				}
			}
			return result;
		}

		// Getter methods
		public virtual List<string> GetActualTeamSelection() {
			// Builds a new list of the widgets' character ids in Team order. SelectAlien saves
			// this list as the player's team.
			List<string> team = new List<string> ();
			foreach (UIHUDTeamMember teamMember in Team) {
				team.Add(teamMember.CharacterDataId);
			}

			return team;
		}

		public override void Close (bool instantAction = false, Action<UIWindowController> closedCallback = null)
		{
			base.Close (instantAction, closedCallback);
			if(OnTeamSelectionClosed != null) {
				OnTeamSelectionClosed();
			}
		}

		public override void ClosePopUp (bool clearQueue)
		{
			base.ClosePopUp (clearQueue);
			if(OnTeamSelectionClosed != null) {
				OnTeamSelectionClosed();
			}
		}

		public virtual void ShowTeamMemberDetails(int teamMemberIndex) {
			UIHUDTeamMember selectedTeamMember = GetTeamMember (teamMemberIndex);
			if (selectedTeamMember != null) {
				// The chosen character id is stored on the game mode, where detail and improvement
				// windows read it when they open.
				Ben10GameManager.Instance.CurrentGameplayGameMode.CharacterIdSelected = selectedTeamMember.CharacterDataId;
				ShowPopUp (UIManager.UI_ALIEN_DETAILS, false);
			}
		}
	}
}

/*
 * Details window for one store item, with the purchase flow. Init takes the selected item from
 * Ben10StoreManager and makes a waiting window from a prefab. BuyItem checks soft coins and starts
 * the purchase. If the store accepts, the waiting window opens until OnFinishedBuy arrives. If
 * not, the failure pop-up is shown. When the purchase finishes, the window raises OnBuyFinished so
 * the store screen reloads, removes the waiting window and closes itself.
 */
using UnityEngine; 
using UnityEngine.UI;
using System;
using ElvaLia;
using SmartLocalization;

namespace Eltanix {
	public class UIStoreItemDetailsController : UIWindowController {

		/// <summary>
		/// Raised on every OnFinishedBuy, whatever its arguments are.
		/// </summary>
		public static event Action OnBuyFinished;

		public UICoinsController CoinsController;
		public UIStoreItem StoreItem;
		protected StoreItemData SelectedItemData;
		public UIWindowController WaitingController;
		public UIWindowController WaitingControllerInstance;

		public override void Init(bool forceLoad = false) {
			if (!IsInitialized || forceLoad) {
				SelectedItemData = Ben10GameManager.Instance.Ben10StoreManager.GetSelectedItemData ();

				if (WaitingController != null) {
					// A new waiting window is created on each first or forced Init. It is
					// destroyed when the pop-up is dismissed or after the purchase finishes.
					WaitingControllerInstance = Instantiate(WaitingController) as UIWindowController;
				}

				base.Init (forceLoad);
			}
		}

		public override void BindEvents ()
		{
			base.BindEvents ();

			Ben10GameManager.Instance.Ben10StoreManager.OnFinishedBuy += Ben10GameManager_Instance_Ben10StoreManager_OnFinishedBuy;
		}

		public override void UnBindEvents ()
		{
			base.UnBindEvents ();

			Ben10GameManager.Instance.Ben10StoreManager.OnFinishedBuy -= Ben10GameManager_Instance_Ben10StoreManager_OnFinishedBuy;
		}
		
		public override void InitControllers (bool forceLoad = false)
		{
			base.InitControllers (forceLoad);

			if (CoinsController != null) {
				CoinsController.Init (forceLoad);
			}
			if (StoreItem != null) {
				StoreItem.StoreItemData = SelectedItemData;
				StoreItem.Init (forceLoad);
			}
		}

		public override void HandleOnPopUpDismissed(UIManager uiManager)
		{
			if (WaitingControllerInstance != null) {
				Destroy (WaitingControllerInstance.gameObject);
			}

			base.HandleOnPopUpDismissed (uiManager);

		}

		public virtual void BuyItem() {
			if (SelectedItemData != null) {
				// No purchase starts unless soft coins cover the price. Coins equal to the price
				// are enough.
				if (Ben10GameManager.Instance.Ben10PlayerManager.Ben10Player.SoftCoins >= SelectedItemData.Price) {
					bool haveAChanceToBuy = Ben10GameManager.Instance.Ben10StoreManager.StartBuyProcess (SelectedItemData.Id);
					if (haveAChanceToBuy) {
						if(WaitingControllerInstance != null) {
							WaitingControllerInstance.gameObject.SetActive(true);
							WaitingControllerInstance.Open(false);
						}
					} else {
						// The item is parked on the store manager before the failure pop-up opens,
						// so that window can read it.
						Ben10GameManager.Instance.Ben10StoreManager.SetActualStoreItemData (SelectedItemData);
						Ben10GameManager.Instance.PopUpManager.Show (UIManager.UI_STORE_ITEM_BUY_FAILED_WINDOW, true);
					}
				} 
			}
		}

		void Ben10GameManager_Instance_Ben10StoreManager_OnFinishedBuy (string arg1, bool arg2)
		{
			if(OnBuyFinished != null) {
				OnBuyFinished();	
			}

			if(WaitingControllerInstance != null) {
				// The waiting window is deactivated and destroyed, and this window closed, only in
				// the close callback, after the waiting window's close has finished.
				WaitingControllerInstance.Close(false, (UIWindowController controller) => {
					WaitingControllerInstance.gameObject.SetActive(false);
					Destroy(WaitingControllerInstance.gameObject);
					ClosePopUp (true);
				});

			} else {
				ClosePopUp (true);
			}
		}
	}
}

using System;
using System.Collections;
using UnityEngine;
using ElvaLia;
using Billing;

namespace Eltanix
{
	/// <summary>
	/// Eltanix store. Items are bought by id: coin items through the framework's rules, real-money
	/// items (with an android or iOS product id) through the platform billing service, and the
	/// result is reported with OnFinishedBuy. It also spends hard coins on upgrades and keeps the
	/// item the store pop-ups show.
	/// </summary>
	public class Ben10StoreManager : StoreManager
	{
		#region Events

		public event Action OnProductsUpdated;

		/// <summary>
		/// Item id and whether it was bought.
		/// </summary>
		public event Action<string, bool> OnFinishedBuy;

		#endregion

		/// <summary>
		/// The item the store pop-ups show (the selected one, the one just bought or refused).
		/// </summary>
		protected StoreItemData ActualStoreItemData;

		/// <summary>
		/// The store singleton as a Ben10StoreManager: a plain StoreManager found first is
		/// replaced on its own object by this component, and disabled.
		/// </summary>
		public static new Ben10StoreManager Instance
		{
			get
			{
				if (_instance == null || !(_instance is Ben10StoreManager))
				{
					StoreManager current = StoreManager.Instance;

					if (!(current is Ben10StoreManager))
					{
						Ben10StoreManager manager = current.gameObject.AddComponent<Ben10StoreManager>();
						manager.Data = current.Data;
						current.enabled = false;
						_instance = manager;
						_instance.gameObject.name = "(s) " + typeof(Ben10StoreManager);
					}
					else
					{
						_instance = current;
					}
				}

				return (Ben10StoreManager)_instance;
			}
		}

		public override void Init(bool forceLoad = false)
		{
			base.Init(forceLoad);

			if (OnProductsUpdated != null)
			{
				OnProductsUpdated();
			}
		}

		#region Buy

		/// <summary>
		/// Buys the item at once; a free one is granted without spending coins.
		/// </summary>
		public virtual void BuyItem(string itemId, bool free)
		{
			RaiseOnFinishedBuy(itemId, Purchase(itemId, free));
		}

		/// <summary>
		/// Starts buying an item. Coin items the player can pay are bought at once; real-money
		/// items are asked of the billing service. The result comes with OnFinishedBuy on a later
		/// frame. False when the buy cannot start (unknown item, not enough coins).
		/// </summary>
		public virtual bool StartBuyProcess(string itemId)
		{
			StoreItemData item = GetItem(itemId);

			if (item == null)
			{
				return false;
			}

			if (item.IsInApp())
			{
				string productId = !string.IsNullOrEmpty(item.ShopIdAndroid) ? item.ShopIdAndroid : item.ShopIdIOS;
				BillingService.Purchase(productId, (product, paid) =>
				{
					ShowBuyResult(itemId, paid && Purchase(itemId, false));
				});

				return true;
			}

			CheckPlayerManager();

			bool canPay = item.UseHardCoins() ? PlayerManager.Player.HardCoins >= item.HardPrice : PlayerManager.Player.SoftCoins >= item.Price;

			if (!canPay || !Purchase(itemId, false))
			{
				return false;
			}

			if (isActiveAndEnabled)
			{
				StartCoroutine(RaiseOnFinishedBuyNextFrame(itemId, true));
			}
			else
			{
				RaiseOnFinishedBuy(itemId, true);
			}

			return true;
		}

		/// <summary>
		/// Spends hard coins on an upgrade (the missing experience, one coin per point).
		/// </summary>
		public virtual void BuyImprovement(float amount)
		{
			CheckPlayerManager();
			PlayerManager.Player.HardCoins -= amount;
			PlayerManager.SavePlayer();
		}

		/// <summary>
		/// Charges (unless free) and grants the item, then saves the player.
		/// </summary>
		protected virtual bool Purchase(string itemId, bool free)
		{
			StoreItemData item = GetItem(itemId);

			if (item == null)
			{
				return false;
			}

			CheckPlayerManager();

			if (free)
			{
				ApplyBuyItem(item);
			}
			else
			{
				BuyItem(item);
			}

			PlayerManager.SavePlayer();

			return true;
		}

		protected virtual void CheckPlayerManager()
		{
			if (PlayerManager == null)
			{
				PlayerManager = Ben10GameManager.Instance.PlayerManager;
			}
		}

		#endregion

		#region Store item shown

		public virtual void SetActualStoreItemData(StoreItemData itemData)
		{
			ActualStoreItemData = itemData;
		}

		public virtual StoreItemData GetActualStoreItemData()
		{
			return ActualStoreItemData;
		}

		/// <summary>
		/// The item picked for the details pop-up; it is kept in the same slot.
		/// </summary>
		public virtual StoreItemData GetSelectedItemData()
		{
			return ActualStoreItemData;
		}

		#endregion

		#region Event raising

		protected virtual IEnumerator RaiseOnFinishedBuyNextFrame(string itemId, bool success)
		{
			yield return null;

			ShowBuyResult(itemId, success);
		}

		/// <summary>
		/// Ends a buy the player started: reports it, then shows the item in the success window or
		/// the buy-failed one.
		/// </summary>
		protected virtual void ShowBuyResult(string itemId, bool success)
		{
			RaiseOnFinishedBuy(itemId, success);
			SetActualStoreItemData(GetItem(itemId));
			Ben10GameManager.Instance.PopUpManager.Show(success ? (int)Ben10PopUpType.ShopSuccess : UIManager.UI_STORE_ITEM_BUY_FAILED_WINDOW, false);
		}

		protected virtual void RaiseOnFinishedBuy(string itemId, bool success)
		{
			if (OnFinishedBuy != null)
			{
				OnFinishedBuy(itemId, success);
			}
		}

		#endregion
	}
}

/*
 * Store screen that holds the coin, experience and lives counters and a list of category panels.
 * Init does its work only on the first call or when forced. It then sets up the three counters and
 * calls the base Init. InitControllers refreshes the coin counter and re-initialises every
 * category. A finished purchase in the item details window triggers a forced Init. A product
 * update from Ben10StoreManager re-initialises only the categories.
 */
using UnityEngine; 
using UnityEngine.UI;
using System.Collections.Generic;
using ElvaLia;

namespace Eltanix
{
	public class UIStoreController : UIBaseController {

		// Components
		public UICoinsController CoinsController;
		public UIHardCoinsController ExperienceController;
		public UILivesController LivesController;

		public RectTransform BodyContainer;
		public List<UIStoreCategoryController> Categories;

		protected StoreManager StoreManager;

		public override void Init(bool forceLoad = false) {

			// Init does nothing once the store is initialised, unless forceLoad is set.
			if(!IsInitialized || forceLoad) {
				StoreManager = Ben10GameManager.Instance.StoreManager;

				if(CoinsController != null) {
					// The counters are always initialised with true, whatever forceLoad is.
					CoinsController.Init(true);
				}
				if(ExperienceController != null) {
					ExperienceController.Init(true);
				}
				if(LivesController != null) {
					LivesController.Init(true);
				}

				base.Init(forceLoad);
			}
		}

		public override void InitControllers (bool forceLoad = false)
		{
			if(CoinsController != null) {
				CoinsController.Init(forceLoad);
			}

			InitCategories(forceLoad);
		}

		public override void BindEvents ()
		{
			// OnBuyFinished is static, so this handler stays registered until UnBindEvents removes
			// it.
			UIStoreItemDetailsController.OnBuyFinished += HandleBuyedProduct;
			Ben10StoreManager.Instance.OnProductsUpdated += Ben10StoreManager_Instance_OnProductsUpdated;;

			base.BindEvents ();
		}

		public override void UnBindEvents ()
		{
			UIStoreItemDetailsController.OnBuyFinished -= HandleBuyedProduct;
			Ben10StoreManager.Instance.OnProductsUpdated -= Ben10StoreManager_Instance_OnProductsUpdated;

			base.UnBindEvents ();
		}
		public void ShowBody(bool show) {
			if(BodyContainer != null) {
				BodyContainer.gameObject.SetActive(show);
			}
		}

		/// <summary>
		/// Each non-null category is initialised with true; the forceLoad argument is not passed
		/// on.
		/// </summary>
		protected void InitCategories(bool forceLoad = false) {
			if(Categories != null && Categories.Count > 0) {
				foreach(UIStoreCategoryController category in Categories) {
					if(category != null) {
						category.Init(true);
					}
				}
			}
		}

		public void HandleBuyedProduct () {
			Init(true);
		}

		void Ben10StoreManager_Instance_OnProductsUpdated ()
		{
			// Unlike InitCategories, this loop does not skip null entries.
			foreach(UIStoreCategoryController category in Categories) {
				category.Init(true);
			}
		}
		
	}
}

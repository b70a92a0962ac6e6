/*
 * Inspector-facing mirror of StoreItemData, with the same fields and the same IsInApp and
 * UseHardCoins rules. ToData builds a fresh StoreItemData through CreateDataInstance and copies
 * every field into it. FromData copies them back and does nothing when given null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
	public class StoreItem : MonoBehaviour, ISerializableComponent<StoreItemData>
	{
		public string Id;

		/// <summary>
		/// Hidden from the inspector, so this value changes only through FromData or other code,
		/// not by hand.
		/// </summary>
		[HideInInspector]
		public int Type;

		public string GameItemId;

		public float Price;

		public float HardPrice;

		public string PriceString;

		public int Amount;

		public bool Owned;

		public string Name;

		public string Description;

		public string ImagePath;

		public string ModelPath;

		[StringType(typeof(StoreItemData), false)]
		public List<string> Content;

		public string ShopIdAndroid;

		public string ShopIdIOS;

		#region METHODS - CONVERTION

		public StoreItemData ToData()
		{
			StoreItemData returnValue = CreateDataInstance();

			if (returnValue != null)
			{
				returnValue.Id = Id;

				returnValue.GameItemId = GameItemId;

				returnValue.Price = Price;

				returnValue.HardPrice = HardPrice;

				returnValue.Amount = Amount;

				returnValue.Type = Type;

				returnValue.Owned = Owned;

				returnValue.Name = Name;

				returnValue.Description = Description;

				returnValue.ImagePath = ImagePath;

				returnValue.ModelPath = ModelPath;

				// Content is assigned by reference, so the data object and this component share
				// one list afterwards; FromData does the same in reverse.
				returnValue.Content = Content;

				returnValue.ShopIdAndroid = ShopIdAndroid;

				returnValue.ShopIdIOS = ShopIdIOS;

				returnValue.PriceString = PriceString;
			}

			return returnValue;
		}

		public void FromData(StoreItemData data)
		{
			if (data != null)
			{
				Id = data.Id;

				GameItemId = data.GameItemId;

				Price = data.Price;

				HardPrice = data.HardPrice;

				Amount = data.Amount;

				Type = data.Type;

				Owned = data.Owned;

				Name = data.Name;

				Description = data.Description;

				ImagePath = data.ImagePath;

				ModelPath = data.ModelPath;

				Content = data.Content;

				ShopIdAndroid = data.ShopIdAndroid;

				ShopIdIOS = data.ShopIdIOS;

				PriceString = data.PriceString;
			}
		}

		#endregion

		#region METHODS

		public StoreItemData CreateDataInstance()
		{
			return new StoreItemData();
		}

		/// <summary>
		/// True when either shop id is non-empty.
		/// </summary>
		public bool IsInApp()
		{
			if ( string.IsNullOrEmpty(ShopIdIOS) &&
				string.IsNullOrEmpty(ShopIdAndroid))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Example: Price 0, HardPrice 5 and no shop ids gives true. Any positive Price, or any
		/// shop id, gives false.
		/// </summary>
		public bool UseHardCoins()
		{
			// If it's in app, the player won't buy with coins
			// Otherwise, the player will need to buy with hard coins
			return !IsInApp() && Price <= 0 && HardPrice > 0;
		}

		#endregion
	}
}

/*
 * Draws two scrolling on-screen text panels, one for store kit messages and one for transaction
 * data, whose text grows each time the transaction handler runs.
 */
using UnityEngine;

namespace Eltanix
{
	public class TestStoreDebug : MonoBehaviour {

		public string debug_text_storeKit;
		public string debug_text_transactionData;

		public Vector2 scrollPosition_storeKit = Vector2.zero;
		public Vector2 scrollPosition_transactionData = Vector2.zero;

		// Use this for initialization
		void Start () 
		{
			
			debug_text_storeKit = "StoreKitTransaction: ";
			debug_text_transactionData = "StoreTransactionData: ";
		}
		
		/// <summary>
		/// Appends a received marker to both texts and, when data is given, the product identifier
		/// to the transaction text; nothing is ever cleared.
		/// </summary>
		private void Ben10InAppController_OnStoreKitTransactionReceived (StoreTransactionData storeTransactionData)
		{
			
			debug_text_storeKit += "RECEIVED! \n";
			debug_text_transactionData += "RECEIVED! \n";

			if (storeTransactionData != null)
			{
				debug_text_transactionData += string.Format ("\nP.ID: {0} \n", 
					storeTransactionData.productIdentifier);
			}
		}

		void OnGUI()
		{
			// Each view is 200 wide over content 250 wide and equally tall, so the panels scroll
			// only sideways.
			scrollPosition_storeKit = GUI.BeginScrollView(
				new Rect(10, 200, 200, 350), 
				scrollPosition_storeKit,
				new Rect(0, 0, 250, 350));
			GUI.Label (new Rect (0, 0, 200, 220), debug_text_storeKit);
			GUI.EndScrollView();

			scrollPosition_transactionData = GUI.BeginScrollView(
				new Rect(250, 200, 200, 350), 
				scrollPosition_transactionData,
				new Rect(0, 0, 250, 350));
			GUI.Label (new Rect (0, 0, 200, 220), debug_text_transactionData);
			GUI.EndScrollView();
		}
	}
}

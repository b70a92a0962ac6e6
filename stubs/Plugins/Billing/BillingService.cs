// Stand-in for the platform billing service (in-app purchases): nothing is charged; every purchase is answered unpaid unless a test sets AnswerPaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Billing
{
	/// <summary>
	/// Takes purchase requests for store product ids and answers them on the next frame (like a store
	/// answering later), so callers can show a waiting state before the answer arrives.
	/// </summary>
	public static class BillingService
	{
		/// <summary>
		/// The answer given to purchases. Always false in the game; only a test's own code may set it.
		/// </summary>
		public static bool AnswerPaid;

		static readonly Queue<KeyValuePair<StoreTransactionData, Action<string, bool>>> pending = new Queue<KeyValuePair<StoreTransactionData, Action<string, bool>>>();
		static BillingAnswerer answerer;

		/// <summary>
		/// Asks the store to sell a product. On the next frame onFinished(productId, paid) is called; paid is
		/// false unless AnswerPaid is set.
		/// </summary>
		public static void Purchase(string productId, Action<string, bool> onFinished)
		{
			StoreTransactionData transaction = new StoreTransactionData();
			transaction.productIdentifier = productId;
			pending.Enqueue(new KeyValuePair<StoreTransactionData, Action<string, bool>>(transaction, onFinished));
			if (answerer == null)
			{
				GameObject go = new GameObject("BillingService");
				UnityEngine.Object.DontDestroyOnLoad(go);
				answerer = go.AddComponent<BillingAnswerer>();
			}
		}

		internal static void AnswerPending()
		{
			int count = pending.Count;
			for (int i = 0; i < count; i++)
			{
				KeyValuePair<StoreTransactionData, Action<string, bool>> request = pending.Dequeue();
				StoreTransactionData transaction = request.Key;
				bool paid = AnswerPaid;
				Debug.Log("BillingService: purchase of '" + transaction.productIdentifier + "' " + (paid ? "paid" : "not paid"));
				if (request.Value != null)
				{
					request.Value(transaction.productIdentifier, paid);
				}
			}
		}
	}

	/// <summary>
	/// Delivers the billing answers from the frame loop.
	/// </summary>
	internal class BillingAnswerer : MonoBehaviour
	{
		void Update()
		{
			BillingService.AnswerPending();
		}
	}
}

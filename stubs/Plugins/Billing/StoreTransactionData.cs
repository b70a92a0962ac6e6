// Stand-in for the in-app-purchase plugin's transaction payload (read by TestStoreDebug).
/// <summary>
/// One store transaction as reported by the billing service.
/// </summary>
public class StoreTransactionData
{
	/// <summary>
	/// Store product id of the item (the item's androidid / iosid).
	/// </summary>
	public string productIdentifier;
}

namespace ElvaLia
{
	/// <summary>
	/// What buying a store item gives; stored as an int in StoreItemData.Type.
	/// </summary>
	public enum StoreItemType
	{
		SoftCoins,
		HardCoins,
		Lives,
		Booster,
		AvatarImage,
		AvatarPack,
		StoreItemsGroup,
		Other
	}
}

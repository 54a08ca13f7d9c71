/// <summary>
/// Receives the store's results from Purchaser.
/// </summary>
public interface IPurchaser
{
	void PurchaseSuccessful(string productID, ePurchaseItemType itemType);
	void PurchaseFailed(string productID, string data);
}

public enum ePurchaseItemType
{
	Consumable,
	NonConsumable,
	Subscription,
	UnIdentifiable,
}

public enum ePurchaseStore
{
	GooglePlay,
	AppleAppStore,
}

/// <summary>
/// One store's settings for in-app purchases.
/// </summary>
public interface IIapPlatform
{
	string GetPlatformSku(com.torvinex.pangolin.config.InAppPurchaseSkuTemplate sku);

	string GetStoreId();

	string GetStorePublicKey();

	com.torvinex.pangolin.model.StoreType GetStoreType();
}

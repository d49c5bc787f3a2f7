/// <summary>
/// Returns fixed Google Play settings for in-app purchases: each product's Google Play code, the
/// Android store id, a constant public key and the GooglePlay store type.
/// </summary>
public class IapPlatform : IIapPlatform
{
    public IapPlatform()
    {
    }

    public string GetPlatformSku(com.torvinex.pangolin.config.InAppPurchaseSkuTemplate sku)
    {
        return sku.googlePlaySku;
    }

    public string GetStoreId()
    {
        return OnePF.OpenIAB_Android.STORE_GOOGLE;
    }

    public string GetStorePublicKey()
    {
        return "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
    }

    public com.torvinex.pangolin.model.StoreType GetStoreType()
    {
        return com.torvinex.pangolin.model.StoreType.GooglePlay;
    }
}

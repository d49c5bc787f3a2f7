namespace com.torvinex.pangolin.config
{
	/// <summary>
	/// One product for sale, with its code in each store.
	/// </summary>
	public class InAppPurchaseSkuTemplate
	{
		public string googlePlaySku;
	}
}

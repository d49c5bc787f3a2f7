/*
 * Store kinds that IIapPlatform.GetStoreType reports; GooglePlay is the only value.
 */
namespace com.torvinex.pangolin.model
{
	public enum StoreType
	{
		GooglePlay
	}
}

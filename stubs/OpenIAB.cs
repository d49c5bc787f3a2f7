// Stand-in for the OpenIAB billing plug-in: only the store id that IapPlatform reads. Billing is
// not rebuilt; nothing here buys anything.
namespace OnePF
{
	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "google";
	}
}

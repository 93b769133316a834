/*
 * Defines the catalog passed to SoomlaStore.Initialize: a single lifetime good bought through the
 * market for 0.99, with no currencies, packs or categories. The same ID serves as product ID and
 * item ID, and StoreManager uses it for buying and for balance checks.
 */
namespace Soomla.Store
{
	public class StoreCthulhuAssets : IStoreAssets 
	{
		public const string NO_ADS_LIFETIME_PRODUCT_ID = "access_all_features";

		public static VirtualGood NO_ADS_LIFETIME_PRODUCT_ITEM = new LifetimeVG(
			"No Ads", 
			"No More Ads!", 
			NO_ADS_LIFETIME_PRODUCT_ID, 
			new PurchaseWithMarket(NO_ADS_LIFETIME_PRODUCT_ID, 0.99)
		);

		/** IStoreAssets Implementation **/

		public int GetVersion() {
			return 0;
		}

		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[]{};
		}

		public VirtualGood[] GetGoods() {
			return new VirtualGood[] { NO_ADS_LIFETIME_PRODUCT_ITEM };
		}

		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[]{};
		}

		public VirtualCategory[] GetCategories() {
			return new VirtualCategory[]{};
		}

	}
}

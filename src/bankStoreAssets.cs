using System.Collections.Generic;
using Soomla.Store;

/// <summary>
/// Describes the economy handed to Soomla through IStoreAssets. The pack ID constants are also used
/// by FortumoManager.Init, so changing one changes the product in both lists.
/// </summary>
public class bankStoreAssets : IStoreAssets
{
    /** Version number for the economy. Change this when you've modified your economy such that it should
     be refreshed in the client's database. */
    public int GetVersion() {
        return 0;
    }

    /** (OPT) Virtual Currencies are the in-game currencies used to buy virtual goods. */
    public VirtualCurrency[] GetCurrencies() {
        return new VirtualCurrency[] {BANK_CURRENCY};
    }

    /** (OPT) Virtual Currency Packs are the packs of a virtual currency that can look like "100 Gold Coins for only $4.99!". */
    public VirtualCurrencyPack[] GetCurrencyPacks() {
        // Every pack credits the same item, BANK_CURRENCY_ITEM_ID. Silver and gold therefore add
        // to one balance: buying SILVER_10000_PACK and then GOLD_35_PACK raises "currency_bank" by
        // 10035.
        return new VirtualCurrencyPack[] {SILVER_10000_PACK, GOLD_35_PACK, GOLD_80_PACK, GOLD_500_PACK, GOLD_1200_PACK, GIFT_099_PACK, GIFT_999_PACK, GIFT_9999_PACK};
    }
    
     /** (OPT) Virtual Categories are categories in which virtual goods are sorted. 
     * The categories are mostly used for display purposes. */
    public VirtualCategory[] GetCategories(){
        // The category holds item IDs as strings rather than the goods themselves.
        return new VirtualCategory[] {TEST_CATEGORY};
    }
	
	/** (OPT) Virtual Goods are the goods that are sold and bought in the game. 
	 * Note: Virtual Currency Packs are in the virtual goods list as they can be bought with real money, unlike virtual
	 * goods that can be bought only with virtual currencies.      */
    public VirtualGood[] GetGoods() {
        // TEST_GOOD costs 1 unit of TEST_ITEM_ID, not of the bank currency, so buying it leaves
        // the bank balance untouched.
        return new VirtualGood[] {TEST_GOOD};
    }

    // Static Final Members

    public static VirtualCurrency BANK_CURRENCY = new VirtualCurrency(
        "Coint",
        "Coint desctiption",
        bankStoreAssets.BANK_CURRENCY_ITEM_ID
    );

    /** Virtual Product MarketPurchase for Currency packs */
    // purchase with market item
	
	public static VirtualCurrencyPack SILVER_10000_PACK = new VirtualCurrencyPack(
        "10000 Silvers count", // name
        "Test refund of an item", // description
        bankStoreAssets.SILVER_10000_PACK_PRODUCT_ID, // item id
        10000, // number of currencies in the pack
        BANK_CURRENCY_ITEM_ID, // the currency associated with this pack
        new PurchaseWithMarket(SILVER_10000_PACK_PRODUCT_ID, 1.99)
    );

    /// <summary>
    /// These initializers read only const IDs, which are fixed at compile time, so the order of the
    /// static fields does not affect their values.
    /// </summary>
    public static VirtualCurrencyPack GOLD_35_PACK = new VirtualCurrencyPack(
        "35 gold coint", // name
        "35 gold coint for purcharses", // description
        bankStoreAssets.GOLD_35_PACK_PRODUCT_ID, // item id
        35, // number of currencies in the pack
        BANK_CURRENCY_ITEM_ID, // the currency associated with this pack
        new PurchaseWithMarket(GOLD_35_PACK_PRODUCT_ID, 1.99)
    );

    /// <summary>
    /// Larger gold packs cost less per coin. 35 for 1.99 is about 0.057 each, 80 for 3.99 about
    /// 0.050, 500 for 19.99 about 0.040, and 1200 for 39.99 about 0.033.
    /// </summary>
    public static VirtualCurrencyPack GOLD_80_PACK = new VirtualCurrencyPack(
        "80 gold", // name
        "Test purchase of an item", // description
        bankStoreAssets.GOLD_80_PACK_PRODUCT_ID, // item id
        80, // number of currencies in the pack
        BANK_CURRENCY_ITEM_ID, // the currency associated with this pack
        new PurchaseWithMarket(GOLD_80_PACK_PRODUCT_ID, 3.99)
    );

    public static VirtualCurrencyPack GOLD_500_PACK = new VirtualCurrencyPack(
        "500 gold", // name
        "Test item unavailable", // description
        bankStoreAssets.GOLD_500_PACK_PRODUCT_ID, // item id
        500, // number of currencies in the pack
        BANK_CURRENCY_ITEM_ID, // the currency associated with this pack
        new PurchaseWithMarket(GOLD_500_PACK_PRODUCT_ID, 19.99)
    );
	
	public static VirtualCurrencyPack GOLD_1200_PACK = new VirtualCurrencyPack(
        "1200 gold", // name
        "Test item unavailable", // description
        bankStoreAssets.GOLD_1200_PACK_PRODUCT_ID, // item id
        1200, // number of currencies in the pack
        BANK_CURRENCY_ITEM_ID, // the currency associated with this pack
        new PurchaseWithMarket(GOLD_1200_PACK_PRODUCT_ID, 39.99)
    );

    /// <summary>
    /// Each gift pack grants exactly 1 unit of the bank currency. The number in its name reads as a
    /// price, not as an amount.
    /// </summary>
    public static VirtualCurrencyPack GIFT_099_PACK = new VirtualCurrencyPack(
        "0.99 gift", // name
        "Test purchase of an item", // description
        bankStoreAssets.GIFT_99_PACK_PRODUCT_ID, // item id
        1, // number of currencies in the pack
        BANK_CURRENCY_ITEM_ID, // the currency associated with this pack
        new PurchaseWithMarket(GIFT_99_PACK_PRODUCT_ID, 0.99)
    );

    /// <summary>
    /// Grants 1 unit, the same as the other gift packs. Only the market price differs.
    /// </summary>
    public static VirtualCurrencyPack GIFT_999_PACK = new VirtualCurrencyPack(
        "9.99 gift", // name
        "Test item unavailable", // description
        bankStoreAssets.GIFT_999_PACK_PRODUCT_ID, // item id
        1, // number of currencies in the pack
        BANK_CURRENCY_ITEM_ID, // the currency associated with this pack
        new PurchaseWithMarket(GIFT_999_PACK_PRODUCT_ID, 4.99)
    );
	
	/// <summary>
	/// Grants 1 unit, the same as the other gift packs. Only the market price differs.
	/// </summary>
	public static VirtualCurrencyPack GIFT_9999_PACK = new VirtualCurrencyPack(
        "99.99 gift", // name
        "Test item unavailable", // description
        bankStoreAssets.GIFT_9999_PACK_PRODUCT_ID, // item id
        1, // number of currencies in the pack
        BANK_CURRENCY_ITEM_ID, // the currency associated with this pack
        new PurchaseWithMarket(GIFT_9999_PACK_PRODUCT_ID, 59.99)
    );

    /** Virtual Goods */
    public static VirtualGood TEST_GOOD = new SingleUseVG(
        "Test name",
        "Test description",
        "test_id",
        new PurchaseWithVirtualItem(bankStoreAssets.TEST_ITEM_ID, 1)
    );
	
	/** Virtual Category */
	public static VirtualCategory TEST_CATEGORY = new VirtualCategory(
		"test_category",
		new List<string> (new string[] { TEST_ITEM_ID })
	);

    /** Product & Item Ids */

    // The ID of the Coin item. This is the item that is held in the inventory.
    public const string BANK_CURRENCY_ITEM_ID = "currency_bank";
	
	// The ID of the currency pack item that represents 10000 silver coins. This is the object that is not held in the inventory.
	// It is put in the market as a 1.99 USD equivalent.
	public const string SILVER_10000_PACK_PRODUCT_ID = "silver10000";
	
	// The ID of the currency pack item that represents 35 gold coins
	public const string GOLD_35_PACK_PRODUCT_ID = "gold_35";
	
	// The ID of the currency pack item that represents 80 gold coins
	public const string GOLD_80_PACK_PRODUCT_ID = "gold_80";
	
	// The ID of the currency pack item that represents 500 gold coins
	public const string GOLD_500_PACK_PRODUCT_ID = "gold_500";
	
	// The ID of the currency pack item that represents 1200 gold coins
	public const string GOLD_1200_PACK_PRODUCT_ID = "gold_1200";

	// The ID of the currency pack item that represents sale 0.99
	public const string GIFT_99_PACK_PRODUCT_ID = "gift_099";
	
	// The ID of the currency pack item that represents sale 9.99
	public const string GIFT_999_PACK_PRODUCT_ID = "gift_999";
	
	// The ID of the currency pack item that represents sale 99.99
	public const string GIFT_9999_PACK_PRODUCT_ID = "gift_9999";

    // The ID of the general test item (virtual good).
    public const string TEST_ITEM_ID = "test";
}

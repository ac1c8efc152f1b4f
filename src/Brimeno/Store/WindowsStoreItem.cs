/*
 * StoreItem for a Windows Store product. The constructor keeps the name, id and count it is given
 * and asks WinBridge for the product's store details. ProductInfoHandler then fills the
 * description with the store's product name and the price with the parsed store price. Until that
 * callback runs, getProductDescription returns null and getPrice returns 0.
 */
using UnityEngine;
using WinControls.Store;

namespace Brimeno.Store
{
    public class WindowsStoreItem : StoreItem
    {
		
		string managerID;
		int count;
		string productID;
		string productName;
		float price;
		string description;
		StoreUtility.TYPE_PURCHARE type;
		
		StoreUtility.ConsumableMoneyType purchase_type;

        /// <summary>
        /// Type defaults to INCONSUMEBLE when omitted; WindowsStoreManager always passes
        /// CONSUMEBLE.
        /// </summary>
        public WindowsStoreItem(string _managerID, string itemName, string itemID, int itemCount, StoreUtility.TYPE_PURCHARE _type = StoreUtility.TYPE_PURCHARE.INCONSUMEBLE)
            : base()
        {
			managerID = _managerID;
            WinBridge.Store.GetProductInfo(itemID, ProductInfoHandler);
			productName = itemName;
			productID = itemID;
			count = itemCount;
			type = _type;
		}
		
		public override string getManagerID()
		{
			return managerID;
		}
		
		private void ProductInfoHandler(ProductInfo productInfo)
		{
			description = productInfo.Name;
            // Throws FormatException if the store's price string is not a number that float.Parse
            // accepts under the current culture.
            price = float.Parse(productInfo.Price);
			Debug.Log("Product name " + productInfo.Name);
			Debug.Log("Product price " + productInfo.Price);
			
			Debug.Log("Is " + productInfo.Name + " product active? " +
									  WinBridge.Store.IsProductActive(productInfo.Id, Debug.isDebugBuild));

        }

        public override string getProductId()
        {
            return productID;
        }

        public override float getPrice()
        {
            return price;
		}
		
        public override string getProductName()
        {
            return productName;
        }
		
		public override string getProductDescription()
		{
			return description;
		}
		
		public override int getCount() 
		{
			return count;
		}
		
		public override StoreUtility.TYPE_PURCHARE getType() 
		{
			return type;
		}
    }
}

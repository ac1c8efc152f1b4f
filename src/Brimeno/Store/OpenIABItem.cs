/*
 * StoreItem for products sold through OpenIAB. Each constructor also calls OpenIAB.mapSku, which
 * links the item name to the SKU for the given store name. Building an item therefore registers a
 * mapping with the OpenIAB library as well as holding its values.
 */
using OnePF;

namespace Brimeno.Store
{
	public class OpenIABItem : StoreItem
	{
		
		string productName;
		string productID;
		int count;
		string managerID;
		float price;
		string description;
		StoreUtility.TYPE_PURCHARE type;
		
		/// <summary>
		/// OpenIABManager uses this constructor for XML items; store is the OpenIAB store name
		/// returned by its getStoreType.
		/// </summary>
		public OpenIABItem(string _managerID, string _itemName, string store, string _productID, float _price, string _desription, int itemCount, StoreUtility.TYPE_PURCHARE _type = StoreUtility.TYPE_PURCHARE.INCONSUMEBLE):base()
		{
			managerID = _managerID;
			productID = _productID;
			productName = _itemName;
			price = _price;
			description = _desription;
			OpenIAB.mapSku(_itemName, store, _productID);
			count = itemCount;
			type = _type;
		}
		
		/// <summary>
		/// Builds the item from store-returned SkuDetails. The id and description come from the
		/// details and type is always CONSUMEBLE. Price is never set, so getPrice returns 0.
		/// </summary>
		public OpenIABItem(string _managerID, string _itemName, string store, SkuDetails detailProduct, int itemCount):base()
		{
			managerID = _managerID;
			count = itemCount;
			productName = _itemName;
			productID = detailProduct.Sku;
			description = detailProduct.Description;
			type = StoreUtility.TYPE_PURCHARE.CONSUMEBLE;
			OpenIAB.mapSku(_itemName, store, productID);
			
			count = itemCount;
		}
			
		public override string getManagerID()
		{
			return managerID;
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

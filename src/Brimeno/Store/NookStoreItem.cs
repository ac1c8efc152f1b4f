/*
 * Plain StoreItem that keeps every value given to its constructor and returns each one unchanged,
 * including price and count, so what the caller passes is exactly what the store sees.
 */
namespace Brimeno.Store
{
	public class NookStoreItem : StoreItem
	{
		
		string managerID;
		string productName;
		string description;
		float price;
		int count;
		string productID;
		StoreUtility.TYPE_PURCHARE type;
		
		/// <summary>
		/// The argument order is manager, name, id, price, description, count; type defaults to
		/// INCONSUMEBLE when omitted.
		/// </summary>
		public NookStoreItem(string _managerID, string itemName, string itemID, float itemPrice, string itemDescription, int itemCount, StoreUtility.TYPE_PURCHARE _type = StoreUtility.TYPE_PURCHARE.INCONSUMEBLE):base()
		{
			managerID = _managerID;
			productName = itemName;
			productID = itemID;
			count = itemCount;
			description = itemDescription;
			price = itemPrice;
			type = _type;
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

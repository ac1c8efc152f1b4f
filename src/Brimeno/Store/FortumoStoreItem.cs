/*
 * Fixed-value StoreItem for Fortumo SMS products. Name, id, description and manager id come from
 * the constructor, while price (1.99), count (100) and type (consumable) are the same for every
 * instance.
 */
namespace Brimeno.Store
{
	public class FortumoStoreItem : StoreItem
	{
		
		string name;
		string description;
		string productID;
		string managerID;
		StoreUtility.TYPE_PURCHARE type;
		
		public FortumoStoreItem(string _managerID, string itemName, string itemID, string itemDescription, StoreUtility.TYPE_PURCHARE _type = StoreUtility.TYPE_PURCHARE.INCONSUMEBLE):base()
		{
			managerID = _managerID;
			name = itemName;
			productID = itemID;
			description = itemDescription;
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
			return 1.99f;
		}
		
		/// <summary>
		/// FortumoSMSManager uses this name as the key into its credential dictionary, so it must
		/// match one added there.
		/// </summary>
		public override string getProductName() 
		{
			return name;
		}
		
		public override string getProductDescription()
		{
			return description;
		}
		
		public override int getCount() 
		{
			return 100;
		}
		
		public override StoreUtility.TYPE_PURCHARE getType() 
		{
			// Returns CONSUMEBLE whatever type was passed to the constructor.
			return StoreUtility.TYPE_PURCHARE.CONSUMEBLE;
		}	
	}
}

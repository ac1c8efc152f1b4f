using System.Collections.Generic;

namespace Brimeno
{
	/// <summary>
	/// The product catalogue, looked up by product name or by the store's product id.
	/// </summary>
	public class StoreData
	{
		private List<StoreItem> products = new List<StoreItem>();

		public void addProduct(StoreItem item)
		{
			products.Add(item);
		}

		public StoreItem getProduct(string name)
		{
			return products.Find(x => x.getProductName() == name);
		}

		public StoreItem getProductID(string id)
		{
			return products.Find(x => x.getProductId() == id);
		}
	}
}

namespace Brimeno
{
	/// <summary>
	/// A product of an in-app store, as a store manager describes it.
	/// </summary>
	public abstract class StoreItem
	{
		public abstract string getManagerID();
		public abstract string getProductId();
		public abstract float getPrice();
		public abstract string getProductName();
		public abstract string getProductDescription();
		public abstract int getCount();
		public abstract StoreUtility.TYPE_PURCHARE getType();
	}
}

namespace Framework
{
	/// <summary>
	/// The same held stack as the global InventoryItem, under the name the inventory tabs use.
	/// </summary>
	public class InventoryItem : global::InventoryItem
	{
	}
}

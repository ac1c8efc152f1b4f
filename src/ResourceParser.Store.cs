using System.Collections.Generic;

public partial class ResourceParser
{
	/// <summary>
	/// The catalogue's energy items, in catalogue order.
	/// </summary>
	public List<InventoryObjectInfo> ConsumableItems
	{
		get { return new List<InventoryObjectInfo>(objects.Values).FindAll(i => i.ObjectType == InventoryObjectType.ConsumableItems); }
	}
}

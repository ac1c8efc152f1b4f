/// <summary>
/// Kind of a consumable item's effect (InventoryObjectInfo.ConsumableEffect); nothing in this build reads it.
/// </summary>
public enum ConsumableEffect
{
	None
}

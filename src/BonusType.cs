/// <summary>
/// Kind of a bonus item's effect (InventoryObjectInfo.TypeOfBonus); nothing in this build reads it.
/// </summary>
public enum BonusType
{
	None
}

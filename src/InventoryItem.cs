/// <summary>
/// Links one player inventory entry to its catalog info, prefab id and count.
/// </summary>
public class InventoryItem
{
	public InventoryObjectInfo objectInfo;
	public string PrefabId;
	public int Count;
}

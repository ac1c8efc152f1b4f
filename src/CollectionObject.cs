using UnityEngine;

/// <summary>
/// A dropped inventory item: the player gets it at once; a tap on it collects it from the scene.
/// </summary>
public class CollectionObject : LootObject
{
	public void StartObject(InventoryObjectInfo objectInfo)
	{
		GS.Player.AddInventoryItem(objectInfo.PrefabId);
		LocalSaver.save();
		this.SafeTapReceiver().tapAction = Tap;
	}

	void Tap(Vector2 position)
	{
		if (Utility.MCObjName(position) == name)
			CollectLoot();
	}
}

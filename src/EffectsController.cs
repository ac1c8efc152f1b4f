using UnityEngine;

/// <summary>
/// Reward effects: each emit gives the player what it shows.
/// </summary>
public partial class EffectsController : Singleton<EffectsController>
{
	/// <summary>
	/// Gives amount silver, shown as count coins.
	/// </summary>
	public void EmitMoney(Vector3 position, int amount, int count)
	{
		Game.getMonetaryManager().AddSilver(amount);
		LocalSaver.save();
	}

	/// <summary>
	/// Gives amount gold, shown as count coins.
	/// </summary>
	public void EmitGold(Vector3 position, int amount, int count)
	{
		Game.getMonetaryManager().AddGold(amount);
		LocalSaver.save();
	}

	public void emitToolObject(string prefabId, Vector3 position, int count)
	{
		GS.Player.ModifyInventoryItemCount(prefabId, count);
		LocalSaver.save();
	}

	public void emitConsumableObject(string prefabId, Vector3 position, int count)
	{
		GS.Player.ModifyInventoryItemCount(prefabId, count);
		LocalSaver.save();
	}

	/// <summary>
	/// Shows an item that was already given; nothing more to do here.
	/// </summary>
	public void EmitObjectChest(string prefabId, Vector3 position)
	{
	}
}

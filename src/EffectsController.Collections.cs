/*
 * Pays out a charged collection's effect by its reward type, then saves the player.
 */
using Framework;
using UnityEngine;

public partial class EffectsController
{
	/// <summary>
	/// Gives what a charged collection's effect holds.
	/// </summary>
	public void EmitEffect(CollectionEffect effect)
	{
		switch (effect.Type)
		{
			case RewardType.Silver:
				Game.getMonetaryManager().AddSilver(effect.Count);
				break;
			case RewardType.Exp:
				GS.Player.AddExp(effect.Count);
				break;
			case RewardType.Item:
				GS.Player.ModifyInventoryItemCount(effect.ItemId, effect.Count);
				break;
			case RewardType.StuffItem:
				PlayerStuffAPI.addItem(effect.ItemId, effect.Count);
				break;
		}
		// Runs after the switch, so an effect of an unhandled type gives nothing but still
		// triggers a save.
		LocalSaver.save();
	}
}

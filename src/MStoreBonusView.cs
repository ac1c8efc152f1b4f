using UnityEngine;

/// <summary>
/// A bonus slot of the store: bought as StoreEnergyView buys its item; its hint tells what the bonus does and how long.
/// </summary>
public class MStoreBonusView : StoreEnergyView
{
	private InventoryObjectInfo bonusInfo;

	public new void Init(InventoryObjectInfo info)
	{
		base.Init(info);
		bonusInfo = info;
		GetComponent<TapReceiver>().tapAction = Tap;
	}

	public void ResetBonus()
	{
		ResetEnergy();
	}

	private void Tap(Vector2 pos)
	{
		if (Utility.MCObjName(pos) == name && !Utility.ExistModalDialog)
		{
			float hy = transform.position.y + GetComponent<SpriteBase>().height * 0.5f + 89f;
			string desc = bonusInfo.getBonusDescriptionLoc() + "\n\n" + Localizator.getText("duration_text") + " " + bonusInfo.BonusTime + " " + Localizator.getText("min_text");
			HintWindow.Show(bonusInfo.getNameLoc(), desc, new Vector3(transform.position.x, hy, -50f));
		}
	}
}

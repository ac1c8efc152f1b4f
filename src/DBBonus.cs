using UnityEngine;

/// <summary>
/// An active bonus: its id, seconds left, the icon shown while it runs and that icon's instance.
/// </summary>
public class DBBonus
{
	public string bonusId;
	public int remainder;
	public InventoryObjectInfo objectInfo;
	public GameObject activeBonusPrefab;
	public GameObject activeBonusInstance;
}

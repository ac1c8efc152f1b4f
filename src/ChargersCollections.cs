using UnityEngine;

/// <summary>
/// The two charger kinds (stuff ids) charging the collection on page PageColl takes, and how many of each.
/// </summary>
public class ChargersCollections
{
	public string ChargersA;
	public string ChargersB;
	public int NeedChargersA;
	public int NeedChargersB;
	public int PageColl;

	public GameObject GetPrefabA()
	{
		return GS.resourceParser.getStuffData(ChargersA).getIconPrefab();
	}

	public GameObject GetPrefabB()
	{
		return GS.resourceParser.getStuffData(ChargersB).getIconPrefab();
	}
}

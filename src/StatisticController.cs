using UnityEngine;

/// <summary>
/// Purchase statistics, written to the log like the game's other statistics.
/// </summary>
public class StatisticController : Singleton<StatisticController>
{
	public static StatisticController Instance
	{
		get { return GetSingleton(); }
	}

	public void PurchaseRequest(string itemId, int silver, int gold, int[] remainder)
	{
		Debug.Log("statistic: purchase " + itemId + " silver " + silver + " gold " + gold);
	}
}

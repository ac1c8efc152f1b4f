using UnityEngine;

/// <summary>
/// Purchase statistics. Nothing is sent from here.
/// </summary>
public class StatisticController : Singleton<StatisticController>
{
	public static StatisticController Instance
	{
		get { return GetSingleton(); }
	}

	public void PurchaseRequest(string itemId, int silver, int gold, int[] remainder)
	{
	}
}

using UnityEngine;

/// <summary>
/// The stock banner on the bank panel: one child view per BankStockController.StockType, of which
/// only the active stock's is shown.
/// </summary>
public class StockBankView : MonoBehaviour
{
	public GameObject[] stockTypeViews;

	public void SetupView()
	{
		int activeType = (int)Singleton<BankStockController>.GetSingleton().GetActiveStockType();
		for (int i = 0; i < stockTypeViews.Length; i++)
		{
			stockTypeViews[i].SetActive(i == activeType);
		}
	}
}

using UnityEngine;

/// <summary>
/// The bank's sale actions. Nothing in this build starts one, so no action is valid.
/// </summary>
public class BankStockController : Singleton<BankStockController>
{
	public enum StockType
	{
		STOCK,
		BST_ActionBank
	}

	private bool actionValid;
	private StockType activeStockType = StockType.STOCK;

	public bool IsActionValid()
	{
		return actionValid;
	}

	public StockType GetActiveStockType()
	{
		return activeStockType;
	}

	public void showStockView()
	{
		if (!actionValid)
			return;
		Instantiate(PrefabsHolder.GetStockMapViewPrefab(activeStockType));
	}
}

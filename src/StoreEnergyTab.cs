using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The store's energy tab: its slots offer the catalogue's energy items.
/// </summary>
public class StoreEnergyTab : MonoBehaviour
{
	public StoreEnergyView[] views;

	void OnEnable()
	{
		List<InventoryObjectInfo> items = GS.resourceParser.ConsumableItems;
		for (int i = 0; i < views.Length; i++)
		{
			if (i < items.Count)
				views[i].Init(items[i]);
			else
				views[i].ResetEnergy();
		}
	}
}

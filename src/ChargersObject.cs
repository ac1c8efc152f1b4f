/*
 * Initialize clears the previous state and then fills the slot. A subclass chooses which charger
 * id and needed count to read from the collection's info.
 */
using UnityEngine;

/// <summary>
/// One charger kind on the collections page: its icon, name and "held/needed" count.
/// ChargersObjectA shows the collection's A charger, ChargersObjectB its B charger.
/// </summary>
public abstract class ChargersObject : MonoBehaviour
{
	public GameObject chargerIcon;
	public SpriteText chargerName;
	public SpriteText chargerCount;
	public ChargersCollections chargerInfo;

	private GameObject view;

	protected abstract string GetCharger();
	protected abstract int GetNeed();

	/// <summary>
	/// Destroying the old icon keeps repeated Initialize calls from stacking icons under
	/// chargerIcon.
	/// </summary>
	public void Reset()
	{
		chargerInfo = null;
		if (view)
		{
			Destroy(view);
			view = null;
		}
		chargerName.Text = string.Empty;
		chargerCount.Text = string.Empty;
	}

	public void Initialize(ChargersCollections info)
	{
		Reset();
		// Must be set before GetCharger and GetNeed are called, because both read it.
		chargerInfo = info;
		string charger = GetCharger();
		chargerName.Text = GS.resourceParser.getStuffData(charger).getName();
		// Shows the held count against the needed one; for example, 3 held of 5 needed reads
		// "3/5".
		chargerCount.Text = PlayerStuffAPI.getItemCount(charger) + "/" + GetNeed();

		GameObject prefab = GS.resourceParser.getStuffData(charger).getIconPrefab();
		if (prefab)
		{
			view = (GameObject)Instantiate(prefab);
			view.transform.parent = chargerIcon.transform;
			// The icon sits 0.2 units toward negative z from chargerIcon, which is toward the
			// camera at z = -1000.
			view.transform.position = chargerIcon.transform.position - Vector3.forward * 0.2f;
			if (DeviceManager.isScreenHD())
				view.GetComponent<SpriteBase>().SetSize(128, 128);
			else
				view.GetComponent<SpriteBase>().SetSize(64, 64);
		}
	}

	public ChargersCollections GetChargerInfo()
	{
		return chargerInfo;
	}
}

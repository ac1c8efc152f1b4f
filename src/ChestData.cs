/*
 * Keeps a chest's id and its text keys. The name and description are localised on each call, and
 * the icon prefab is loaded once and then cached.
 */
using UnityEngine;

/// <summary>
/// A chest kind from Data/Chests.xml: name and description keys, icon Items/&lt;id&gt;.
/// </summary>
public class ChestData
{
	private string id;
	private string name;
	private string description;
	private GameObject iconPrefab;

	public ChestData(string pId, string pName, string pDescription)
	{
		id = pId;
		name = pName;
		description = pDescription;
	}

	public string getChestId()
	{
		return id;
	}

	public string getName()
	{
		return Localizator.getText(name);
	}

	public string getDescription()
	{
		return Localizator.getText(description);
	}

	public GameObject getIconPrefab()
	{
		// If the load finds nothing, the field stays null and the next call tries again.
		if (!iconPrefab)
			iconPrefab = (GameObject)Resources.Load("Items/" + id, typeof(GameObject));
		return iconPrefab;
	}
}

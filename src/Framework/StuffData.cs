using UnityEngine;

namespace Framework
{
	/// <summary>
	/// A stuff kind from Data/Stuff.xml: id, name key, icon Items/&lt;id&gt; and how many opening the portal or the crypt takes.
	/// </summary>
	public class StuffData
	{
		private string id;
		private string name;
		private int portalCount;
		private int criptCount;
		private GameObject iconPrefab;

		public StuffData(string pId, string pName, int pPortalCount, int pCriptCount)
		{
			id = pId;
			name = pName;
			portalCount = pPortalCount;
			criptCount = pCriptCount;
		}

		public string getId()
		{
			return id;
		}

		public string getName()
		{
			return Localizator.getText(name);
		}

		public int getPortalCount()
		{
			return portalCount;
		}

		public int getCriptCount()
		{
			return criptCount;
		}

		public GameObject getIconPrefab()
		{
			if (!iconPrefab)
				iconPrefab = (GameObject)Resources.Load("Items/" + id, typeof(GameObject));
			return iconPrefab;
		}
	}
}

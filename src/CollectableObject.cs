using UnityEngine;

/// <summary>
/// One piece slot on the collections page: shows the piece's icon, in full colour when the player holds it and
/// half transparent when not.
/// </summary>
public class CollectableObject : MonoBehaviour
{
	private InventoryObjectInfo objectInfo;
	private GameObject view;

	public void Reset()
	{
		objectInfo = null;
		if (view)
		{
			Destroy(view);
			view = null;
		}
	}

	public void Initialize(InventoryObjectInfo info)
	{
		Reset();
		objectInfo = info;
		GameObject prefab = info.GetGamePrefab();
		if (!prefab)
			return;
		view = (GameObject)Instantiate(prefab);
		view.transform.parent = transform;
		view.transform.localPosition = -Vector3.forward * 0.2f;
		if (DeviceManager.isScreenHD())
			view.GetComponent<SpriteBase>().SetSize(128, 128);
		else
			view.GetComponent<SpriteBase>().SetSize(64, 64);
		if (GS.Player.ContainsInventoryItem(info.PrefabId))
			view.renderer.material.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, 1.0f));
		else
			view.renderer.material.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, 0.5f));
	}

	public InventoryObjectInfo GetObjectInfo()
	{
		return objectInfo;
	}

	public GameObject getViewObject()
	{
		return view;
	}
}

using System.Collections;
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

	bool Ready(bool held)
	{
		return objectInfo != null && !Utility.ExistModalDialog && (!held || GS.Player.ContainsInventoryItem(objectInfo.PrefabId));
	}

	/// <summary>
	/// The piece's gift button: the friends' gift grid for a held piece, once the friends' rows are in.
	/// </summary>
	void ShowFriendsPanel()
	{
		if (Ready(true))
			StartCoroutine(OpenFriendsPanel());
	}

	IEnumerator OpenFriendsPanel()
	{
		Utility.SetModalDialog();
		yield return StartCoroutine(DbHandler.GetSingleton().getFriendsCor());
		GameObject panel = (GameObject)Instantiate(PrefabsHolder.GetFriendsPanelPrefab(), new Vector3(0, 0, -60), Quaternion.identity);
		panel.GetComponent<FriendsPanel>().Setup(objectInfo);
		panel.GetComponent<UIPanel>().StartTransition("Bring In Forward");
	}

	/// <summary>
	/// The piece's send button: the window listing the friends as receivers of a held piece.
	/// </summary>
	void ShowSendItemWindow()
	{
		if (!Ready(true))
			return;
		Utility.SetModalDialog();
		GameObject window = (GameObject)Instantiate(PrefabsHolder.GetSendItemWindowPrefab(), new Vector3(0, 0, -60), Quaternion.identity);
		window.GetComponent<SendItemWindow>().Setup(objectInfo);
		window.GetComponent<UIPanel>().StartTransition("Bring In Forward");
	}

	/// <summary>
	/// The piece's wish button: the piece joins the wish list, which the page's wish area shows and the
	/// server keeps.
	/// </summary>
	void AddWish()
	{
		if (!Ready(false) || GS.Player.WishList.Contains(objectInfo.PrefabId))
			return;
		GS.Player.WishList.Add(objectInfo.PrefabId);
		transform.parent.GetComponentInChildren<WishlistArea>().LoadPage();
		Singleton<DbHandler>.GetSingleton().setWishList(LocalSaver.GetPlayerSmallId(), GS.Player.WishList);
	}
}

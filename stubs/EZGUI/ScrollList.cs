// Stand-in for the EZ GUI library: the scroll list and its item container
using System.Collections.Generic;
using UnityEngine;

// Keeps its items as children, numbered by their place in the list.
public partial class UIScrollList : MonoBehaviour, IUIObject
{
	public float scrollPosition;
	List<IUIListObject> items = new List<IUIListObject>();
	object data;

	public object Data
	{
		get { return data; }
		set { data = value; }
	}

	public int Count
	{
		get { return items.Count; }
	}

	public IUIListObject CreateItem(GameObject prefab)
	{
		GameObject go = (GameObject)Instantiate(prefab);
		AddItem(go);
		return go.GetComponent<IUIListObject>();
	}

	public void AddItem(GameObject itemGO)
	{
		IUIListObject item = itemGO.GetComponent<IUIListObject>();
		if (item == null)
		{
			Debug.LogWarning("UIScrollList: " + itemGO.name + " has no list item component");
			return;
		}
		item.transform.parent = transform;
		items.Add(item);
		item.Index = items.Count - 1;
	}

	public IUIListObject GetItem(int index)
	{
		return items[index];
	}

	public void RemoveItem(IUIListObject item, bool destroy)
	{
		items.Remove(item);
		for (int i = 0; i < items.Count; i++)
			items[i].Index = i;
		if (destroy)
			Destroy(item.gameObject);
	}

	public void ClearList(bool destroy)
	{
		while (items.Count > 0)
			RemoveItem(items[items.Count - 1], destroy);
	}

	/// <summary>
	/// Empty here, whereas EZ GUI lays the items out along the list; no item moves in this stub.
	/// </summary>
	public void PositionItems()
	{
	}

	public void RepositionItems()
	{
	}

	/// <summary>
	/// Only stores pos; EZ GUI also scrolls to it.
	/// </summary>
	public void ScrollListTo(float pos)
	{
		scrollPosition = pos;
	}
}

public partial class UIListItemContainer : MonoBehaviour, IUIListObject
{
	object data;
	int index;

	public object Data
	{
		get { return data; }
		set { data = value; }
	}

	public int Index
	{
		get { return index; }
		set { index = value; }
	}
}

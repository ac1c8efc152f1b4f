/*
 * One item cell in a sale deal. Init shows the item's localized name, a count when above one, and
 * a copy of the item's game prefab fitted to 120 units; ResetView destroys that copy and clears
 * the texts and data.
 */
using UnityEngine;

[AddComponentMenu("FC/Sale Window/Deal Frame")]
public class DealFrame : MonoBehaviour, IDataView<DealFrameInitData>
{
	public SpriteText nameText;

	public SpriteText countText;

	private GameObject dataView;

	private DealFrameInitData initData;

	public void Init(DealFrameInitData data)
	{
		initData = data;
		nameText.Text = initData.ObjectInfo.getNameLoc();
		// Example: Count 10 shows "x 10", while a count of 1 shows no text.
		if (initData.Count > 1)
		{
			countText.Text = "x " + initData.Count;
		}
		else
		{
			countText.Text = string.Empty;
		}
		dataView = (GameObject)Object.Instantiate(initData.ObjectInfo.GetGamePrefab());
		dataView.transform.parent = base.transform;
		dataView.transform.setLocalPosition(0f, 0f, -0.2f);
		dataView.transform.setLocalScale(1f, 1f, 1f);
		dataView.GetComponent<SpriteBase>().setMaxSize(120f);
	}

	public void ResetView()
	{
		if (dataView)
		{
			Object.Destroy(dataView);
			dataView = null;
		}
		nameText.Text = string.Empty;
		countText.Text = string.Empty;
		initData = null;
	}
}

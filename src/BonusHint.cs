using UnityEngine;

/// <summary>
/// On an active bonus icon: a tap on it shows the bonus's hint.
/// </summary>
public class BonusHint : MonoBehaviour
{
	public InventoryObjectInfo mObjectInfo;

	void OnEnable()
	{
		this.SafeTapReceiver().SetTapAction(Tap);
	}

	void Tap(Vector2 pos)
	{
		if (mObjectInfo != null && Utility.MCObjName(pos) == name && !Utility.ExistModalDialog)
			HintWindow.Show(mObjectInfo, new Vector3(pos.x, pos.y, 0));
	}
}

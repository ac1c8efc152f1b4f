/*
 * Opens the name-entry window at z −55 when this object is tapped, but only in Common game mode,
 * only when the tap resolves to this object's name and only when a player exists.
 */
using UnityEngine;

public class NameTap : MonoBehaviour
{
	void Start()
	{
		GetComponent<TapReceiver>().tapAction = Click;
	}
	
	private bool ConditionsForText(Vector2 pos)
	{
		if(Utility.gm != GameMode.Common || Utility.MCObjName(pos) != name)
			return false;
		else
			return GS.Player != null;
	}
	
	void Click(Vector2 pos)
	{
		if(ConditionsForText(pos))
		{
			GameObject prefab = (GameObject) Resources.Load("Social/EnterNameWindow", typeof(GameObject));
			Instantiate(prefab, new Vector3(0, 0, -55), Quaternion.identity);
		}
	}
}

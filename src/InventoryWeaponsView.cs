/*
 * Displays one weapon in a slot: its localized name, the player's stored count for its prefab id,
 * and an instance of its game prefab parented under the slot. A tap shows the weapon description
 * in a hint window. Setup resets the slot before filling it and leaves it empty when GS.Player is
 * null.
 */
using System;
using UnityEngine;

[AddComponentMenu("FC/Views/Inventory Weapons View")]
public class InventoryWeaponsView : MonoBehaviour 
{
    public SpriteText nameText;
    public SpriteText countText;

    private GameObject view;

    private InventoryObjectInfo objectInfo;

    private Vector3 localViewPosition = new Vector3(0, 0, -0.2f);

    public void ResetWeapon()
    {
        nameText.Text = String.Empty;
        countText.Text = String.Empty;

        if (view)
        {
            Destroy(view);
            view = null;
        }

        objectInfo = null;
	
	    GetComponent<TapReceiver>().tapAction = null;
    }

    public void Setup(InventoryObjectInfo info)
    {
        ResetWeapon();

        if (GS.Player != null)
        {
            objectInfo = info;
            view = GetView();

			nameText.Text = objectInfo.getNameLoc();
			// Count is read from the player's InventoryItem with this prefab id.
			countText.Text = "" + GS.Player.GetInventoryItem(objectInfo.PrefabId).Count;

           	GetComponent<TapReceiver>().tapAction = Tap;
        }
    }

    GameObject GetView()
    {
        if (objectInfo == null)
            return null;

        GameObject prefab = objectInfo.GetGamePrefab();
        GameObject make = Instantiate( prefab ) as GameObject;
        make.transform.parent = transform;
		make.GetComponent<SpriteBase>().setMaxSize(128f);
        make.transform.localPosition = localViewPosition;
        make.transform.localScale = Vector3.one;
        return make;
    }

    void Tap(Vector2 pos)
    {
		// Acts only when the tapped object's name is this slot's name, a weapon is set and no
		// modal dialog is open; the hint goes 89 units above the sprite's top edge.
		if (Utility.MCObjName(pos) == name && objectInfo != null && !Utility.ExistModalDialog)
		{				
			float px = transform.position.x;
			float py = transform.position.y +  GetComponent<SpriteBase>().height *  0.5f + 89f;
			float pz = -50;
			
			Vector3 pp = new Vector3( px, py, pz  );
			string message = objectInfo.getWeaponDescriptionLoc();
			HintWindow.Show(objectInfo.getNameLoc(), message, pp );
		}
    }
}

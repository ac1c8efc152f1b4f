/*
 * Displays one inventory item in a slot: its localized name, the player's count for its prefab id,
 * and a spawned copy of its game prefab, and shows a hint with the tool description when tapped.
 * Init always resets first, so a reused slot destroys its old spawned object and tap handler
 * before taking new ones.
 */
using UnityEngine;

[AddComponentMenu("FC/Views/Inventory Tool View")]
public class InventoryItemsView : MonoBehaviour 
{
	public	SpriteText			itemName;
	public	SpriteText			itemCount;
	
	[HideInInspector]
	public GameObject 			itemView;
	
	public InventoryObjectInfo	objectInfo;
	
	Vector3				localViewPosition = new Vector3( 0, 0, -0.4f);
	
	public void Reset()
	{
		itemName.Text = string.Empty;
		itemCount.Text = string.Empty;
	
		if( itemView )
		{
			MonoBehaviour.Destroy( itemView );
			itemView = null;
		}
		
		objectInfo = null;
		
		GetComponent<TapReceiver>().tapAction = null;
	}

	// Public Functions
	public void Init( InventoryObjectInfo info )
	{
		Reset();
		objectInfo = info;
		itemName.Text = info.getNameLoc();
		itemCount.Text = "" + GS.Player.GetItemsCount( info.PrefabId );
		itemView = CreateItemView();
		GetComponent<TapReceiver>().tapAction = Tap;
	}
	
	void Tap( Vector2 pos )
	{
		// Acts only when the tapped object carries this slot's name, an item is set and no modal
		// dialog is open.
		if (Utility.MCObjName(pos) == name && objectInfo != null && !Utility.ExistModalDialog)
		{				
			float px = transform.position.x;
			// The hint sits 89 units above the sprite's top edge: with y 0 and height 100, py is
			// 50 + 89 = 139.
			float py = transform.position.y +  GetComponent<SpriteBase>().height *  0.5f + 89f;
			float pz = -50;
			
			Vector3 pp = new Vector3( px, py, pz  );
			string message = objectInfo.getToolDescriptionLoc();
			HintWindow.Show(objectInfo.getNameLoc(), message, pp );
		}
	}
	
	GameObject CreateItemView()
	{
		if( objectInfo != null )
		{
			GameObject prefab = objectInfo.GetGamePrefab();
			GameObject make = MonoBehaviour.Instantiate( prefab ) as GameObject;
			
			make.transform.parent = transform;
			make.GetComponent<SpriteBase>().setMaxSize(128);
			make.transform.localPosition = localViewPosition;
			make.transform.localScale = Vector3.one;

			return make;
		}
		
		return null;
	}
}

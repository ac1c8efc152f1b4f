using UnityEngine;

/// <summary>
/// Energy slot in the inventory, with a Use button shown while the player holds any of the item.
/// </summary>
[AddComponentMenu("FC/Views/Inventory Energy View")]
public class InventoryEnergyView : MonoBehaviour 
{
	public	SpriteText			itemName;
	public	SpriteText			itemCount;
	
	[HideInInspector]
	public GameObject 			itemView;
	[HideInInspector]
	public GameObject			useButtonInstance;
	
	public InventoryObjectInfo	objectInfo;
		
	Vector3				localViewPosition		= new Vector3(0, 0, -0.4f);
	Vector3				localUseButtonPosition	= new Vector3(0, -130, -0.2f);
	
    // Functions
    // Public Functions
    public void Init(InventoryObjectInfo info)
	{
		Reset();
		
		objectInfo = info;
		itemName.Text = info.getNameLoc();
		itemCount.Text = "" + GS.Player.GetItemsCount( info.PrefabId );
		
		// Runs before the view is created, but the click handler reads itemView only when the
		// button is clicked.
		UpdateButton();
		
		itemView = CreateEnergyView();
		
		GetComponent<TapReceiver>().tapAction = Tap;
	}
	
	public void Reset()
	{
		itemName.Text = string.Empty;
		itemCount.Text = string.Empty;
		
		if( itemView )
		{
			Destroy( itemView );
			itemView = null;
		}
		
		if( useButtonInstance )
		{
			Destroy( useButtonInstance );
			useButtonInstance = null;
		}

		objectInfo = null;
		
		GetComponent<TapReceiver>().tapAction = null;
	}
	
	
	
void Tap( Vector2 pos )
{
	if (Utility.MCObjName(pos) == name && objectInfo != null && !Utility.ExistModalDialog)
	{				
		float px = transform.position.x;
		float py = transform.position.y +  GetComponent<SpriteBase>().height *  0.5f + 89f;
		float pz = -50;
		string message = objectInfo.getConsumableDescriptionLoc();
		Vector3 pp = new Vector3( px, py, pz  );
		HintWindow.Show(objectInfo.getNameLoc(), message, pp );
	}										
}
				
	void UpdateButton()
	{
		if( GS.Player != null && GS.Player.GetItemsCount( objectInfo.PrefabId ) > 0 )
		{
			useButtonInstance = CreateUseButton();
			
			useButtonInstance.GetComponent<UIButton>().SetValueChangedDelegate(delegate(IUIObject obj_1) {
                // Strips Unity's "(Clone)" suffix from the instance name to get the prefab name
                // for statistics.
                Singleton<GS>.GetSingleton().SendStatisticInfo("use_item_energy_" + itemView.name.ToString().Substring(0, itemView.name.ToString().Length - "(Clone)".Length));

				// Checked again because the count may change between the button's creation and the
				// click.
				if( GS.Player.GetItemsCount( objectInfo.PrefabId ) > 0 )
				{
					// Energy is added before the count is decreased, then the whole tab reloads,
					// rebuilding the slots and buttons.
					GS.Player.AddEnergy( objectInfo.ConsumableValue );
					GS.Player.ModifyInventoryItemCount( objectInfo.PrefabId, -1 );
					
					// tab current update
					InventoryEnergyTab.Instance.LoadCurrent();
				}	
			});
		}
	}
	
	GameObject CreateEnergyView()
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
	
	GameObject CreateUseButton()
	{
		GameObject prefab = (GameObject) Resources.Load( "Buttons/UniversalInventoryButton", typeof(GameObject) );
		GameObject make = Utility.CreateObject( prefab );
		
		make.transform.parent = transform;
		// Resets the position every time, overriding the field's initial value.
		localUseButtonPosition = new Vector3(0, -130f, -0.2f);
		make.transform.localPosition = localUseButtonPosition;
		make.transform.localScale = Vector3.one*2.0f;
		
		make.GetComponent<UIButton>().Text = Localizator.getText("all_use_button");
		
		return make;
	}
}

/*
 * Fills one energy inventory slot: Init clears it, shows the item's localized name and owned
 * count, adds a use button when the player owns any and spawns the item's icon. Tapping shows a
 * hint with the consumable description; pressing use adds the item's energy, spends one and
 * reloads the energy tab page.
 */
using UnityEngine;

[AddComponentMenu("FC/Views/Inventory Energy View")]
public partial class InventoryEnergyView : MonoBehaviour
{
	public SpriteText itemName, itemCount;
	
	[HideInInspector]
	public GameObject itemView;
	[HideInInspector]
	public GameObject useButtonInstance;
	
	public InventoryObjectInfo objectInfo;
	
	private Vector3 localViewPosition = new Vector3(0f, 0f, -0.4f);
	private Vector3 localUseButtonPosition = new Vector3(0f, -130, -0.2f);
	
	public void Init (InventoryObjectInfo info)
	{
		// Reset comes first so a reused slot drops its old icon and button, and objectInfo is set
		// before the helpers that read it.
		Reset();
		
		objectInfo = info;
		itemName.Text = info.getNameLoc();
		itemCount.Text = "" + GS.Player.GetItemsCount( info.PrefabId );
		
		UpdateButton();
		
		itemView    = CreateEnergyView();

		GetComponent<TapReceiver>().tapAction = Tap;
	}
	
	public void Reset ()
	{
		itemName.Text = string.Empty;
		itemCount.Text = string.Empty;
		
		if (itemView) {
			Destroy(itemView); itemView = null;
		}

		if (useButtonInstance) {
			Destroy(useButtonInstance);
			useButtonInstance = null;
		}
		
		objectInfo = null;
		
		GetComponent<TapReceiver>().tapAction = null;
	}
	
	private void Tap (Vector2 pos) 
	{
		if (Utility.MCObjName(pos) == name && objectInfo != null && !Utility.ExistModalDialog)
		{
			float x      = transform.position.x;
			// The hint sits above the slot, half the sprite height plus 89 units over its
			// position, in front at z -50.
			float y      = transform.position.y + (GetComponent<SpriteBase>().height * 0.5f ) + 89;
			float z      = - 50;

			Vector3 hintPos = new Vector3(x, y, z);

			HintWindow.Show(objectInfo.getNameLoc(), objectInfo.getConsumableDescriptionLoc(), hintPos);
		}
	}
	
	private void UpdateButton ()
	{
		if (GS.Player != null)
			if (GS.Player.GetItemsCount(objectInfo.PrefabId) > 0) {
				useButtonInstance = CreateUseButton();
				useButtonInstance.GetComponent<UIButton>().SetValueChangedDelegate( o1 => {
					// Drops the last seven characters of the icon name, Unity's "(Clone)" suffix,
					// so "Coffee(Clone)" is logged as "use_item_energy_Coffee".
					Singleton<GS>.GetSingleton().SendStatisticInfo("use_item_energy_"+itemView.name.Substring(0,itemView.name.Length - 7));
                    // Ownership is checked again when pressed; energy is added before the count
                    // drops, and LoadCurrent then resets this slot, destroying the button.
                    if (GS.Player.ContainsInventoryItem (objectInfo.PrefabId))
                    {
                        GS.Player.AddEnergy( objectInfo.ConsumableValue );
                        GS.Player.ModifyInventoryItemCount (objectInfo.PrefabId, -1);
                        InventoryEnergyTab.Instance.LoadCurrent();
                        
                        if (Singleton<TutorialController>.GetSingleton ().GetStage () == TutorialStages.USE_ON_GLOVE)
                            Singleton<TutorialController>.GetSingleton ().SetStage (TutorialStages.CLOSE_INVENTORY);
                    }
				});
			}
	}

	private GameObject CreateEnergyView ()
	{
		if (objectInfo != null)
		{
			GameObject prefab = objectInfo.GetGamePrefab();
			GameObject view   = Instantiate(prefab) as GameObject;
			view.transform.parent = transform;
			// Icons are capped at 128 on every screen.
			view.GetComponent<SpriteBase>().setMaxSize(128);
			view.transform.localPosition = localViewPosition;
			view.transform.localScale = Vector3.one;
			
			return view;
		}
		
		return null;
	}

	private GameObject CreateUseButton ()
	{
		GameObject useButtonPrefab = (GameObject)Resources.Load("Buttons/UniversalInventoryButton", typeof(GameObject));
		GameObject useButton = Utility.CreateObject(useButtonPrefab);
		useButton.transform.parent = transform;
		
		// The button sits 130 units below the slot center at twice scale.
		localUseButtonPosition = new Vector3(0f, -130, -0.2f);
		
		useButton.transform.localPosition = localUseButtonPosition;
		useButton.transform.localScale = Vector3.one * 2f;
		useButton.GetComponent<UIButton>().Text = Localizator.getText ("all_use_button");
		return useButton;
	}
}

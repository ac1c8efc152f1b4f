/*
 * Fills one bonus inventory slot: Init clears the slot, shows the item's localized name and the
 * player's count, spawns the item's icon and, when the player owns any, a use button. Tapping the
 * slot shows a hint with the bonus description and duration; pressing use spends one item, starts
 * the bonus and reloads the bonuses tab page, which resets this slot again.
 */
using UnityEngine;

[AddComponentMenu("FC/Views/Inventory Bonuses View")]
public class InventoryBonusView : MonoBehaviour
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
		// Reset runs first so a reused slot loses its old icon and button; objectInfo must be set
		// before UpdateButton and CreateEnergyView, which read it.
		Reset();
		
		objectInfo = info;
		itemName.Text = info.getNameLoc();
		itemCount.Text = GS.Player.GetItemsCount(info.PrefabId).ToString();
		
		UpdateButton();
		
		itemView = CreateEnergyView();
		// Blanks the first text found under the spawned icon.
		itemView.GetComponentInChildren<SpriteText>().Text = string.Empty;
		
		GetComponent<TapReceiver>().tapAction = Tap;
	}
	
	public void Tap(Vector2 pos)
	{
		if (Utility.MCObjName(pos) == name && objectInfo != null && !Utility.ExistModalDialog) {
			
			Vector3 touchPosition = Camera.main.ScreenToWorldPoint(pos);
			float x      = touchPosition.x;
			
			// Hint x follows the touch point; y is half the sprite height plus 89 above the slot's
			// position.
			float y      = transform.position.y + (GetComponent<SpriteBase>().height * 0.5f ) + 89;
			float z      = - 50;
			
			Vector3 hintPos = new Vector3(x, y, z);
			
			string desc = objectInfo.getBonusDescriptionLoc() + "\n\n" + Localizator.getText("duration_text") +" "+ objectInfo.BonusTime.ToString()+ " "+Localizator.getText("min_text");
			
			HintWindow.Show(objectInfo.getNameLoc(), desc, hintPos);
		}
	}
	
	public void Reset ()
	{
		itemName.Text = string.Empty;
		itemCount.Text = string.Empty;
		
		if (itemView) {
			Destroy(itemView);
			itemView = null;
		}
		
		if (useButtonInstance) {
			Destroy(useButtonInstance);
			useButtonInstance = null;
		}
		
		objectInfo = null;
		
		GetComponent<TapReceiver>().tapAction = null;
	}

	private void UpdateButton ()
	{
		if (GS.Player != null)
			if (GS.Player.GetItemsCount(objectInfo.PrefabId) > 0) {
				useButtonInstance = CreateUseButton();
				useButtonInstance.GetComponent<UIButton>().SetValueChangedDelegate( o1 => {
					if(!TutorialController.TutorialEnabled())
						Singleton<GS>.GetSingleton().SendStatisticInfo("use_item_bonus_"+itemView.name.Substring(0,itemView.name.Length - 7));
				
					// Ownership is checked again at press time; LoadCurrent then rebuilds the
					// page, resetting this slot and destroying this button.
					if (GS.Player.ContainsInventoryItem(objectInfo.PrefabId))
					{
						if (SoundController.Instance)
						{
							SoundController.Instance.UseBonus();
						}

						GS.Player.ModifyInventoryItemCount(objectInfo.PrefabId, -1);
						PlayerBonusAPI.addBonus(objectInfo.PrefabId);
						
						InventoryBonusesTab.Instance.LoadCurrent();
					
						if (Singleton<TutorialController>.GetSingleton().GetStage() == TutorialStages.USE_ON_GLOVE)
							Singleton<TutorialController>.GetSingleton().SetStage(TutorialStages.CLOSE_INVENTORY);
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

			// Icons are capped at 64 on non-HD screens and 128 on HD.
			if(!DeviceManager.isScreenHD())
				view.GetComponent<SpriteBase>().setMaxSize(64);
			else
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
		
		localUseButtonPosition = new Vector3(0f, -130, -0.2f);
		
		useButton.transform.localPosition = localUseButtonPosition;
		useButton.transform.localScale = Vector3.one * 2f;
		useButton.GetComponent<UIButton>().Text = Localizator.getText ("all_use_button");
		return useButton;
	}

	/// <summary>
	/// Editor marks: green for the icon position, red for the use button.
	/// </summary>
	private void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Vector3 item = transform.TransformPoint(localViewPosition);
		Gizmos.DrawCube(item, Vector3.one*3f);

		Gizmos.color = Color.red;
		
		Vector3 usebutton = transform.TransformPoint(localUseButtonPosition);
		Gizmos.DrawCube(usebutton, Vector3.one*3f);
	}
}

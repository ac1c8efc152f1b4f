using UnityEngine;
using Framework;

[AddComponentMenu("FC/Views/Inventory Energy View")]
public class InventoryChestView : MonoBehaviour
{
    /**
     * The spritetext displaying the name of the chest
     */
	public SpriteText itemName;

    /**
     * The spritetext displaying how many chests of this type are in the current player's iventory.
     */
    public SpriteText itemCount;

    /**
     * The view representing the data or the model.
     */
	[HideInInspector]
	public GameObject itemView;

    /**
     * The view representing the button or controller
     */
	[HideInInspector]
	public GameObject useButtonInstance;
	
    /**
     * The raw data model describing a chest. It contains the chest id of the chest , its icon prefab and so on.
     */
	public ChestData data;

    /**
     * The local view position in the inventory. It describes the data model as the itemView.
     */
    private Vector3 localViewPosition = new Vector3(0f, 0f, -0.4f);

    /**
     * The position of the use button, which resides below the item view.
     */
    private Vector3 localUseButtonPosition = new Vector3(0f, -130, -0.2f);

    /**
     * Initializes the view using the raw chest data model. This function gets called for each of the 6 views on a
     * single page.
     */
    public void Init (ChestData chest)
	{
		// Reset first so a reused slot drops its old icon and button; data must be assigned before
		// UpdateButton and CreateChestView read it.
		Reset();

        data = chest;
		itemName.Text = data.getName ();

        // Shows how many chests of this id the player holds.
        itemCount.Text = GS.Player.getChestItemManager().getItemCount(data.getChestId()).ToString();

		UpdateButton();
		
		itemView    = CreateChestView();

	    GetComponent<TapReceiver>().tapAction = Tap;
	}

    /**
     * Resets the model.
     */
    public void Reset ()
	{
		itemName.Text = string.Empty;
		itemCount.Text = string.Empty;
		
		if (itemView)
        {
			Destroy(itemView);
			itemView = null;
		}

		if (useButtonInstance) {
			Destroy(useButtonInstance);
			useButtonInstance = null;
		}
		
		data = null;
		
		// Cleared so taps on an empty slot do nothing.
		GetComponent<TapReceiver>().tapAction = null;
	}
    
    /**
     * If the item view detects a tap, then an information about this view gets displayed.
     */
	private void Tap (Vector2 pos) 
	{
        if (Utility.MCObjName(pos) == name && data != null && !Utility.ExistModalDialog)
        {

            float x      = transform.position.x;
            // Hint sits 89 above the sprite's top edge; a sprite 100 high at y 0 puts it at 139.
            float y      = transform.position.y + GetComponent<SpriteBase>().height * 0.5f + 89;
            float z      = - 50;

            string desc = data.getDescription();

            Vector3 hintPos = new Vector3(x, y, z);

            HintWindow.Show(data.getName(), desc, hintPos);
        }
    }

    /**
     * This update the visibility and action of the use button.
     * The use button lets the user open the chest and get the reward.
     */
    private void UpdateButton ()
    {
        if (GS.Player != null)
            if (GS.Player.getChestItemManager().getItemCount(data.getChestId()) > 0)
            {
                useButtonInstance = CreateUseButton ();
                useButtonInstance.GetComponent<UIButton>().SetValueChangedDelegate ( o1 => {
                    // Removes the 7-character "(Clone)" suffix Unity gives instantiated objects,
                    // so the stat uses the prefab name.
                    Singleton<GS>.GetSingleton().SendStatisticInfo("use_item_chest_"+itemView.name.Substring(0,itemView.name.Length - 7));
                
                    // Checked again on click since the count may have dropped after the button was
                    // built.
                    if (GS.Player.getChestItemManager().getItemCount(data.getChestId()) > 0)
                    {

                        // Must run before LoadCurrent, because the reload resets this slot and
                        // sets data to null; the drop window keeps its own reference.
                        CreateChestWindow();

                        GS.Player.getChestItemManager().removeItem(data.getChestId(), 1);
                        // Rebuilds the page, destroying this button; Destroy is deferred, so the
                        // handler completes.
                        InventoryChestTab.Instance.LoadCurrent();
                    }
                });
            }
    }

    /**
     * Opens the chest drop window for the current chest.
     */
    private GameObject CreateChestWindow ()
    {
        if(GS.Player == null)
            return null;

        if(data == null)
            return null;

        GameObject item    = null;
		item = (GameObject)Resources.Load("DropChest", typeof (GameObject));
		// Created at z -50 so it renders in front of the inventory.
		GameObject go = (GameObject)Instantiate(item, new Vector3(0.0f, 0.0f, -50f), Quaternion.identity);
		
		if(!DeviceManager.isScreenHD()){
			// Half scale on SD screens, full scale on HD.
			go.transform.localScale = Vector3.one * 0.5f;
		}else{			
			go.transform.localScale = Vector3.one;
		}
			
		go.GetComponent<ChestDropWindow>().Init(data);			
			
        return null;
    }

    /**
     * Creates the item view based on the model.
     */
    private GameObject CreateChestView ()
    {
        if (data != null)
        {
            GameObject prefab = data.getIconPrefab();
            GameObject view   = Instantiate(prefab) as GameObject;
            view.transform.parent = transform;

			// Always limited to 128, with no SD or HD distinction here.
			view.GetComponent<SpriteBase>().setMaxSize(128);

            view.transform.localPosition = localViewPosition;
            view.transform.localScale = Vector3.one;

            return view;
        }

        return null;
    }

    /**
     * Creates the universal inventory button.
     */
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

}

/*
 * Shows one collection in a slot. Initialize first calls Reset, which destroys the previous icon
 * and detaches the info button. It then builds a new icon from the collection's prefab under the
 * icon anchor, fills the owned count and the localized name, and wires the info button to open a
 * collection info window. The icon is tinted grey and opaque when the player owns the collection,
 * and white at half alpha when they don't.
 */
using UnityEngine;

public class CollectionSlotObject: MonoBehaviour
{
    #region public vars

    public UIButton infoButton;
    public GameObject icon;
    public SpriteText countText;
    public SpriteText nameText;

    #endregion
    #region private vars

    /// <summary>
    /// Icon instance created by GetView and owned by this slot. Reset destroys it, so a later
    /// Initialize never leaves two icons behind.
    /// </summary>
    private GameObject view;
    public Collection collection;
    /// <summary>
    /// Info window prefab, fetched from PrefabsHolder on the first ShowInfo and reused after that.
    /// </summary>
    private GameObject collectionInfoWindowPrefab;
    
    #endregion
    public GameObject getViewObject()
    {
        return view;
    }

     public void Reset()
    {
        collection = null;
        if (view)
        {
            Destroy(view);
            view = null;
        }

        infoButton.SetValueChangedDelegate(null);
        countText.Text = string.Empty;
        nameText.Text = string.Empty;
    }
	
	public void Initialize(Collection collection)
	{
        Reset();
		this.collection = collection;
        // GetView returns null when GS.Player is null, so view can stay empty even after
        // Initialize.
        view = GetView();

		infoButton.SetValueChangedDelegate((IUIObject ib) =>
										   {
			                                  ShowInfo();
		                                   });

        if(GS.Player.ContainsCollection(this.collection.Id))
        {
            countText.Text = GS.Player.GetCollection(collection.Id).Count.ToString();
        }
        else
        {
			countText.Text = string.Empty;
        }

        nameText.Text = this.collection.getNameLoc();
	}

    GameObject GetView()
    {
        if (collection != null && GS.Player != null)
        {
            var instance = Instantiate(collection.GetPrefab()) as GameObject;
            instance.transform.parent = icon.transform;

            // Non-HD screens get a 64x64 sprite and HD screens get 128x128.
            if (!DeviceManager.isScreenHD())
            {
                instance.GetComponent<SpriteBase>().SetSize(64, 64);
            }
            else
            {
                instance.GetComponent<SpriteBase>().SetSize(128, 128);
            }

            // Placed at the anchor's position, shifted 0.2 units along negative z.
            instance.transform.position = icon.transform.position - Vector3.forward * 0.2f;

            // The player owns the collection: grey (0.5, 0.5, 0.5) at full alpha. Otherwise the
            // sprite is white at 0.5 alpha.
            if (GS.Player.ContainsCollection(collection.Id))
            {                    
                instance.renderer.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1.0f));
            }
            else
            {
                instance.renderer.material.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, 0.5f));
            }

            return instance;
        }
        return null;
    }

	void ShowInfo()
	{
       
		// Does nothing while a modal dialog exists, so a second window can't stack on top of one.
		if (!Utility.ExistModalDialog)
		{
			if (!collectionInfoWindowPrefab)
            {
                collectionInfoWindowPrefab = PrefabsHolder.GetCollectionInfoWindowPrefab();
			}

            if (collectionInfoWindowPrefab)
            {
                // The window is created at (5000, 5000, 10) and then filled with this slot's
                // collection. Its "Bring In Forward" transition is started.
                GameObject infoInst = Instantiate(collectionInfoWindowPrefab, new Vector3(5000, 5000, 10), Quaternion.identity) as GameObject;
                infoInst.GetComponent<CollectionInfoWindow>().Setup(collection);
                infoInst.GetComponent<UIPanel>().StartTransition("Bring In Forward");
            }
        }
	}

    public Collection GetCollection()
    {
        return collection;
    }
}

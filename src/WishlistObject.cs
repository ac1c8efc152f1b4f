/*
 * One wishlist slot. Initialize looks up the item by prefab id, instantiates its game prefab as a
 * child and binds the delete button; Reset destroys that view and unbinds the button.
 */
using UnityEngine;

public class WishlistObject : MonoBehaviour
{
    #region public vars

    public UIButton delButton;
    
    #endregion

    #region private vars

    private GameObject view;
    private InventoryObjectInfo objectInfo;
    private bool isEmpty = true;

    #endregion

    #region methods

    public void Reset()
    {

        if (view)
        {
            Destroy(view);
            view = null;
        }

        isEmpty = true;
        objectInfo = null;

        delButton.SetValueChangedDelegate(null);
        
    }

    public void Initialize(string id)
    {
        // Only GS.Player is checked; the lookup also relies on GS.resourceParser being set.
        if (GS.Player != null)
        {
            objectInfo = GS.resourceParser.GetObjectInfoForPrefabId(id);

            view = GetView();            
            isEmpty = false;

            // Delete removes the wish from the player, then reloads the parent WishlistArea. That
            // reload resets this slot too, and the updated list is saved after it.
            delButton.SetValueChangedDelegate((db) =>
                                              {
                GS.Player.RemoveWish(objectInfo.PrefabId);
                transform.parent.GetComponent<WishlistArea>().LoadPage();
                Singleton<DbHandler>.GetSingleton().setWishList(LocalSaver.GetPlayerSmallId(), GS.Player.WishList);                
            });
        }
    }
    GameObject GetView()
    {
        GameObject obj = objectInfo.GetGamePrefab();
        GameObject v = Instantiate(obj) as GameObject;
        v.transform.parent = transform;
        // Scaled to 0.5 on non-HD screens and 1 on HD. It sits 0.2 units along local negative z.
        if (!DeviceManager.isScreenHD())
        {            
            v.transform.localScale = Vector3.one * 0.5f;            
        }
        else
        {
            v.transform.localScale = Vector3.one;            
        }
        v.transform.localPosition = -Vector3.forward * 0.2f;
        return v;
    }
    #endregion
}

/*
 * Shows the player's wishlist. LoadPage resets every slot, then fills them in order with the first
 * wish ids, up to the slot count.
 */
using UnityEngine;

[AddComponentMenu("FC/Views/WishlistArea")]
public class WishlistArea : MonoBehaviour
{
    #region public vars

    public WishlistObject[] wishesObjects;
    public GameObject logoutWindowPrefab;

    #endregion

    #region view methods

    public void ResetAll()
    {
        for (int i = 0; i < wishesObjects.Length; ++i)
        {
            wishesObjects[i].Reset();
        }
    }

    public void LoadPage()
    {
        if (GS.Player != null)            
        {
            ResetAll();
            // With 5 slots and 3 wishes, slots 0–2 are filled and 3–4 stay reset. With 3 slots and
            // 5 wishes, the last two wishes are not shown.
            for (int i = 0; i < System.Math.Min(wishesObjects.Length, GS.Player.WishList.Count); ++i)
            {
                Debug.Log(GS.Player.WishList[i]);
                wishesObjects[i].Initialize(GS.Player.WishList[i]);
               
            }
        }

    }
    #endregion
}

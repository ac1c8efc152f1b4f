/*
 * Shows the gift item in the friends panel. Setup first clears any earlier image through Reset. It
 * then sets the localized item name and instantiates the item's game prefab as a dimmed 180 by 180
 * child at a fixed local position.
 */
using UnityEngine;
using Framework;

[AddComponentMenu("MM/Friends/Friend Gift Collection Item View")]
public class FriendGiftCollectionItemView : MonoBehaviour {

    public SpriteText collectionItemName;
    [HideInInspector]
    public GameObject collectionItemImage;

    Vector3 localPositionOfImage = new Vector3(353, 53, -1.6f);

    private InventoryObjectInfo inventoryObjectInfo;

    public void Reset() {
        if (collectionItemName) {
            collectionItemName.Text = string.Empty;
        }
        if (collectionItemImage) {
            // Removing the old image lets Setup run again without leaving the previous item's copy
            // under this view.
            Destroy(collectionItemImage);
        }
    }

    public void Setup(InventoryObjectInfo inventoryObjectInfo) {
        this.inventoryObjectInfo = inventoryObjectInfo;

        Reset();
        collectionItemName.Text = inventoryObjectInfo.getNameLoc();
        GameObject gamePrefab = inventoryObjectInfo.GetGamePrefab();
        collectionItemImage = Instantiate(gamePrefab) as GameObject;
        collectionItemImage.transform.parent = transform;
        collectionItemImage.renderer.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1));

        collectionItemImage.GetComponent<SpriteBase>().SetSize(180, 180);
        collectionItemImage.transform.localPosition = localPositionOfImage;
    }
}

/*
 * Modal notice for a received gift. Setup sets the modal and active dialog flags and builds the
 * message from localized text and the item's localized name. It also shows a preview loaded from
 * the Items resource folder. Pressing OK spawns one copy of the item per gift count at the
 * dialog's position, then clears both flags and destroys the dialog.
 */
using UnityEngine;

public class NotifyGiftDialog : MonoBehaviour
{
    public UIButton okButton;
    public SpriteText messageText;
    private UserInfo.GiftInfo giftInfo;

    public Vector3 localViewPosition = new Vector3(0, 0, -0.2f);

    public void Setup(UserInfo.GiftInfo giftInfo)
    {
        this.giftInfo = giftInfo;
        Utility.SetModalDialog();
        Utility.SetActiveDialog();
        messageText.Text = Localizator.getText("static_you_receive_text") + " " + GS.resourceParser.GetObjectInfoForPrefabId(giftInfo.prefabId).getNameLoc() + " " + Localizator.getText("from_friend_text");
        
        createView(giftInfo);

        okButton.SetValueChangedDelegate(OkButton);
    }

    private void OkButton(IUIObject btn)
    {
        // Each copy gets a CollectionObject, a box collider twice the sprite's width and height, a
        // tap receiver and a dimmed colour before StartObject receives the item info. A count of
        // zero spawns nothing.
        for(int i = 0; i < giftInfo.count; i++) {
            InventoryObjectInfo objInfo = GS.resourceParser.GetObjectInfoForPrefabId(giftInfo.prefabId);
            var itemPrefab = objInfo.GetGamePrefab();
            var itemObject = Instantiate(itemPrefab, transform.position, Quaternion.identity) as GameObject;

            CollectionObject collectionObject = itemObject.AddComponent<CollectionObject>();
            BoxCollider boxCollider = itemObject.AddComponent<BoxCollider>();
            SpriteBase spriteBase = itemObject.GetComponent<SpriteBase>();
            boxCollider.size = new Vector3(spriteBase.width * 2, spriteBase.height * 2, 0.0f);
            itemObject.AddComponent<TapReceiver>();
            itemObject.renderer.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1));

            collectionObject.StartObject(objInfo);
        }

        Utility.DisableModalDialog();
        Utility.DisableActiveDialog();
        Destroy(gameObject);
    }

    private void createView(UserInfo.GiftInfo info)
    {
        string resourcePath = "Items/" + info.prefabId;
        GameObject prefab = Resources.Load(resourcePath, typeof(GameObject)) as GameObject;
        // If no prefab exists at that path, no preview is shown and the dialog still works.
        if (prefab)
        {
            GameObject view = (GameObject)Instantiate(prefab);
            view.transform.parent = transform;
            view.transform.localPosition = localViewPosition;
            view.transform.localScale = Vector3.one;
        }
    }

    void OnDrawGizmos() {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.TransformPoint(localViewPosition), 3);
    }

}

/*
 * Shows one friend as a gift-receiver row and sends the chosen inventory item to them. Init fills
 * the avatar, name and level and wires the row button. The button asks for confirmation only while
 * the player still holds the item. On confirm, SendGift posts the gift to the server and, on
 * success, removes one of the item from the inventory.
 */
using UnityEngine;
using System;
using System.Collections;

public class FriendReceiver : MonoBehaviour
{
    public SpriteBase avatarIcon;
    public SpriteText receiverName;
    public SpriteText receiverLevel;
    public UIButton receiverItem;
    private PlayerData receiverData;
    private InventoryObjectInfo objectInfo;
    private bool sendingGift = false;

    public void Init(PlayerData friend, InventoryObjectInfo objectInf)
    {
        receiverData = friend;
        objectInfo = objectInf;
        CreateAvatarTex(receiverData.getAvatar());
        receiverName.Text = receiverData.getName();
        receiverLevel.Text = receiverData.getLevel().ToString();
        receiverItem.SetValueChangedDelegate(ChoiceWindow);
    }

    /// <summary>
    /// Does nothing once the item is no longer in the inventory. Cancelling the dialog calls
    /// SetModalDialog.
    /// </summary>
    private void ChoiceWindow(IUIObject btn)
    {
        if(GS.Player.ContainsInventoryItem(objectInfo.PrefabId))
        {
            GameObject itemPic = Instantiate(objectInfo.GetGamePrefab()) as GameObject;
            string text = Localizator.getText("Choice_receiver_text");
            text = TextUtils.replaceVars(text, "%name%", receiverData.getName());
            Utility.ShowUniversalDialog(string.Empty, text, itemPic,
                                        () => {
                                            // The save here runs as soon as the coroutine starts,
                                            // before the request finishes; the inventory change is
                                            // saved again on success.
                                            StartCoroutine(SendGift()); 
                LocalSaver.save();
            },
                                        () => {
                                            Utility.SetModalDialog();
            });
        }
    }

    /// <summary>
    /// Loads the avatar texture by id from the avatar resources and sets it on a new vertex-colored
    /// material.
    /// </summary>
    public void CreateAvatarTex(string textureId)
    {
        Texture2D avatarTex = Resources.Load("Social/avatars/" + textureId, typeof(Texture2D)) as Texture2D;
        Material avatarMat = new Material(Shader.Find("Sprite/Vertex Colored, Fast"));
        avatarIcon.SetMaterial(avatarMat);
        avatarIcon.SetTexture(avatarTex);
    }

    /// <summary>
    /// sendingGift blocks a second request while one is in flight; it is cleared on success or when
    /// the failure window is dismissed.
    /// </summary>
    private IEnumerator SendGift()
    {
        if(!sendingGift)
        {
            Utility.CreateWaitTexture();
            sendingGift = true;
            // The wait overlay stays up for one second before the request is sent.
            yield return new WaitForSeconds(1);
            WWWForm form = new WWWForm();
            form.AddField("action", "set_gift");
            form.AddField("small_id", receiverData.getSmallId());
            form.AddField("item", objectInfo.getPrefabId()); 
            WWW www = new WWW(UrlPath.get_db_handler_path(), form);
            yield return www;
            // Only a null error counts as success; one item is then removed using the trimmed
            // prefab id.
            if(www.error == null)
            {
                GS.Player.ModifyInventoryItemCount(objectInfo.getPrefabId().Trim(), -1);
                LocalSaver.save();
                Utility.DestroyWaitTexture();
                sendingGift = false;
            }
            else
            {
                showFailWindow();
            }
        }
    }

    /// <summary>
    /// Opens the info window at z -420 with the connection-needed text and an Ok button, whose
    /// callback removes the wait overlay and resets sendingGift.
    /// </summary>
    private void showFailWindow()
    {
        GameObject prefab = PrefabsHolder.GetTextInfoWindowPrefab();
        GameObject textInfoWindow = (GameObject)Instantiate(prefab, new Vector3(0, 0, -420), Quaternion.identity);
        textInfoWindow.GetComponent<TextInfoWindow>().initWithText(Localizator.getText("static_need_connection"), delegate {
            Utility.DestroyWaitTexture();
            sendingGift = false;
        });
        textInfoWindow.GetComponent<TextInfoWindow>().setButtonText("Ok");
    }
}

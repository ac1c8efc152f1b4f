/*
 * Shows a friend's level, name and avatar sprite, with the avatar parented under this object at
 * imagePosition. Setup fills the view and keeps the friend data. ResetView destroys the avatar,
 * clears both texts and drops the data. UpdateImage rebuilds the avatar only when the given id
 * matches the stored friend. OnDrawGizmos marks the avatar spot in the editor.
 */
using System;
using UnityEngine;

public class SocialTopView : MonoBehaviour
{
    [HideInInspector]
    public GameObject imageView;
    public SpriteText levelText;
    public SpriteText nameText;
    public Vector3 imagePosition = new Vector3(0.0f, 0.0f, -0.4f);
    private Framework.FriendData currentFriendData;

    public void Setup(Framework.FriendData friendData)
    {
        this.currentFriendData = friendData;
        this.levelText.Text = friendData.getLevel().ToString();
        this.nameText.Text = friendData.getName();
        // The avatar's GameObject then belongs to this view, and ResetView and UpdateImage destroy
        // it.
        this.imageView = friendData.getAvatarSprite(GS.resourceParser.SocialAvatarWidth, GS.resourceParser.SocialAvatarHeight).gameObject;
        this.imageView.transform.parent = this.transform;
        // HD screens get the avatar at scale 2 on every axis, others at 1.
        if (!DeviceManager.isScreenHD())
        {
            this.imageView.transform.localScale = Vector3.one;
        }
        else
        {
            this.imageView.transform.localScale = Vector3.one * 2f;
        }
        this.imageView.transform.localPosition = this.imagePosition;
    }

    public void ResetView()
    {
        if (this.imageView)
            UnityEngine.Object.Destroy(this.imageView);
        if (this.levelText)
            this.levelText.Text = string.Empty;
        if (this.nameText)
            this.nameText.Text = string.Empty;
        this.currentFriendData = null;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // The sphere sits at imagePosition turned into world space, where Setup places the avatar.
        Gizmos.DrawSphere(this.transform.TransformPoint(this.imagePosition), 3f);
    }

    public void UpdateImage(string id)
    {
        // The incoming id is trimmed before the comparison. With no stored friend, as after
        // ResetView, the call does nothing.
        if (this.currentFriendData != null && this.currentFriendData.getFbId() == id.Trim())
        {
            if (this.imageView)
                UnityEngine.Object.Destroy(this.imageView);
            // Unlike Setup, the size here comes from AvatarSizeVar.
            this.imageView = this.currentFriendData.getAvatarSprite(GS.resourceParser.AvatarSizeVar.Width, GS.resourceParser.AvatarSizeVar.Height).gameObject;
            this.imageView.transform.parent = this.transform;
            if (!DeviceManager.isScreenHD())
            {
                this.imageView.transform.localScale = Vector3.one;
            }
            else
            {
                this.imageView.transform.localScale = Vector3.one * 2f;
            }
            this.imageView.transform.localPosition = this.imagePosition;
        }
    }
}

/*
 * Holds one friend slot in the friends panel. Setup clears the slot, fills in the name and level,
 * places the avatar sprite at a fixed offset and attaches the tap handler. Reset undoes all of
 * this and also runs whenever the object is disabled. A tap on the slot sends the panel's gift to
 * the friend's small id.
 */
using Framework;
using UnityEngine;

public class FriendView : MonoBehaviour {
    public SpriteText friendName;
    public SpriteText friendLevel;
    [HideInInspector]
    public SpriteBase friendImage;
    
    private FriendData friendData;
    /// <summary>
    /// Only Setup clears this flag, so each slot sends at most one gift per Setup, however often it
    /// is tapped.
    /// </summary>
    private bool tapped;

    Vector3 localPosOfFriend = new Vector3(0, 25, 0.1f);

    public void Setup(FriendData friendData) {
        Reset();

        tapped = false;
        this.friendData = friendData;

        friendName.Text = friendData.getName();
        friendLevel.Text = friendData.getLevel().ToString();
        friendImage = friendData.getAvatarSprite(GS.resourceParser.GiftAvatarWidth, GS.resourceParser.GiftAvatarHeight);
        friendImage.transform.parent = transform;
        friendImage.transform.localPosition = localPosOfFriend;

        GetComponent<TapReceiver>().tapAction = Tap;
    }

    public void Reset() {
        if (friendImage) {
            Destroy(friendImage.gameObject);
        }
        if (friendName) {
            friendName.Text = string.Empty;
        }
        if (friendLevel) {
            friendLevel.Text = string.Empty;
        }

        friendData = null;
        GetComponent<TapReceiver>().tapAction = null;
    }

    void OnDisable() {
        Reset();
    }

    private void Tap(Vector2 pos) {
        if (Utility.MCObjName(pos) == name && !FriendsPanel.Instance.existWarningDialog && !tapped) {
            tapped = true;
            FriendsPanel.Instance.SendGiftTo(friendData.getSmallId());
        }
    }

    void OnDrawGizmos() {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.TransformPoint(localPosOfFriend), 3);
    }
}

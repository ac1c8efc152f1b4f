/*
 * Pages through the player's friends so one inventory item can be sent to one of them. Setup
 * stores the item, wires the next, previous and close buttons, fills the gift preview and loads
 * the current page. Each page fills up to six FriendView slots, and a tapped slot calls SendGiftTo
 * through the static Instance. While the warning-dialog flag is set, paging, closing and friend
 * taps are ignored.
 */
using Framework;
using System;
using UnityEngine;

public class FriendsPanel : MonoBehaviour {
    public const int NUMBER_ITEMS_ON_PAGE = 6;

    public FriendView[] friendsViews;
    /// <summary>
    /// Page count is friend count divided by six, rounded up: 13 friends give 13 % 6 = 1, so 13 / 6
    /// + 1 = 3 pages; 12 friends give exactly 2; no friends give 0.
    /// </summary>
    public int NumberPages {
        get {
            if(PlayerFriendsAPI.getFriendsCount() == 0) {
                return 0;
            }

            if(PlayerFriendsAPI.getFriendsCount() % NUMBER_ITEMS_ON_PAGE == 0) {
                return PlayerFriendsAPI.getFriendsCount() / NUMBER_ITEMS_ON_PAGE;
            } else {
                return (PlayerFriendsAPI.getFriendsCount() / NUMBER_ITEMS_ON_PAGE) + 1;
            }
        }
    }

    public UIButton nextButton;
    public UIButton prevButton;
    public bool existWarningDialog = false;
    private InventoryObjectInfo objectInfo;
    int currentPage;

    static FriendsPanel _inst = null;

    /// <summary>
    /// The gift goes to the receiver's small id on the server; the item count is reduced by exactly
    /// one before saving, and the panel then closes. Nothing here checks that the count is above zero.
    /// </summary>
    public void SendGiftTo(string receiver) {
        if (Singleton<DbHandler>.GetSingleton()) {
            Singleton<DbHandler>.GetSingleton().setGift(receiver, this.objectInfo.PrefabId);
            GS.Player.ModifyInventoryItemCount(this.objectInfo.PrefabId, -1);
            CollectionsUtils.InstanceOf<CollectionsPanel>().LoadCurrent();
            LocalSaver.save();
			// Closing goes through the same guarded path as the close button, so it does nothing
			// while a warning dialog is shown.
			CloseButtons(null);
        }
    }

    public FriendGiftCollectionItemView friendGiftCollectionView;
    
    public void Setup(InventoryObjectInfo objectInfo) {
        this.objectInfo = objectInfo;
        nextButton.SetValueChangedDelegate(delegate(IUIObject o) {
            NextButton();
        });
        prevButton.SetValueChangedDelegate(delegate(IUIObject o) {
            PrevButton();
        });
        
        if (friendGiftCollectionView) {
            friendGiftCollectionView.Setup(objectInfo);
        }
        if (closeButton) {
            closeButton.SetValueChangedDelegate(CloseButtons);
        }

        LoadPage(currentPage);
    }

    public void LoadPage(int page) {
        // Slots are cleared first, so a short last page keeps no friends from the previous page.
        ResetViews();

        var friends = PlayerFriendsAPI.getFriends();
        if(friends.Count == 0) {
            return;
        }

        // i runs over this page's friends, and i minus the page start picks the slot. With 13
        // friends, page 2 shows only index 12, in slot 0. friendsViews must hold at least six
        // slots.
        for(int i = page * NUMBER_ITEMS_ON_PAGE; i < Math.Min((page + 1) * NUMBER_ITEMS_ON_PAGE, friends.Count); i++) {
            friendsViews[i - page * NUMBER_ITEMS_ON_PAGE].Setup(friends[i]);
        }
    }

    public void ResetViews() {
        for(int i = 0; i < friendsViews.Length; i++) {
            friendsViews[i].Reset();
        }
    }

    public static FriendsPanel Instance {
        get {
            // The panel is looked up on first use, and again if the cached one was destroyed,
            // since a destroyed Unity object tests as false.
            if (!_inst) {
                _inst = GS.FindObj<FriendsPanel>();
            }

            return _inst;
        }
    }

    #region Buttons
    void NextButton() {
        if (existWarningDialog) {
            return;
        }
        if(NumberPages > 0) {
            // Paging wraps: moving past the last page returns to page 0, and PrevButton moves from
            // page 0 to the last page.
            currentPage++;
            if(currentPage >= NumberPages) {
                currentPage = 0;
            }

            LoadPage(currentPage);
        }
    }

    void PrevButton() {
        if (existWarningDialog) {
            return;
        }

        if(NumberPages > 0) {
            currentPage--;
            if(currentPage < 0) {
                currentPage = NumberPages - 1;
            }

            LoadPage(currentPage);
        }
    }
	
	public UIButton closeButton;
	bool closeButtonClicked = false;
	private void CloseButtons (IUIObject btn)
	{
		if (!existWarningDialog && !closeButtonClicked) {
			// The flag is set before the transition starts, so a second press during the dismiss
			// animation does nothing.
			closeButtonClicked = true;
            Utility.DisableModalDialog();
			UIPanel uiPanel = GetComponent<UIPanel>();
			uiPanel.AddTempTransitionDelegate((panel, wheel) =>
			{
                Destroy(gameObject);
            });
            uiPanel.StartTransition("Dismiss Forward");
        }
	}
    #endregion
}

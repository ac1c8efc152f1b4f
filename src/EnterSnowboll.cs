/*
 * Runs a dialog that shows a room's entry info and lets the player spend a set number of a ball
 * item to enter it, buying more first if they have too few. show slides the panel in, adds a dark
 * backdrop once that transition ends, and fills every widget from the room info held by the
 * SnowballEnter singleton. Update then realigns the reward list once on the next frame. The search
 * button goes to onSearch or onBuyAndSearch depending on the player's stock, and both paths end in
 * close(true), which loads a scene instead of destroying the dialog. The close buttons call
 * close(false), which destroys the backdrop and the dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof (UIPanel))]
public class EnterSnowboll : MonoBehaviour
{
    public SpriteText roomNameText;
    public SpriteText roomDescriptionText;
    public SpriteText playerRoomLevelText;
    public UIProgressBar playerRoomProgressBar;
    public SpriteText rewardRoomExpCountText;
    public SpriteText rewardRoomSilverCountText;
    public UIScrollList rewardRoomItemsList;
	public UIScrollList descriptionScroll;
	
    public UIButton closeButtonSmall;
    public UIButton closeButtonLarge;

    public SpriteText reqDialogText;
    public SpriteText reqYouHaveOrNotText;
    public SpriteText reqCountText;
    public UIButton searchButton;

    public Vector3 localPositionOfRoomIcon;
    public Vector3 localPositionOfClockIcon;

    public SpriteText roomModeText;
    public Collider ClockCollider;
	
	public UIButton nextButton;
    public UIButton prevButton;
    public UIButton upButton;
    public UIButton downButton;
    /// <summary>
    /// Normalized reward-list position shared by the next/prev buttons and Update; every change
    /// moves it by 0.2 and clamps it to 0..1.
    /// </summary>
    private float scrollPos = 0.0f;
	/// <summary>
	/// Unlike scrollPos this is clamped to -1..1, so the up button can take it below zero.
	/// </summary>
	private float descriptionScrollPos = 0.0f;
    /// <summary>
    /// Backdrop created after the show transition; it stays a child of the dialog until close
    /// detaches it.
    /// </summary>
    private GameObject darkTexture;
    /// <summary>
    /// Marks the dialog active and starts the slide-in; init fills the widgets right away, while
    /// the backdrop is added only when the transition completes.
    /// </summary>
    public void show(string RoomiId)
    {
        // Resetting rewardListRewound makes Update realign the reward list once on the next frame.
        rewardListRewound = false;
        Utility.SetActiveDialogWithoutDark();
        UIPanel panel = GetComponent<UIPanel>();

        panel.AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
            createDarkTexture();
        });
        panel.StartTransition("Bring In Forward");
        init(RoomiId);
    }

    /// <summary>
    /// Detaching the backdrop first keeps it from following the panel as it slides out. When the
    /// transition ends the delegate destroys the backdrop, then either loads the room (ploadRoom
    /// true) or destroys this dialog.
    /// </summary>
    private void close(bool ploadRoom)
    {
        Utility.DisableActiveDialogWithoutDark();
        UIPanel panel = GetComponent<UIPanel>();
        if(darkTexture) darkTexture.transform.parent = null;

        panel.AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
            destroyDarkTexture();
            if(ploadRoom){
                loadRoom();
            }else{
                Destroy(gameObject);
            }
        });
        
        panel.StartTransition("Dismiss Forward");
    }

    /// <summary>
    /// Nothing is created if the holder returns no prefab; otherwise the backdrop is parented to
    /// the dialog at local z 0.2.
    /// </summary>
    private void createDarkTexture()
    {
        GameObject prefab = PrefabsHolder.getDarkTexturePrefab();
        if(prefab)
        {
            darkTexture = (GameObject)Instantiate(prefab);
            darkTexture.transform.parent = transform;
            darkTexture.transform.localPosition = new Vector3(0, 0, 0.2F);
        }
    }

    private void destroyDarkTexture()
    {
        if(darkTexture) Destroy(darkTexture);
    }

    private void init(string RoomiId)
    {
        // All shown values come from the singleton's current room info, so that info must already
        // be set when show runs.
        EnterWindowInfo info = Singleton<SnowballEnter>.GetSingleton().getRoomInfo();

        roomNameText.Text = info.XmlDescription.getNameLoc();
        roomDescriptionText.Text = info.XmlDescription.getDescriptionLoc();
        playerRoomLevelText.Text = info.getRoomLevelLoc();
        playerRoomProgressBar.Value = info.PlayerRoomProgress;
        rewardRoomExpCountText.Text = info.ResultExpValue.ToString();
        rewardRoomSilverCountText.Text = info.ResultMoneyValue.ToString();
		


        // The reward items and all four scroll-button handlers are wired only inside this block;
        // with a null list the next, prev, up and down buttons get no delegate.
        if(info.YouCanFindObjects != null)
        {
            foreach(InventoryObjectInfo inventoryInfo in info.YouCanFindObjects)
            {
                // Each item's prefab is looked up by its PrefabId under the collection items
                // folder; ids with no prefab are skipped.
                GameObject prefab = (GameObject)Resources.Load("Items/CollectionItems/" +
                                                               inventoryInfo.PrefabId, typeof(GameObject));
                if(prefab)
                {
                    IUIListObject item = rewardRoomItemsList.CreateItem(prefab);
                    item.Data = inventoryInfo;
                    ((UIListItem)item).SetSize(128, 128);
                    rewardRoomItemsList.PositionItems();
                }
            }
			
			// After filling, the list is set back to its start before repositioning.
			rewardRoomItemsList.ScrollListTo(0);
            rewardRoomItemsList.RepositionItems();
			
 
			
			// Paging is wired only if at least one item was created; if no prefab loaded, next and
			// prev stay unwired.
			if (rewardRoomItemsList && rewardRoomItemsList.Count>0)
			{						
				nextButton.SetValueChangedDelegate
				(
					delegate(IUIObject nb)
				 	{
				   		// Each press moves a fifth of the range: from 0.8 one press gives 1.0, and
				   		// further presses stay at 1.0.
				   		scrollPos += 0.2f;
				    	if (scrollPos > 1.0f) scrollPos = 1.0f;
				    	rewardRoomItemsList.ScrollListTo(scrollPos);
				    	rewardRoomItemsList.RepositionItems();
				 	}
				);
		 
				prevButton.SetValueChangedDelegate
				(
				 	delegate(IUIObject pv)
				 	{
				    	scrollPos -= 0.2F;
				    	if (scrollPos < 0.0f) scrollPos = 0.0f;
				    	rewardRoomItemsList.ScrollListTo(scrollPos);
				    	rewardRoomItemsList.RepositionItems();
				 	}
				);
			}			
			
			if (descriptionScroll)
			{	
				// Up subtracts and down adds 0.2 per press within -1..1; three up presses from 0
				// give -0.6.
				upButton.SetValueChangedDelegate
				(
					delegate(IUIObject ub)
				 	{
				   		descriptionScrollPos -= 0.2f;
				    	if (descriptionScrollPos < -1.0f) descriptionScrollPos = -1.0f;
				    	descriptionScroll.ScrollListTo(descriptionScrollPos);
				    	descriptionScroll.RepositionItems();
				 	}
				);
		 
				downButton.SetValueChangedDelegate
				(
				 	delegate(IUIObject db)
				 	{
				    	descriptionScrollPos += 0.2F;
				    	if (descriptionScrollPos > 1.0f) descriptionScrollPos = 1.0f;
				    	descriptionScroll.ScrollListTo(descriptionScrollPos);
				    	descriptionScroll.RepositionItems();
				 	}
				);
			}	
        }

        // The entry cost is substituted for %count% in the requirement text.
        string rtext = Localizator.getText("NY_room_req_text");
        rtext = TextUtils.replaceVars(rtext, "%count%", Singleton<SnowballEnter>.GetSingleton().getEnterBallCount().ToString());
        reqDialogText.Text = rtext;

        // Shows owned/required, e.g. 3/5 when the player holds 3 balls and entry costs 5.
        reqCountText.Text = PlayerStuffAPI.getItemCount(Singleton<SnowballEnter>.GetSingleton().getBallStuffId()).ToString() +
            "/" + Singleton<SnowballEnter>.GetSingleton().getEnterBallCount().ToString();

        // The handler is chosen once here: with a cost of 5, owning 5 wires plain search and
        // owning 4 wires buy-and-search.
        if(PlayerStuffAPI.getItemCount(Singleton<SnowballEnter>.GetSingleton().getBallStuffId()) >= Singleton<SnowballEnter>.GetSingleton().getEnterBallCount())
        {
            reqYouHaveOrNotText.Text = Localizator.getText("NY_req_you_have");
            searchButton.SetValueChangedDelegate(onSearch);
            searchButton.Text = Localizator.getText("NY_search_btn_text");
        }
        else
        {
            reqYouHaveOrNotText.Text = Localizator.getText("NY_req_you_dont_have");
            searchButton.SetValueChangedDelegate(onBuyAndSearch);
            searchButton.Text = Localizator.getText("NY_buy_and_search_btn_text");
        }
        createRoomIcon();
        createClockIcon();
        closeButtonLarge.SetValueChangedDelegate(onClose);
        closeButtonSmall.SetValueChangedDelegate(onClose);
        roomModeText.Text = TextUtils.getTimeModeStringLoc(Singleton<SnowballEnter>.GetSingleton().getRoomInfo().RoomTimeMode);
        // Taps go to onTouch, which only reacts to the clock collider.
        this.SetTapAction(this.onTouch);
    }
    /// <summary>
    /// False until Update has done its single realignment after show.
    /// </summary>
    private bool rewardListRewound = false;
    /// <summary>
    /// On the first frame after show this steps scrollPos back by 0.2, clamps it at 0 and applies
    /// it, laying the reward list out again after init created its items.
    /// </summary>
    void Update()
    {
        if (!rewardListRewound)
        {
            scrollPos -= 0.2F;
            if (scrollPos < 0.0F)
                scrollPos = 0.0f;
            rewardRoomItemsList.ScrollListTo(scrollPos);
            rewardRoomItemsList.RepositionItems();
            rewardListRewound = true;
        }
    }

    private void onClose(IUIObject btn)
    {
        close(false);
    }

    /// <summary>
    /// Stores the room info, removes the entry cost from the ball stock and saves before closing
    /// and loading the room; the statistic is sent after close has started.
    /// </summary>
    private void onSearch(IUIObject btn)
    {
        setState();
        int count = Singleton<SnowballEnter>.GetSingleton().getEnterBallCount();
        // A negative count passed to addItem is how the cost is taken.
        PlayerStuffAPI.addItem(Singleton<SnowballEnter>.GetSingleton().getBallStuffId(), -count);
        LocalSaver.save();
        close(true);
        Singleton<GS>.GetSingleton().SendStatisticInfo("search_room_r19");
    }

    /// <summary>
    /// Asks the player to confirm buying the configured buy count of balls at the price of the
    /// product for that id and count, showing the ball's icon at 128 by 128.
    /// </summary>
    private void onBuyAndSearch(IUIObject btn)
    {
        Framework.StuffData stuffData = GS.resourceParser.getStuffData(Singleton<SnowballEnter>.GetSingleton().getBallStuffId());
        GameObject stuffIcon = (GameObject)Instantiate(stuffData.getIconPrefab());
        stuffIcon.GetComponent<SpriteBase>().SetSize(128, 128);
        int buyCount = Singleton<SnowballEnter>.GetSingleton().getBuyBallCount();
        Framework.StuffProduct product = GS.resourceParser.getStuffProfuctForIdAndCount(stuffData.getId(), buyCount);
        int totalPrice = product.getPrice();
        Utility.ShowUniversalDialog(string.Empty, getRequestText(buyCount, stuffData.getName(), totalPrice), stuffIcon,
                                    delegate {
            // On confirm this pays in gold or silver as the product says; with enough funds it
            // adds the bought balls, saves and runs onSearch, otherwise it opens the bank. A
            // product that is neither gold nor silver does nothing.
            if(product.isGold()){
                if(Game.getMonetaryManager().TotalGold >= totalPrice){
                    Game.getMonetaryManager().RemoveGold(totalPrice);
                    PlayerStuffAPI.addItem(stuffData.getId(), buyCount);
                    LocalSaver.save();
                    onSearch(null);
                }else{
					Singleton<BankController>.GetSingleton().ShowBank();
                }
            }else if(product.isSilver()){
                if(Game.getMonetaryManager().TotalSilver >= totalPrice){
                    Game.getMonetaryManager().RemoveSilver(totalPrice);
                    PlayerStuffAPI.addItem(stuffData.getId(), buyCount);
                    LocalSaver.save();
                    onSearch(null);
                }else{
					Singleton<BankController>.GetSingleton().ShowBank();
                }
            }
         }, delegate {});
    }

    private void loadRoom()
    {
        loadRoomOnDevice("NorthPole", "NorthPoleHD");
    }

    /// <summary>
    /// Non-HD screens load the first scene name and HD screens the second. The coroutine runs on
    /// the GUIController singleton, so it keeps running after this dialog is destroyed.
    /// </summary>
    private void loadRoomOnDevice(string iphoneLevel, string ipadLevel)
    {
        if(!DeviceManager.isScreenHD()){
            Singleton<GUIController>.GetSingleton().StartCoroutine(loadLevelCor(iphoneLevel));
        }else{
            Singleton<GUIController>.GetSingleton().StartCoroutine(loadLevelCor(ipadLevel));
        }
    }

    /// <summary>
    /// Shows the wait overlay and waits two seconds before loading the level.
    /// </summary>
    private IEnumerator loadLevelCor(string level)
    {
        Utility.CreateWaitTexture();
        yield return new WaitForSeconds(2F);
        Application.LoadLevel(level);
    }

    /// <summary>
    /// Releases any live monsters and stores this room's info in GS.currentEnterWindowInfo with
    /// IsMatch3 cleared.
    /// </summary>
    private void setState()
    {
        if (MonsterGenerator.Instance)
        {
            MonsterGenerator.Instance.ReleaseMonsters();
        }
        GS.currentEnterWindowInfo = Singleton<SnowballEnter>.GetSingleton().getRoomInfo();
        GS.currentEnterWindowInfo.IsMatch3 = false;
    }

    /// <summary>
    /// Picks the single or plural request text by count and fills %count%, %item% and %price%; e.g.
    /// count 3 uses the plural text with 3 in place of %count%.
    /// </summary>
    private string getRequestText(int count, string itemName, int price)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("%count%", count.ToString());
        dict.Add("%item%", itemName);
        dict.Add("%price%", price.ToString());
        if(count == 1){
            string text = Localizator.getText("cript_buy_single_request");
            return TextUtils.replaceVars(text, dict);
        }else{
            string text = Localizator.getText("cript_buy_count_request");
            return TextUtils.replaceVars(text, dict);
        }
    }

    /// <summary>
    /// Editor markers for the icon spots: a red sphere at the room icon position and a green one at
    /// the clock icon position, radius 3.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.TransformPoint(localPositionOfRoomIcon), 3F);
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(transform.TransformPoint(localPositionOfClockIcon), 3F);
    }

    /// <summary>
    /// Only ids r1 to r9 and r19 get an icon; any other id leaves prefab null and nothing is
    /// placed.
    /// </summary>
    private void createRoomIcon()
    {
        float rotateValue = 0;
        GameObject prefab = null;
        switch(Singleton<SnowballEnter>.GetSingleton().roomId)
        {
            case ("r1"):
                prefab = Utility.CreateObject("RoomIcons/R1Icon_HD");
                break;
            case ("r2"):
                prefab = Utility.CreateObject("RoomIcons/R2Icon_HD");
                break;
            case ("r3"):
                prefab = Utility.CreateObject("RoomIcons/R3Icon_HD");
                break;
            case ("r4"):
                prefab = Utility.CreateObject("RoomIcons/R4Icon_HD");
                break;
            case ("r5"):
                prefab = Utility.CreateObject("RoomIcons/R5Icon_HD");
                break;
            case ("r6"):
                prefab = Utility.CreateObject("RoomIcons/R6Icon_HD");
                break;
            case ("r7"):
                prefab = Utility.CreateObject("RoomIcons/R7Icon_HD");
                break;
            case ("r8"):
                prefab = Utility.CreateObject("RoomIcons/R8Icon_HD");
                break;
            case ("r9"):
                prefab = Utility.CreateObject("RoomIcons/R9Icon_HD");
                break;
            case ("r19"):
                prefab = Utility.CreateObject("RoomIcons/R19Icon_HD");
                break;
        }

        if(prefab){
            prefab.transform.parent = transform;
            prefab.transform.localScale = Vector3.one;
            prefab.transform.localPosition = localPositionOfRoomIcon;
            prefab.transform.localRotation = Quaternion.AngleAxis(rotateValue, Vector3.forward);
        }
    }

    /// <summary>
    /// The icon placed at the clock position is the ball item's own icon prefab, sized to 128 by
    /// 128.
    /// </summary>
    private void createClockIcon()
    {
        Framework.StuffData stuffData = GS.resourceParser.getStuffData(Singleton<SnowballEnter>.GetSingleton().getBallStuffId());
        GameObject prefab = stuffData.getIconPrefab();
        GameObject snowball = Utility.CreateObject(prefab);
        snowball.transform.parent = transform;
        snowball.transform.localScale = Vector3.one;
        snowball.transform.localPosition = localPositionOfClockIcon;
        snowball.GetComponent<SpriteBase>().SetSize(128, 128);
    }

    /// <summary>
    /// Reacts only when the tapped object has ClockCollider's name and no modal dialog is open. The
    /// message box's callback clears the modal flag, so a later tap can show the hint again.
    /// </summary>
    private void onTouch(Vector2 position)
    {
        if((Utility.MCObjName(position) == ClockCollider.name) && !Utility.ExistModalDialog){
            Utility.SetModalDialog();
            Singleton<CoroutineController>.GetSingleton().showMsgBox(new Vector3(0, 0, -40), Localizator.getText("static_where_find_clock"),
                                                               delegate {Utility.DisableModalDialog();}, 0.001F);
        }
    }

}

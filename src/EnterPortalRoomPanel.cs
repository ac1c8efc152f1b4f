/*
 * Shows the portal room's entry dialog from PortalRoomController data, with rubies as the entry
 * currency. init fills in the room texts, rewards and findable items. It then compares owned
 * rubies with the entry cost of 10 and binds the search button to onSearch or to onBuyAndSearch. A
 * confirmed purchase pays in gold or silver, adds rubies and continues into onSearch, which spends
 * the cost, saves and closes. close's dismiss transition callback destroys the backdrop and then
 * either destroys the panel or loads the room scene after a short wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("FC/Rooms/Enter Portal Room Panel")]
[RequireComponent(typeof(UIPanel))]
public class EnterPortalRoomPanel : Singleton<EnterPortalRoomPanel>
{
	public SpriteText roomNameText;

	public SpriteText roomDescriptionText;

	public SpriteText playerRoomLevelText;

	public UIProgressBar playerRoomProgressBar;

	public SpriteText rewardRoomExpCountText;

	public SpriteText rewardRoomSilverCountText;

	public UIScrollList rewardRoomItemsList;

	public UIButton closeButtonSmall;

	public UIButton closeButtonLarge;

	public SpriteText reqDialogText;

	public SpriteText reqYouHaveOrNotText;

	public SpriteText reqCountText;

	public UIButton searchButton;

	/// <summary>
	/// Local offsets in panel space for the room and ruby icons, drawn as gizmos in the editor.
	/// </summary>
	public Vector3 localPositionOfRoomIcon;

	public Vector3 localPositionOfRubyIcon;

	public SpriteText roomModeText;

	/// <summary>
	/// onTouch matches this collider's name against the object under a tap.
	/// </summary>
	public Collider rubyCollider;

	/// <summary>
	/// Stays null when no backdrop prefab exists; close and destroyDarkTexture check for that.
	/// </summary>
	private GameObject darkTexture;

	public EnterPortalRoomPanel()
	{
	}

	public void show(string RoomiId)
	{
		Utility.SetActiveDialogWithoutDark();
		UIPanel panel = base.GetComponent<UIPanel>();
		// The backdrop is created from the bring-in transition's callback rather than at once.
		panel.AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => this.createDarkTexture());
		panel.StartTransition("Bring In Forward");
		this.init(RoomiId);
	}

	private void close(bool ploadRoom)
	{
		Utility.DisableActiveDialogWithoutDark();
		UIPanel panel = base.GetComponent<UIPanel>();
		// Unparented so it stays in place during the dismiss transition, then destroyed in the
		// callback.
		if (this.darkTexture)
		{
			this.darkTexture.transform.parent = null;
		}
		panel.AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => {
			this.destroyDarkTexture();
			// With ploadRoom false the panel is destroyed; with true it stays and loadRoom starts
			// the scene change.
			if (!ploadRoom)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
			else
			{
				this.loadRoom();
			}
		});
		panel.StartTransition("Dismiss Forward");
	}

	private void createDarkTexture()
	{
		GameObject darkTexturePrefab = PrefabsHolder.getDarkTexturePrefab();
		if (darkTexturePrefab)
		{
			this.darkTexture = UnityEngine.Object.Instantiate(darkTexturePrefab) as GameObject;
			this.darkTexture.transform.parent = base.transform;
			// Placed at the panel origin with a z offset of 0.2.
			this.darkTexture.transform.localPosition = new Vector3(0f, 0f, 0.2f);
		}
	}

	private void createRoomIcon()
	{
		float rotateValue = 0f;
		GameObject roomIcon = null;
		string roomId = Singleton<PortalRoomController>.GetSingleton().roomId;
		if (roomId != null)
		{
			// Ids r1 to r8 each map to an HD icon prefab; r9, null or any other id leaves no icon.
			switch (roomId)
			{
				case "r1":
				{
					roomIcon = Utility.CreateObject("RoomIcons/R1Icon_HD");
					break;
				}
				case "r2":
				{
					roomIcon = Utility.CreateObject("RoomIcons/R2Icon_HD");
					break;
				}
				case "r3":
				{
					roomIcon = Utility.CreateObject("RoomIcons/R3Icon_HD");
					break;
				}
				case "r4":
				{
					roomIcon = Utility.CreateObject("RoomIcons/R4Icon_HD");
					break;
				}
				case "r5":
				{
					roomIcon = Utility.CreateObject("RoomIcons/R5Icon_HD");
					break;
				}
				case "r6":
				{
					roomIcon = Utility.CreateObject("RoomIcons/R6Icon_HD");
					break;
				}
				case "r7":
				{
					roomIcon = Utility.CreateObject("RoomIcons/R7Icon_HD");
					break;
				}
				case "r8":
				{
					roomIcon = Utility.CreateObject("RoomIcons/R8Icon_HD");
					break;
				}
			}
		}
		if (roomIcon)
		{
			roomIcon.transform.parent = base.transform;
			roomIcon.transform.localScale = Vector3.one;
			roomIcon.transform.localPosition = this.localPositionOfRoomIcon;
			// rotateValue is 0 here, giving the identity rotation.
			roomIcon.transform.localRotation = Quaternion.AngleAxis(rotateValue, Vector3.forward);
		}
	}

	private void createRubyIcon()
	{
		// The icon comes from the ruby stuff data; it is 64x64 on non-HD screens and 128x128 on
		// HD.
		Framework.StuffData stuffData = GS.resourceParser.getStuffData(Singleton<PortalRoomController>.GetSingleton().getRubyStuffId());
		GameObject iconPrefab = stuffData.getIconPrefab();
		GameObject rubyIcon = Utility.CreateObject(iconPrefab);
		rubyIcon.transform.parent = base.transform;
		rubyIcon.transform.localScale = Vector3.one;
		rubyIcon.transform.localPosition = this.localPositionOfRubyIcon;
		if (!DeviceManager.isScreenHD())
		{
			rubyIcon.GetComponent<SpriteBase>().SetSize(64f, 64f);
			return;
		}
		else
		{
			rubyIcon.GetComponent<SpriteBase>().SetSize(128f, 128f);
			return;
		}
	}

	private void destroyDarkTexture()
	{
		if (this.darkTexture)
		{
			UnityEngine.Object.Destroy(this.darkTexture);
		}
	}

	private void init(string RoomiId)
	{
		EnterWindowInfo roomInfo = Singleton<PortalRoomController>.GetSingleton().getRoomInfo();
		this.roomNameText.Text = roomInfo.XmlDescription.getNameLoc();
		this.roomDescriptionText.Text = roomInfo.XmlDescription.getDescriptionLoc();
		this.playerRoomLevelText.Text = roomInfo.getRoomLevelLoc();
		this.playerRoomProgressBar.Value = roomInfo.PlayerRoomProgress;
		this.rewardRoomExpCountText.Text = roomInfo.ResultExpValue.ToString();
		this.rewardRoomSilverCountText.Text = roomInfo.ResultMoneyValue.ToString();
		// A null list leaves the reward list empty; this panel has no scroll buttons.
		List<InventoryObjectInfo> youCanFindObjects = roomInfo.YouCanFindObjects;
		if (youCanFindObjects != null)
		{
			foreach (InventoryObjectInfo youCanFindObject in youCanFindObjects)
			{
				// Ids without a prefab under Items/CollectionItems are skipped.
				GameObject prefab = (GameObject)Resources.Load(string.Concat("Items/CollectionItems/", youCanFindObject.PrefabId), typeof(GameObject));
				if (!prefab)
				{
					continue;
				}
				// Each item keeps its InventoryObjectInfo as Data and is sized 128x128 whatever
				// the screen class.
				IUIListObject item = this.rewardRoomItemsList.CreateItem(prefab);
				item.Data = youCanFindObject;
				((UIListItem)item).SetSize(128f, 128f);
				this.rewardRoomItemsList.PositionItems();
			}
			this.rewardRoomItemsList.ScrollListTo(0f);
			this.rewardRoomItemsList.RepositionItems();
		}
		string text = TextUtils.replaceVars(Localizator.getText("portal_room_req_text"), "%count%", Singleton<PortalRoomController>.GetSingleton().getEnterRubyCount().ToString());
		this.reqDialogText.Text = text;
		// Owned/needed; 4 rubies against the controller's 10 reads 4/10.
		this.reqCountText.Text = string.Concat(PlayerStuffAPI.getItemCount(Singleton<PortalRoomController>.GetSingleton().getRubyStuffId()).ToString(), "/", Singleton<PortalRoomController>.GetSingleton().getEnterRubyCount().ToString());
		// Ten or more rubies bind the button to onSearch; fewer bind it to the buy-then-search
		// path.
		if (PlayerStuffAPI.getItemCount(Singleton<PortalRoomController>.GetSingleton().getRubyStuffId()) >= Singleton<PortalRoomController>.GetSingleton().getEnterRubyCount())
		{
			this.reqYouHaveOrNotText.Text = Localizator.getText("portal_req_you_have");
			this.searchButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.onSearch));
			this.searchButton.Text = Localizator.getText("portal_search_btn_text");
		}
		else
		{
			this.reqYouHaveOrNotText.Text = Localizator.getText("portal_req_you_dont_have");
			this.searchButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.onBuyAndSearch));
			this.searchButton.Text = Localizator.getText("portal_buy_and_search_btn_text");
		}
		this.createRoomIcon();
		this.createRubyIcon();
		this.closeButtonLarge.SetValueChangedDelegate(new EZValueChangedDelegate(this.onClose));
		this.closeButtonSmall.SetValueChangedDelegate(new EZValueChangedDelegate(this.onClose));
		this.roomModeText.Text = TextUtils.getTimeModeStringLoc(Singleton<PortalRoomController>.GetSingleton().getRoomInfo().RoomTimeMode);
		// Taps reach onTouch, which reacts only to the ruby collider.
		this.SetTapAction(new TapAction(this.onTouch));
	}

	private string getRequestText(int count, string itemName, int price)
	{
		Dictionary<string, string> strs = new Dictionary<string, string>()
		{
			{ "%count%", count.ToString() },
			{ "%item%", itemName },
			{ "%price%", price.ToString() }
		};
		// Exactly 1 picks the single template; other counts, such as the controller's 50, pick the
		// count template.
		if (count != 1)
		{
			string text = Localizator.getText("portal_buy_count_request");
			return TextUtils.replaceVars(text, strs);
		}
		string singleText = Localizator.getText("portal_buy_single_request");
		return TextUtils.replaceVars(singleText, strs);
	}

	private void loadRoom()
	{
		// Scene names for non-HD and HD screens; loadRoomOnDevice picks one.
		this.loadRoomOnDevice("SorceressRoom", "SorceressRoomHD");
	}

	private void loadRoomOnDevice(string iphoneLevel, string ipadLevel)
	{
		if (!DeviceManager.isScreenHD())
		{
			// Started on the GUIController singleton, so the load does not depend on this panel
			// component.
			Singleton<GUIController>.GetSingleton().StartCoroutine(this.loadLevelCor(iphoneLevel));
		}
		else
		{
			Singleton<GUIController>.GetSingleton().StartCoroutine(this.loadLevelCor(ipadLevel));
		}
	}

	private IEnumerator loadLevelCor(string level)
	{
		Utility.CreateWaitTexture();
		// The wait texture shows for 2 seconds of scaled time before the scene loads.
		yield return new WaitForSeconds(2f);
		Application.LoadLevel(level);
	}

	private void onBuyAndSearch(IUIObject btn)
	{
		Framework.StuffData stuffData = GS.resourceParser.getStuffData(Singleton<PortalRoomController>.GetSingleton().getRubyStuffId());
		GameObject stuffIcon = UnityEngine.Object.Instantiate(stuffData.getIconPrefab()) as GameObject;
		stuffIcon.GetComponent<SpriteBase>().SetSize(128f, 128f);
		// With 50 bought per purchase and 10 spent per entry, a player holding 3 rubies ends at 3
		// + 50 - 10 = 43 after buying and searching.
		int buyRubyCount = Singleton<PortalRoomController>.GetSingleton().getBuyRubyCount();
		Framework.StuffProduct product = GS.resourceParser.getStuffProfuctForIdAndCount(stuffData.getId(), buyRubyCount);
		int price = product.getPrice();
		// Nothing is charged until confirm; cancel does nothing.
		Utility.ShowUniversalDialog(string.Empty, this.getRequestText(buyRubyCount, stuffData.getName(), price), stuffIcon, () => {
			if (product.isGold())
			{
				// A short gold balance opens the bank and buys nothing.
				if (Game.getMonetaryManager().TotalGold >= price)
				{
					Game.getMonetaryManager().RemoveGold(price);
					PlayerStuffAPI.addItem(stuffData.getId(), buyRubyCount);
					LocalSaver.save();
					this.onSearch(null);
				}
				else
				{
					Singleton<BankController>.GetSingleton().ShowBank();
				}
			}
			else if (product.isSilver())
			{
				// Silver follows the same rule; a product priced in neither currency changes
				// nothing.
				if (Game.getMonetaryManager().TotalSilver >= price)
				{
					Game.getMonetaryManager().RemoveSilver(price);
					PlayerStuffAPI.addItem(stuffData.getId(), buyRubyCount);
					LocalSaver.save();
					this.onSearch(null);
				}
				else
				{
					Singleton<BankController>.GetSingleton().ShowBank();
				}
			}
		}, () => {
		});
	}

	private void onClose(IUIObject btn)
	{
		this.close(false);
	}

	private void onSearch(IUIObject btn)
	{
		// setState publishes the room info and releases monsters before the rubies are spent.
		this.setState();
		int enterRubyCount = Singleton<PortalRoomController>.GetSingleton().getEnterRubyCount();
		// The 10-ruby cost is removed by adding a negative count.
		PlayerStuffAPI.addItem(Singleton<PortalRoomController>.GetSingleton().getRubyStuffId(), -enterRubyCount);
		LocalSaver.save();
		// The scene loads only from the dismiss transition's callback; the statistic below is sent
		// before that.
		this.close(true);
		GS.GetSingleton().SendStatisticInfo("search_room_r8");
	}

	private void onTouch(Vector2 position)
	{
		// Only taps on an object named like the ruby collider are handled.
		if (Utility.MCObjName(position) != this.rubyCollider.name)
		{
			return;
		}
		// An open modal dialog blocks another message box.
		if (Utility.ExistModalDialog)
		{
			return;
		}
		else
		{
			// The modal flag is cleared by the message box's callback.
			Utility.SetModalDialog();
			Singleton<CoroutineController>.GetSingleton().showMsgBox(new Vector3(0f, 0f, -40f), Localizator.getText("static_where_find_ruby"), () => Utility.DisableModalDialog(), 0.001f);
			return;
		}
	}

	private void OnDrawGizmos()
	{
		// Red marks the room icon spot and green the ruby icon spot, each a sphere of radius 3.
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(base.transform.TransformPoint(this.localPositionOfRoomIcon), 3f);
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(base.transform.TransformPoint(this.localPositionOfRubyIcon), 3f);
	}

	private void setState()
	{
		// Monsters are released only if a MonsterGenerator instance exists.
		if (MonsterGenerator.Instance)
		{
			MonsterGenerator.Instance.ReleaseMonsters();
		}
		// Published for the next scene with IsMatch3 set to false.
		GS.currentEnterWindowInfo = Singleton<PortalRoomController>.GetSingleton().getRoomInfo();
		GS.currentEnterWindowInfo.IsMatch3 = false;
	}
}

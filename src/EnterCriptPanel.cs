/*
 * Shows the crypt room's entry dialog using data from the CriptEnter singleton. init fills in the
 * room texts, rewards and a scrollable list of findable items. It then compares the player's
 * clocks with the entry cost and binds the search button to onSearch or to onBuyAndSearch. A
 * confirmed purchase pays, adds clocks and continues into onSearch, which spends the cost, saves
 * and closes. close runs the dismiss transition; its callback removes the backdrop and then either
 * destroys the panel or starts the delayed scene load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class EnterCriptPanel : Singleton<EnterCriptPanel>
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
	/// Local offset in this panel's space where createRoomIcon places the room icon; OnDrawGizmos
	/// marks it, and the clock icon's offset below, in the editor.
	/// </summary>
	public Vector3 localPositionOfRoomIcon;

	public Vector3 localPositionOfClockIcon;

	public SpriteText roomModeText;

	/// <summary>
	/// onTouch compares this collider's name, not the collider itself, against the name of the
	/// object under a tap.
	/// </summary>
	public Collider ClockCollider;

	public UIButton nextButton;

	public UIButton prevButton;

	/// <summary>
	/// Reward list scroll position, kept between 0 and 1 by the next/prev handlers and by Update,
	/// which move it in steps of 0.2.
	/// </summary>
	private float scrollPos;

	/// <summary>
	/// Created by createDarkTexture; it stays null when no prefab is available, which the Unity
	/// null checks in close and destroyDarkTexture allow for.
	/// </summary>
	private GameObject darkTexture;

	/// <summary>
	/// Cleared by show so that Update performs its one-frame rewind once for each showing.
	/// </summary>
	private bool rewardListRewound;

	public EnterCriptPanel()
	{
	}

	public void show(string RoomiId)
	{
		this.rewardListRewound = false;
		Utility.SetActiveDialogWithoutDark();
		UIPanel panel = base.GetComponent<UIPanel>();
		// The backdrop is created from a transition delegate, so it appears when the bring-in
		// transition calls back rather than before the panel moves.
		panel.AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => this.createDarkTexture());
		panel.StartTransition("Bring In Forward");
		// init runs right after the transition starts, so the content is filled while the panel
		// animates in.
		this.init(RoomiId);
	}

	private void close(bool ploadRoom)
	{
		Utility.DisableActiveDialogWithoutDark();
		UIPanel panel = base.GetComponent<UIPanel>();
		// Unparenting the backdrop keeps it in place while the panel plays its dismiss transition;
		// it is destroyed only in the callback.
		if (this.darkTexture)
		{
			this.darkTexture.transform.parent = null;
		}
		panel.AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => {
			this.destroyDarkTexture();
			// With ploadRoom false the whole panel is destroyed; with true this object stays and
			// hands over to loadRoom.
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
			// Sits at the panel origin with a z offset of 0.2 relative to the panel.
			this.darkTexture.transform.localPosition = new Vector3(0f, 0f, 0.2f);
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
		// Name, level, progress and rewards are all read from one EnterWindowInfo built by
		// CriptEnter.
		EnterWindowInfo roomInfo = Singleton<CriptEnter>.GetSingleton().getRoomInfo();
		this.roomNameText.Text = roomInfo.XmlDescription.getNameLoc();
		this.roomDescriptionText.Text = roomInfo.XmlDescription.getDescriptionLoc();
		this.playerRoomLevelText.Text = roomInfo.getRoomLevelLoc();
		this.playerRoomProgressBar.Value = roomInfo.PlayerRoomProgress;
		this.rewardRoomExpCountText.Text = roomInfo.ResultExpValue.ToString();
		this.rewardRoomSilverCountText.Text = roomInfo.ResultMoneyValue.ToString();
		List<InventoryObjectInfo> youCanFindObjects = roomInfo.YouCanFindObjects;
		// A null list leaves the reward list empty and the next/prev buttons unbound.
		if (youCanFindObjects != null)
		{
			foreach (InventoryObjectInfo youCanFindObject in youCanFindObjects)
			{
				// Prefabs are looked up by PrefabId under Items/CollectionItems; an id with no
				// prefab is skipped, so the list can hold fewer entries than youCanFindObjects.
				GameObject prefab = (GameObject)Resources.Load(string.Concat("Items/CollectionItems/", youCanFindObject.PrefabId), typeof(GameObject));
				if (!prefab)
				{
					continue;
				}
				IUIListObject item = this.rewardRoomItemsList.CreateItem(prefab);
				item.Data = youCanFindObject;
				// Item size follows the screen class: 64x64 on non-HD screens, 128x128 on HD.
				if (!DeviceManager.isScreenHD())
				{
					((UIListItem)item).SetSize(64f, 64f);
				}
				else
				{
					((UIListItem)item).SetSize(128f, 128f);
				}
				this.rewardRoomItemsList.PositionItems();
			}
			this.rewardRoomItemsList.ScrollListTo(0f);
			this.rewardRoomItemsList.RepositionItems();
			// The scroll buttons are wired only when at least one item was created.
			if (this.rewardRoomItemsList && this.rewardRoomItemsList.Count > 0)
			{
				this.nextButton.SetValueChangedDelegate((IUIObject nb) => {
					// Each press moves 0.2 and clamps at 1; from 0.9 a press gives 1.1, stored as
					// 1, so five presses from 0 reach the end.
					this.scrollPos = this.scrollPos + 0.2f;
					if (this.scrollPos > 1f)
					{
						this.scrollPos = 1f;
					}
					this.rewardRoomItemsList.ScrollListTo(this.scrollPos);
					this.rewardRoomItemsList.RepositionItems();
				});
				this.prevButton.SetValueChangedDelegate((IUIObject pv) => {
					// Clamped at 0; from 0.1 a press gives -0.1, stored as 0.
					this.scrollPos = this.scrollPos - 0.2f;
					if (this.scrollPos < 0f)
					{
						this.scrollPos = 0f;
					}
					this.rewardRoomItemsList.ScrollListTo(this.scrollPos);
					this.rewardRoomItemsList.RepositionItems();
				});
			}
		}
		// The %count% placeholder is filled with the number of clocks needed to enter.
		string text = TextUtils.replaceVars(Localizator.getText("cript_room_req_text"), "%count%", Singleton<CriptEnter>.GetSingleton().getEnterClockCount().ToString());
		this.reqDialogText.Text = text;
		// Shown as owned/needed; 3 owned against 5 needed reads 3/5.
		this.reqCountText.Text = string.Concat(PlayerStuffAPI.getItemCount(Singleton<CriptEnter>.GetSingleton().getClockStuffId()).ToString(), "/", Singleton<CriptEnter>.GetSingleton().getEnterClockCount().ToString());
		// Owning at least the needed count, equal included, binds straight to onSearch; otherwise
		// the button offers buying first.
		if (PlayerStuffAPI.getItemCount(Singleton<CriptEnter>.GetSingleton().getClockStuffId()) >= Singleton<CriptEnter>.GetSingleton().getEnterClockCount())
		{
			this.reqYouHaveOrNotText.Text = Localizator.getText("cript_req_you_have");
			this.searchButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.onSearch));
			this.searchButton.Text = Localizator.getText("cript_search_btn_text");
		}
		else
		{
			this.reqYouHaveOrNotText.Text = Localizator.getText("cript_req_you_dont_have");
			this.searchButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.onBuyAndSearch));
			this.searchButton.Text = Localizator.getText("cript_buy_and_search_btn_text");
		}
		this.createRoomIcon();
		this.createClockIcon();
		this.closeButtonLarge.SetValueChangedDelegate(new EZValueChangedDelegate(this.onClose));
		this.closeButtonSmall.SetValueChangedDelegate(new EZValueChangedDelegate(this.onClose));
		this.roomModeText.Text = TextUtils.getTimeModeStringLoc(Singleton<CriptEnter>.GetSingleton().getRoomInfo().RoomTimeMode);
		// Taps go to onTouch, which reacts only to the clock collider.
		this.SetTapAction(new TapAction(this.onTouch));
	}

	private string getRequestText(int count, string itemName, int price)
	{
		// All three placeholders are supplied whichever template is picked.
		Dictionary<string, string> strs = new Dictionary<string, string>()
		{
			{ "%count%", count.ToString() },
			{ "%item%", itemName },
			{ "%price%", price.ToString() }
		};
		// A count of exactly 1 picks the single-item template; any other count, such as 50, picks
		// the count template.
		if (count != 1)
		{
			string text = Localizator.getText("cript_buy_count_request");
			return TextUtils.replaceVars(text, strs);
		}
		string singleText = Localizator.getText("cript_buy_single_request");
		return TextUtils.replaceVars(singleText, strs);
	}

	private void loadRoom()
	{
		this.loadRoomOnDevice("Cript", "CriptHD");
	}

	private void loadRoomOnDevice(string iphoneLevel, string ipadLevel)
	{
		if (!DeviceManager.isScreenHD())
		{
			// The coroutine runs on the GUIController singleton rather than on this panel, so it
			// does not depend on this component's lifetime.
			Singleton<GUIController>.GetSingleton().StartCoroutine(this.loadLevelCor(iphoneLevel));
		}
		else
		{
			Singleton<GUIController>.GetSingleton().StartCoroutine(this.loadLevelCor(ipadLevel));
		}
	}

	private IEnumerator loadLevelCor(string level)
	{
		// The wait texture shows first; the scene loads after a 2-second WaitForSeconds, which
		// follows Time.timeScale.
		Utility.CreateWaitTexture();
		yield return new WaitForSeconds(2f);
		Application.LoadLevel(level);
	}

	private void onBuyAndSearch(IUIObject btn)
	{
		// A fresh 128x128 icon instance is handed to the confirmation dialog.
		Framework.StuffData stuffData = GS.resourceParser.getStuffData(Singleton<CriptEnter>.GetSingleton().getClockStuffId());
		GameObject stuffIcon = UnityEngine.Object.Instantiate(stuffData.getIconPrefab()) as GameObject;
		stuffIcon.GetComponent<SpriteBase>().SetSize(128f, 128f);
		// The purchase size comes from CriptEnter, and the price from the product matching that
		// stuff id and count.
		int buyClockCount = Singleton<CriptEnter>.GetSingleton().getBuyClockCount();
		Framework.StuffProduct product = GS.resourceParser.getStuffProfuctForIdAndCount(stuffData.getId(), buyClockCount);
		int price = product.getPrice();
		// Nothing is charged until the confirm callback runs; the cancel callback does nothing.
		Utility.ShowUniversalDialog(string.Empty, this.getRequestText(buyClockCount, stuffData.getName(), price), stuffIcon, () => {
			if (product.isGold())
			{
				// When the gold balance is short, the bank opens and nothing is bought.
				if (Game.getMonetaryManager().TotalGold >= price)
				{
					// After payment the clocks are added and saved, then onSearch takes the entry
					// cost from the new total.
					Game.getMonetaryManager().RemoveGold(price);
					PlayerStuffAPI.addItem(stuffData.getId(), buyClockCount);
					LocalSaver.save();
					this.onSearch(null);
					return;
				}
				else
				{
					Singleton<BankController>.GetSingleton().ShowBank();
					return;
				}
			}
			else if (!product.isSilver())
			{
				// A product priced in neither gold nor silver closes the dialog with no change.
				return;
			}
			else if (Game.getMonetaryManager().TotalSilver >= price)
			{
				Game.getMonetaryManager().RemoveSilver(price);
				PlayerStuffAPI.addItem(stuffData.getId(), buyClockCount);
				LocalSaver.save();
				this.onSearch(null);
				return;
			}
			else
			{
				Singleton<BankController>.GetSingleton().ShowBank();
				return;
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
		// setState runs first, publishing the room info to GS and releasing any monsters.
		this.setState();
		int enterClockCount = Singleton<CriptEnter>.GetSingleton().getEnterClockCount();
		// The entry cost is removed by adding a negative count of the clock item.
		PlayerStuffAPI.addItem(Singleton<CriptEnter>.GetSingleton().getClockStuffId(), -enterClockCount);
		LocalSaver.save();
		// close(true) only starts the dismiss transition; the scene load begins from its callback,
		// after the statistic below is sent.
		this.close(true);
		GS.GetSingleton().SendStatisticInfo("search_room_r9");
	}

	private void onTouch(Vector2 position)
	{
		// Only a tap whose hit object has the clock collider's name is handled.
		if (Utility.MCObjName(position) != this.ClockCollider.name)
		{
			return;
		}
		// An open modal dialog blocks a second message box.
		if (Utility.ExistModalDialog)
		{
			return;
		}
		else
		{
			// The modal flag is set before the box opens and cleared by the box's close callback.
			Utility.SetModalDialog();
			Singleton<CoroutineController>.GetSingleton().showMsgBox(new Vector3(0f, 0f, -40f), Localizator.getText("static_where_find_clock"), () => Utility.DisableModalDialog(), 0.001f);
			return;
		}
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		// Editor markers: red at the room icon spot, green at the clock icon spot, each a sphere
		// of radius 3.
		Gizmos.DrawSphere(base.transform.TransformPoint(this.localPositionOfRoomIcon), 3f);
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(base.transform.TransformPoint(this.localPositionOfClockIcon), 3f);
	}

	private void createClockIcon()
	{
		// The icon comes from the clock's stuff data and is parented to the panel with unit scale;
		// its size follows the same 64/128 screen rule as the list items.
		Framework.StuffData stuffData = GS.resourceParser.getStuffData(Singleton<CriptEnter>.GetSingleton().getClockStuffId());
		GameObject iconPrefab = stuffData.getIconPrefab();
		GameObject clockIcon = Utility.CreateObject(iconPrefab);
		clockIcon.transform.parent = base.transform;
		clockIcon.transform.localScale = Vector3.one;
		clockIcon.transform.localPosition = this.localPositionOfClockIcon;
		if (!DeviceManager.isScreenHD())
		{
			clockIcon.GetComponent<SpriteBase>().SetSize(64f, 64f);
			return;
		}
		else
		{
			clockIcon.GetComponent<SpriteBase>().SetSize(128f, 128f);
			return;
		}
	}

	private void createRoomIcon()
	{
		// rotateValue stays 0, so the rotation set below is the identity.
		float rotateValue = 0f;
		GameObject roomIcon = null;
		string roomId = Singleton<CriptEnter>.GetSingleton().roomId;
		if (roomId != null)
		{
			// Ids r1 to r9 each map to an HD icon prefab; any other id or null leaves roomIcon
			// null and shows no icon.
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
				case "r9":
				{
					roomIcon = Utility.CreateObject("RoomIcons/R9Icon_HD");
					break;
				}
			}
		}
		if (roomIcon)
		{
			roomIcon.transform.parent = base.transform;
			roomIcon.transform.localScale = Vector3.one;
			roomIcon.transform.localPosition = this.localPositionOfRoomIcon;
			roomIcon.transform.localRotation = Quaternion.AngleAxis(rotateValue, Vector3.forward);
		}
	}

	private void setState()
	{
		// Monsters are released only when a MonsterGenerator instance exists.
		if (MonsterGenerator.Instance)
		{
			MonsterGenerator.Instance.ReleaseMonsters();
		}
		// The room info is published for the next scene, with IsMatch3 set to false.
		GS.currentEnterWindowInfo = Singleton<CriptEnter>.GetSingleton().getRoomInfo();
		GS.currentEnterWindowInfo.IsMatch3 = false;
	}

	/// <summary>
	/// Runs once after each show, scrolling the list back to the start; further frames return at
	/// once while rewardListRewound stays set.
	/// </summary>
	private void Update()
	{
		if (this.rewardListRewound)
		{
			return;
		}
		else
		{
			// On a fresh panel scrollPos is 0, so 0 - 0.2 clamps to 0 and the list is set to its
			// start after the first frame.
			this.scrollPos = this.scrollPos - 0.2f;
			if (this.scrollPos < 0f)
			{
				this.scrollPos = 0f;
			}
			this.rewardRoomItemsList.ScrollListTo(this.scrollPos);
			this.rewardRoomItemsList.RepositionItems();
			this.rewardListRewound = true;
			return;
		}
	}
}

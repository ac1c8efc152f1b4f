/*
 * Keeps one bank controller alive across scenes, opens and closes the bank window, and credits
 * purchases. ShowBank creates the panel prefab and starts its bring-in transition. When that
 * transition ends, the panel is filled and a dark backdrop is attached under it. HideBank starts
 * the dismiss transition and clears the visible flag only when it finishes. Outside the main-room
 * scenes, the panel is also pushed onto the dialog stack and the search timer is disabled; every
 * hide re-enables the timer. SucceededPurchase passes finished purchases to buyItem, which treats
 * a count of one as a gift bundle and any other count as a currency pack.
 */
using UnityEngine;
using Brimeno;

public class BankController : Singleton<BankController>, IOfferSubcriber, IGameBankManager
{
	private bool mVisible;

	public GameObject bankPanelPrefab;

	private GameObject bankPanelInst;

	private GameObject darkTexture;

	/// <summary>
	/// Static, so any later BankController finds this already set in Start and destroys itself,
	/// leaving the first instance in place.
	/// </summary>
	private static bool mStarted = false;

	public bool IsVisible
	{
		get
		{
			return mVisible;
		}
	}

	private void Start()
	{
		if (!mStarted)
		{
			mStarted = true;
			// Kept across scene loads so the game-bank reference handed to StoreController below
			// keeps pointing at a live object.
			Object.DontDestroyOnLoad(base.gameObject);
			StoreController.getInstance().setGameBank(this);
			// Replaces any prefab assigned in the inspector with the one from PrefabsHolder.
			bankPanelPrefab = PrefabsHolder.GetBankPanelPrefab();
		}
		else
		{
			Object.Destroy(base.gameObject);
		}
	}

	public void ShowBank()
	{
		// Does nothing while the bank is already open or a modal dialog is up, so repeated calls
		// cannot create a second panel.
		if (!mVisible && !Utility.ExistModalDialog)
		{
			// In the main-room scenes the panel is not put on the dialog stack and the search
			// timer is left running.
			if (Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD", "MainRoomHD_OldGame", "MainRoom_OldGame"))
			{
				mVisible = true;
				bankPanelInst = Object.Instantiate(bankPanelPrefab, new Vector3(5000f, 5000f, 100f), Quaternion.identity) as GameObject;
				// The temporary delegate runs when the bring-in transition ends, so the product
				// views and backdrop are built only once the panel has arrived.
				bankPanelInst.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
				{
					bankPanelInst.GetComponent<BankPanel>().SetupBank();
					createDarkTexture(bankPanelInst);
				});
				bankPanelInst.GetComponent<UIPanel>().StartTransition("Bring In Forward");
			}
			else
			{
				// The timer singleton may not exist, so it is checked before being disabled;
				// HideBank re-enables it.
				if (Singleton<SearchRoomTimer>.GetSingleton(false))
				{
					Singleton<SearchRoomTimer>.GetSingleton(false).DisableTimer();
				}
				mVisible = true;
				bankPanelInst = Object.Instantiate(bankPanelPrefab, new Vector3(5000f, 5000f, 100f), Quaternion.identity) as GameObject;
				bankPanelInst.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
				{
					createDarkTexture(bankPanelInst);
					bankPanelInst.GetComponent<BankPanel>().SetupBank();
				});
				bankPanelInst.GetComponent<UIPanel>().StartTransition("Bring In Forward");
				// Pushed only outside the main rooms; HideBank pops under the same scene test, so
				// pushes and pops stay paired.
				Utility.AddToStack(bankPanelInst.gameObject);
			}
		}
	}

	public void HideBank()
	{
		// A modal dialog blocks closing, as it blocks opening.
		if (!mVisible || Utility.ExistModalDialog)
		{
			return;
		}
		if (bankPanelInst)
		{
			if (Singleton<SearchRoomTimer>.GetSingleton(false))
			{
				Singleton<SearchRoomTimer>.GetSingleton(false).EnableTimer();
			}
			destroyDarkTexture();
			// mVisible stays true until the dismiss transition ends, so ShowBank cannot start a
			// second panel while this one is leaving.
			bankPanelInst.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate
			{
				mVisible = false;
				bankPanelInst = null;
			});
			bankPanelInst.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
			if (!Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD", "MainRoomHD_OldGame", "MainRoom_OldGame"))
			{
				Utility.RemoveFromStack();
			}
		}
		else
		{
			// The panel object is already gone, so the state is reset at once without a
			// transition.
			if (Singleton<SearchRoomTimer>.GetSingleton(false))
			{
				Singleton<SearchRoomTimer>.GetSingleton(false).EnableTimer();
			}
			destroyDarkTexture();
			mVisible = false;
			bankPanelInst = null;
			if (!Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD", "MainRoomHD_OldGame", "MainRoom_OldGame"))
			{
				Utility.RemoveFromStack();
			}
		}
	}

	/// <summary>
	/// The backdrop is parented to the panel so it moves with it; the 0.2 local z separates it in
	/// depth from the panel's sprites.
	/// </summary>
	private void createDarkTexture(GameObject pnl)
	{
		GameObject darkTexturePrefab = PrefabsHolder.getDarkTexturePrefab();
		if (darkTexturePrefab)
		{
			darkTexture = (GameObject)Object.Instantiate(darkTexturePrefab);
			darkTexture.transform.parent = pnl.transform;
			darkTexture.transform.localPosition = new Vector3(0f, 0f, 0.2f);
		}
	}

	/// <summary>
	/// Does nothing when no backdrop exists, so HideBank can call it on either path.
	/// </summary>
	private void destroyDarkTexture()
	{
		if (darkTexture)
		{
			Object.Destroy(darkTexture);
			darkTexture = null;
		}
	}

	public void addMoneyOffer(int gold)
	{
		GS.Player.getMonetaryManager().AddGold(gold, true);
	}

	public void setOfferMonetization()
	{
		CommerceController.getInstance().addOfferSubscriber(this);
	}

	public void SucceededPurchase(StoreItem item, int count)
	{
		Debug.Log("SucceededPurchase " + item.getProductName());
		// A count of -1 falls back to the count configured on the store item.
		if (count == -1)
		{
			count = item.getCount();
		}
		buyItem(item.getProductName(), count);
	}

	/// <summary>
	/// Side effects on every true result: PLAYER_ACTION_BANK is set in PlayerPrefs and the
	/// action-bank button is destroyed.
	/// </summary>
	private bool checkX3Bonus()
	{
		Debug.Log("Is x3 bonus = " + Singleton<GS>.GetSingleton().GetActionBank);
		if (Singleton<GS>.GetSingleton().GetActionBank)
		{
			PlayerPrefs.SetInt("PLAYER_ACTION_BANK", 1);
			Object.Destroy(Singleton<ActionBankButton>.GetSingleton().gameObject);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The gold amounts and items here match DealProductView's tables, so both must change
	/// together; unknown IDs credit nothing.
	/// </summary>
	public void buySaleProduct(string productID)
	{
		if (productID == "gift_9999")
		{
			Game.getMonetaryManager().AddGold(1500, true);
			Singleton<EffectsController>.GetSingleton().emitToolObject("T0009", new Vector3(0f, 0f, -20f), 10);
			Singleton<EffectsController>.GetSingleton().emitToolObject("T0008", new Vector3(0f, 0f, -20f), 10);
			Singleton<EffectsController>.GetSingleton().emitConsumableObject("C00006", new Vector3(0f, 0f, -20f), 10);
		}
		else if (productID == "gift_999")
		{
			Game.getMonetaryManager().AddGold(80, true);
			Singleton<EffectsController>.GetSingleton().emitToolObject("T0008", new Vector3(0f, 0f, -20f), 5);
			Singleton<EffectsController>.GetSingleton().emitConsumableObject("C00002", new Vector3(0f, 0f, -20f), 5);
		}
		else if (productID == "gift_099")
		{
			Game.getMonetaryManager().AddGold(5, true);
			Singleton<EffectsController>.GetSingleton().emitToolObject("T0001", new Vector3(0f, 0f, -20f), 3);
		}
	}

	private void buyBankProduct(string ID, int Amount)
	{
		// Only these two IDs credit silver; every other ID is credited as gold. Progress is saved
		// right after.
		if (ID == "silver10000" || ID == "sms_silver")
		{
			Game.getMonetaryManager().AddSilver(Amount, true, false);
		}
		else
		{
			Game.getMonetaryManager().AddGold(Amount, true);
		}
		LocalSaver.save();
	}

	/// <summary>
	/// Example: gold_80 with Amount 80 while the bank action is on becomes 240 gold; Amount 1 goes
	/// to the gift bundles and skips the bonus.
	/// </summary>
	public void buyItem(string ID, int Amount)
	{
		if (Amount == 1)
		{
			buySaleProduct(ID);
			return;
		}
		if (checkX3Bonus())
		{
			Amount *= 3;
		}
		buyBankProduct(ID, Amount);
	}
}

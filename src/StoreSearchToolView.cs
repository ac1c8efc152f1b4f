/*
 * Holds one tool slot in the store panel. SetupView clears the slot, loads the silver and gold
 * button prefabs once, then shows the tool's localized name. It also adds a 64 by 64 copy of the
 * tool's game prefab and a price button for the item's currency. ResetView removes all of these
 * and detaches both handlers. Tapping the slot shows a hint with the tool's description above it.
 * Pressing the button checks the balance, then either asks to confirm the purchase or offers to
 * open the bank.
 */
using UnityEngine;

public class StoreSearchToolView : MonoBehaviour {
	/// <summary>
	/// Null while the slot is empty; CreateToolView, OnTouch and OnBuy all check it.
	/// </summary>
	private InventoryObjectInfo mObjectInfo;

	private UnityEngine.Vector3 mLocalViewPosition = new UnityEngine.Vector3(0, 0, -0.2f);
	private UnityEngine.Vector3 mLocalBuyButtonPosition = new UnityEngine.Vector3(0, -130, -0.2f);
	
	/// <summary>
	/// Loaded from Resources on the first SetupView and kept for later calls.
	/// </summary>
	private GameObject mSilverButtonPrefab;
	private GameObject mGoldButtonPrefab;
	
	public SpriteText toolName;
	private UIButton buyButton;
	private GameObject toolView;

    public void ResetView()
    {
        toolName.Text = string.Empty;
        if (toolView != null)
        {
            Destroy(toolView);
            toolView = null;
        }

        if (buyButton != null)
        {
            buyButton.SetValueChangedDelegate(null);
            Destroy(buyButton.gameObject);
            buyButton = null;
        }

        this.mObjectInfo = null;
        // Clearing the tap action stops OnTouch from showing hints for an emptied slot.
        GetComponent<TapReceiver>().SetTapAction(null);
    }

    public void SetupView(InventoryObjectInfo pObjectInfo)
    {
		ResetView();

		if (mSilverButtonPrefab == null) {
			mSilverButtonPrefab = Resources.Load( "Buttons/UniversalSliverStoreButton", typeof(GameObject) ) as GameObject;
		}
		if (mGoldButtonPrefab == null) {
			mGoldButtonPrefab = Resources.Load( "Buttons/UniversalGoldStoreButton", typeof(GameObject) ) as GameObject;
		}
		// The scale is set on the loaded prefab itself, so every button instantiated afterwards
		// starts at half size on non-HD screens and at full size on HD screens.
		if (!DeviceManager.isScreenHD()) {
			mSilverButtonPrefab.transform.localScale = Vector3.one * 0.5f;
			mGoldButtonPrefab.transform.localScale = Vector3.one * 0.5f;
		} else {
			mSilverButtonPrefab.transform.localScale = Vector3.one;
			mGoldButtonPrefab.transform.localScale = Vector3.one;
		}

        // The item info must be set before CreateBuyButton and CreateToolView, which both read it.
        this.mObjectInfo    = pObjectInfo;
        
        toolName.Text       = mObjectInfo.getNameLoc();
        buyButton           = CreateBuyButton();
        toolView            = CreateToolView();
        
        buyButton.SetValueChangedDelegate(OnBuy);
        GetComponent<TapReceiver>().SetTapAction(OnTouch);
    }
    
    private UIButton CreateBuyButton()
    {
		// Any money type other than Money1 gets the gold button. Both buttons show the price and
		// sit at the same local position.
		if(mObjectInfo.GetMoneyType() == InventoryObjectInfo.ConsumableMoneyType.Money1) {
			GameObject buyButton = Instantiate(mSilverButtonPrefab) as GameObject;
			buyButton.transform.parent = transform;
			buyButton.transform.localPosition = mLocalBuyButtonPosition;
			buyButton.GetComponent<UIButton>().Text = mObjectInfo.GetPrice().ToString();
			return buyButton.GetComponent<UIButton>();
		} else {
			GameObject buyButton = Instantiate(mGoldButtonPrefab) as GameObject;
			buyButton.transform.parent = transform;
			buyButton.transform.localPosition = mLocalBuyButtonPosition;
			buyButton.GetComponent<UIButton>().Text = mObjectInfo.GetPrice().ToString();
			return buyButton.GetComponent<UIButton>();
		}
    }
    
    private GameObject CreateToolView()
    {
        if (mObjectInfo == null)
        {
            return null;
        }

        GameObject toolViewPrefab   = mObjectInfo.GetGamePrefab();
        GameObject toolViewObject   = Instantiate(toolViewPrefab) as GameObject;
        toolViewObject.transform.parent         = transform;
        toolViewObject.transform.localPosition  = mLocalViewPosition;
        toolViewObject.transform.GetComponent<SpriteBase>().SetSize(64, 64);

        return toolViewObject;
    }
    
    private void OnTouch(Vector2 position)
    {
        if (Utility.MCObjName(position) == name && mObjectInfo != null && !Utility.ExistModalDialog)
        {
            float dx            = transform.position.x;
            // The hint sits centred above the slot: y rises by half the slot height plus half the
            // hint height, so their edges meet. For example, a slot height of 100 and a hint
            // height of 60 give y + 80. z is fixed at -50, the same depth DailyBonusPanel.Show
            // uses.
            float dy            = transform.position.y + (GetComponent<SpriteBase>().height + HintWindow.HINT_WINDOW_HEIGHT) * 0.5f;
            float z             = -50f;
            Vector3 pHintPos    = new Vector3(dx, dy , z);
            string pDesc        = mObjectInfo.getToolDescriptionLoc();
            
            HintWindow.Show( mObjectInfo.getNameLoc(),
                            pDesc,
                            pHintPos
                            );
        }
    }
    
    private void OnBuy(IUIObject btn)
    {
        // Presses are ignored for an empty slot or while a modal dialog is open. The buy sound
        // plays before the balance check, whether or not the purchase goes ahead.
        if (mObjectInfo != null && !Utility.ExistModalDialog)
        {
            if (SoundController.Instance != null)
            {
                SoundController.Instance.BuyItem();
            }

            if (mObjectInfo.GetMoneyType() == InventoryObjectInfo.ConsumableMoneyType.Money1)
            {
                // The balance is checked when the button is pressed, not when the confirmation
                // runs. Confirming adds the item, removes the price, reports the purchase and
                // saves.
                if (Game.getMonetaryManager().TotalSilver >= mObjectInfo.GetPrice())
                {
                    /* Launch the question dialog */
                    GameObject prefObj = Instantiate(mObjectInfo.GetGamePrefab()) as GameObject;

                    // A fresh copy of the item's prefab is the dialog's picture, and the cancel
                    // delegate does nothing.
                    Utility.ShowUniversalDialog(string.Empty, Localizator.getText("BuyAgree"), prefObj, delegate()
                    {
                        GS.Player.AddInventoryItem(mObjectInfo.PrefabId);

                        // Whatever RemoveSilver returns is passed to the statistics call.
                        int[] currencyState = Game.getMonetaryManager().RemoveSilver(mObjectInfo.GetPrice());

                        if (SoundController.Instance != null)
                        {
                            SoundController.Instance.PlayButtonSound1();
                        }

                        if (StatisticController.Instance != null)
                        {
                            // The silver price goes in the first amount argument and 0 in the
                            // second; the gold branch swaps them.
                            StatisticController.Instance.PurchaseRequest(mObjectInfo.PrefabId, mObjectInfo.GetPrice(), 0, currencyState);
                        }

                        LocalSaver.save();
                    }, delegate()
                    {
                    });
                }
                else
                {
                    if (SoundController.Instance != null)
                    {
                        SoundController.Instance.PlayButtonSound1();
                    }

                    // Not enough silver: confirming closes this store panel, if it still exists,
                    // and opens the bank once the dismiss transition ends.
                    Utility.ShowUniversalDialog(string.Empty, Localizator.getText("NotEnoughGoldText"), Utility.CreateObject("Items/SILVER_SPRITE"), delegate()
                    {
                        if (Singleton<StoreSearchToolPanel>.GetSingleton(false) != null)
                        {
                            Singleton<StoreSearchToolPanel>.GetSingleton(false).CloseWithAction(delegate()
                            {
                                Singleton<BankController>.GetSingleton(false).ShowBank();
                            });
                        }

                    }, null);
                }
            }
            else if (mObjectInfo.GetMoneyType() == InventoryObjectInfo.ConsumableMoneyType.Money2)
            {
                // Same flow as silver, but with the gold balance and RemoveGold, and the price
                // passed as the second amount to the statistics call.
                if (Game.getMonetaryManager().TotalGold >= mObjectInfo.GetPrice())
                {
                    /* Launch the question dialog */

                    GameObject prefObj = Instantiate(mObjectInfo.GetGamePrefab()) as GameObject;

                    Utility.ShowUniversalDialog(string.Empty, Localizator.getText("BuyAgree"), prefObj, delegate()
                    {
                        GS.Player.AddInventoryItem(mObjectInfo.PrefabId);

                        int[] currencyState = Game.getMonetaryManager().RemoveGold(mObjectInfo.GetPrice());

                        if (SoundController.Instance != null)
                        {
                            SoundController.Instance.PlayButtonSound1();
                        }

                        if (StatisticController.Instance != null)
                        {
                            StatisticController.Instance.PurchaseRequest(mObjectInfo.PrefabId, 0, mObjectInfo.GetPrice(), currencyState);
                        }

                        LocalSaver.save();
                    }, delegate()
                    {
                    });
                }
                else
                {
                    if (SoundController.Instance != null)
                    {
                        SoundController.Instance.PlayButtonSound1();
                    }

                    Utility.ShowUniversalDialog(string.Empty, Localizator.getText("NotEnoughGoldText"), Utility.CreateObject("Items/GOLD4"), delegate()
                    {
                        // Not enough gold: confirming closes the store panel and opens the bank
                        // once it is dismissed.
                        Singleton<StoreSearchToolPanel>.GetSingleton(false).CloseWithAction(delegate()
                        {
                            Singleton<BankController>.GetSingleton(false).ShowBank();
                        });
                    }, null);
                }
            }
        }
    }
}

/*
 * Sits on the bank panel and shows the player's silver and gold balances, the currency-pack views
 * and the offer slots. BankController calls SetupBank after the bring-in transition. SetupBank
 * fills five pack views from fixed product IDs, then fills the offer slots according to store and
 * platform. The balance texts are set on enable and then kept current through the money-changed
 * handlers on the same object. Closing hides the bank through BankController and destroys the
 * panel when its dismiss transition ends.
 */
using UnityEngine;
using Brimeno;

[AddComponentMenu("FC/Windows/BankPanel")]
public class BankPanel : MonoBehaviour
{
	public UIButton closeButton;

	public SpriteText playerSilverCount;

	public SpriteText playerGoldCount;

	private int offersSelector;

	public BankView[] mBankViews;

	public BankViewOffer[] mBankViewOffers;

	private bool isSetup;

	/// <summary>
	/// Local position of the stock banner, also drawn as a gizmo.
	/// </summary>
	public Vector3 mLocalStockBankViewPosition = new Vector3(-300.7f, 180f, -0.2f);

	private void OnEnable()
	{
		closeButton.SetValueChangedDelegate(OnCloseButton);
		playerSilverCount.Text = Game.getMonetaryManager().TotalSilver.ToString();
		playerGoldCount.Text = Game.getMonetaryManager().TotalGold.ToString();
		// Registered again each time the panel is enabled.
		GetComponent<PlayerSilverChangedHandler>().RegisterAction(delegate(int os, int ns, int sa)
		{
			playerSilverCount.Text = ns.ToString();
		});
		GetComponent<PlayerGoldChangedHandler>().RegisterAction(delegate(int og, int ng, int ag)
		{
			playerGoldCount.Text = ng.ToString();
		});
	}

	public void SetupBank()
	{
		// mBankViews needs at least five entries, in this order: silver pack first, then the gold
		// packs from smallest ID to largest.
		mBankViews[0].SetupView(StoreController.getInstance().getProductInfo("silver10000"));
		mBankViews[1].SetupView(StoreController.getInstance().getProductInfo("gold_35"));
		mBankViews[2].SetupView(StoreController.getInstance().getProductInfo("gold_80"));
		mBankViews[3].SetupView(StoreController.getInstance().getProductInfo("gold_500"));
		mBankViews[4].SetupView(StoreController.getInstance().getProductInfo("gold_1200"));
		SetupOffers();
		isSetup = true;
	}

	private void SetupStockView()
	{
		// The banner is built only while a bank stock action is valid; on HD screens its scale is
		// doubled.
		if (Singleton<BankStockController>.GetSingleton(false).IsActionValid())
		{
			GameObject prefab = null;
			Utility.LoadPrefabIfNeeded(ref prefab, "StockBankView");
			GameObject stockView = Object.Instantiate(prefab) as GameObject;
			stockView.GetComponent<StockBankView>().SetupView();
			stockView.transform.parent = base.transform;
			if (DeviceManager.isScreenHD())
			{
				stockView.transform.localScale = Vector3.one * 2f;
			}
			stockView.transform.localPosition = mLocalStockBankViewPosition;
		}
	}

	private void SetupOffers()
	{
		// Google store builds show two offer walls and subscribe BankController for offer rewards;
		// WP8 builds show SMS currency products; any other build leaves both slots untouched.
		if (DeviceManager.getCurrentStore() == "GOOGLE")
		{
			mBankViewOffers[0].SetupViewOffer("nativeX");
			mBankViewOffers[1].SetupViewOffer("superSonic");
			Singleton<BankController>.GetSingleton().setOfferMonetization();
		}
		else if (DeviceManager.getCurrentPlatform() == "WP8")
		{
			mBankViewOffers[0].SetupViewOffer(StoreController.getInstance().getProductInfo("sms_gold"));
			mBankViewOffers[1].SetupViewOffer(StoreController.getInstance().getProductInfo("sms_silver"));
		}
		else
		{
			Debug.Log("No offers");
		}
	}

	private void OnCloseButton(IUIObject obj)
	{
		if (!Utility.ExistModalDialog)
		{
			// HideBank starts the dismiss transition; the delegate added next destroys the panel
			// when it ends.
			Singleton<BankController>.GetSingleton(false).HideBank();
			GetComponent<UIPanel>().AddTempTransitionDelegate(delegate
			{
				Object.Destroy(base.gameObject);
			});
			if (TutorialController.TutorialEnabled())
			{
				// Reports a tutorial statistic and sets the tutorial to SHOW_TUTORIAL13_WINDOW.
				Singleton<GS>.GetSingleton().SendStatisticTutorial("21");
				Singleton<TutorialController>.GetSingleton().SetStage(TutorialStages.SHOW_TUTORIAL13_WINDOW);
			}
		}
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Vector3 position = base.transform.TransformPoint(mLocalStockBankViewPosition);
		Gizmos.DrawSphere(position, 5f);
	}
}

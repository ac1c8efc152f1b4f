/*
 * One currency-pack tile in the bank, with a coin icon, the pack's count and a buy button tied to
 * a store product. SetupView first removes any icon, stock frame and button handler left from a
 * previous setup. It then picks silver or gold coins from the product name, creates the icon sized
 * for the screen and wires the button to StoreController. A red stock frame is added only for
 * stock products while the active bank stock type is the action bank.
 */
using UnityEngine;
using Brimeno;

public class BankView : MonoBehaviour
{
	public SpriteText forText;

	public SpriteText countText;

	/// <summary>
	/// Created on each setup and destroyed by ResetView.
	/// </summary>
	private GameObject coinIcon;

	public UIButton buyButton;

	private InventoryObjectInfo.ConsumableMoneyType mMoneyType;

	private StoreItem mBankProduct;

	private int mCount;

	private bool mIsStockProduct;

	private GameObject mStockFrameInstance;

	private float coinRightOffset = 80f;

	private float forTextOffset = 15f;

	private float countRightOffset = 30f;

	private Vector3 localPositionOfCoinView = new Vector3(-440f, -100f, -0.6f);

	private Vector3 LOCAL_POSITION_OF_STOCK_FOR_TEXT = new Vector3(-23f, -113f, -0.2f);

	private Vector3 LOCAL_POSITION_OF_STOCK_RED_FRAME = new Vector3(-346f, -106f, 0f);

	public Vector3 localOfferViewPosition = new Vector3(-78f, 4.5f, -0.2f);

	private void OnDrawGizmos()
	{
		// On HD screens this overwrites the stock text and frame positions with their HD values
		// before drawing.
		if (DeviceManager.isScreenHD())
		{
			LOCAL_POSITION_OF_STOCK_FOR_TEXT = new Vector3(23f, 0f, -0.2f);
			LOCAL_POSITION_OF_STOCK_RED_FRAME = new Vector3(-376f, -106f, 0f);
		}
		Gizmos.color = Color.red;
		Vector3 position = base.transform.TransformPoint(localPositionOfCoinView);
		Gizmos.DrawSphere(position, 5f);
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(localOfferViewPosition, 8f);
		Gizmos.color = Color.blue;
		Vector3 position2 = base.transform.TransformPoint(LOCAL_POSITION_OF_STOCK_RED_FRAME);
		Gizmos.DrawSphere(position2, 5f);
	}

	private void ResetView()
	{
		countText.Text = string.Empty;
		if (coinIcon)
		{
			Object.Destroy(coinIcon);
			coinIcon = null;
		}
		if (mStockFrameInstance)
		{
			Object.Destroy(mStockFrameInstance);
			mStockFrameInstance = null;
		}
		// Clearing the handler means a null product on the next setup leaves a button that buys
		// nothing.
		buyButton.SetValueChangedDelegate(null);
	}

	public void SetupView(StoreItem pBankProduct)
	{
		ResetView();
		mBankProduct = pBankProduct;
		// A null product leaves the tile blank and without a buy handler.
		if (mBankProduct != null)
		{
			mCount = mBankProduct.getCount();
			// Only silver10000 shows silver coins; every other product shows gold.
			if (mBankProduct.getProductName() == "silver10000")
			{
				mMoneyType = InventoryObjectInfo.ConsumableMoneyType.Money1;
			}
			else
			{
				mMoneyType = InventoryObjectInfo.ConsumableMoneyType.Money2;
			}
			CreateCoinsIcon();
			buyButton.SetValueChangedDelegate(OnBuyButton);
			countText.Text = mCount.ToString();
			mIsStockProduct = false;
			UpdateForStockView(mIsStockProduct);
		}
	}

	private void SetupView(int pCount, float pPrice, InventoryObjectInfo.ConsumableMoneyType pMoneyType, bool pIsStockProduct)
	{
		ResetView();
		mCount = pCount;
		mMoneyType = pMoneyType;
		CreateCoinsIcon();
		buyButton.SetValueChangedDelegate(OnBuyButton);
		countText.Text = mCount.ToString();
		mIsStockProduct = pIsStockProduct;
		UpdateForStockView(mIsStockProduct);
	}

	private void UpdateForStockView(bool isStock)
	{
		// The frame needs all three conditions: the stock flag, a valid stock action and the
		// action-bank stock type.
		if (isStock && Singleton<BankStockController>.GetSingleton(false).IsActionValid() && Singleton<BankStockController>.GetSingleton().GetActiveStockType() == BankStockController.StockType.BST_ActionBank)
		{
			GameObject framePrefab = Resources.Load("StockProductFrame", typeof(GameObject)) as GameObject;
			mStockFrameInstance = Object.Instantiate(framePrefab) as GameObject;
			mStockFrameInstance.transform.parent = base.transform;
			mStockFrameInstance.transform.localPosition = LOCAL_POSITION_OF_STOCK_RED_FRAME;
			if (DeviceManager.isScreenHD())
			{
				mStockFrameInstance.transform.localScale = Vector3.one * 2f;
			}
			forText.transform.localPosition = LOCAL_POSITION_OF_STOCK_FOR_TEXT;
		}
		Singleton<BankStockController>.GetSingleton();
	}

	private void CreateCoinsIcon()
	{
		GameObject result = null;
		// Any other money type loads nothing, so no icon is created.
		switch (mMoneyType)
		{
		case InventoryObjectInfo.ConsumableMoneyType.Money1:
			Utility.LoadPrefabIfNeeded(ref result, "Items/SilverCoins");
			break;
		case InventoryObjectInfo.ConsumableMoneyType.Money2:
			Utility.LoadPrefabIfNeeded(ref result, "Items/GoldCoins");
			break;
		}
		if (result)
		{
			coinIcon = Object.Instantiate(result) as GameObject;
			coinIcon.transform.parent = base.transform;
			// Both resolutions use the same local position; only the sprite size changes, 58x40 on
			// SD and 96x64 on HD.
			if (!DeviceManager.isScreenHD())
			{
				localPositionOfCoinView = new Vector3(-440f, 0f, -0.6f);
				coinIcon.GetComponent<SpriteBase>().SetSize(58f, 40f);
			}
			else
			{
				localPositionOfCoinView = new Vector3(-440f, 0f, -0.6f);
				coinIcon.GetComponent<SpriteBase>().SetSize(96f, 64f);
			}
			coinIcon.transform.localPosition = localPositionOfCoinView;
		}
	}

	private void OnBuyButton(IUIObject btn)
	{
		// Taps are ignored while a modal dialog is open or before a player exists.
		if (!Utility.ExistModalDialog && GS.Player != null)
		{
			if (SoundController.Instance)
			{
				SoundController.Instance.BuyItem();
			}
			StoreController.getInstance().buyProduct(mBankProduct);
		}
	}
}

/*
 * One offer slot in the bank, set up either as a free offer-wall button or as a store product. The
 * string overload accepts nativeX and superSonic; it sets localized texts and a handler that opens
 * that offer wall, and leaves the slot unchanged for any other name. The StoreItem overload shows
 * the product description, a silver or gold coin icon and the SMS button label, and sends the
 * product to StoreController on tap.
 */
using UnityEngine;
using Brimeno;

public class BankViewOffer : MonoBehaviour
{
	public UIButton offerButton;

	public SpriteText offerText;

	private StoreItem product;

	private GameObject coinIcon;

	private InventoryObjectInfo.ConsumableMoneyType mMoneyType;

	public void SetupViewOffer(string offer_name)
	{
		if (offer_name == "nativeX")
		{
			setupNativeX();
		}
		else if (offer_name == "superSonic")
		{
			setupSuperSonic();
		}
	}

	public void SetupViewOffer(StoreItem item)
	{
		product = item;
		// A null item leaves the text and button as they were.
		if (product != null)
		{
			// Only sms_silver shows silver coins.
			if (item.getProductName() == "sms_silver")
			{
				mMoneyType = InventoryObjectInfo.ConsumableMoneyType.Money1;
			}
			else
			{
				mMoneyType = InventoryObjectInfo.ConsumableMoneyType.Money2;
			}
			offerText.Text = product.getProductDescription();
			CreateCoinsIcon();
			offerButton.Text = Localizator.getText("sms_button");
			offerButton.SetValueChangedDelegate(OnBuyButton);
		}
	}

	private void CreateCoinsIcon()
	{
		GameObject result = null;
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
			Vector3 coinPosition = Vector3.zero;
			coinIcon = Object.Instantiate(result) as GameObject;
			coinIcon.transform.parent = base.transform;
			// Same sizing as BankView: 58x40 on SD and 96x64 on HD, at one shared local position.
			if (!DeviceManager.isScreenHD())
			{
				coinPosition = new Vector3(-440f, 0f, -0.6f);
				coinIcon.GetComponent<SpriteBase>().SetSize(58f, 40f);
			}
			else
			{
				coinPosition = new Vector3(-440f, 0f, -0.6f);
				coinIcon.GetComponent<SpriteBase>().SetSize(96f, 64f);
			}
			coinIcon.transform.localPosition = coinPosition;
		}
	}

	private void OnBuyButton(IUIObject btn)
	{
		if (!Utility.ExistModalDialog && GS.Player != null)
		{
			if (SoundController.Instance)
			{
				SoundController.Instance.BuyItem();
			}
			StoreController.getInstance().buyProduct(product);
		}
	}

	private void setupNativeX()
	{
		offerText.Text = Localizator.getText("native_x");
		offerButton.Text = Localizator.getText("free_button");
		offerButton.SetValueChangedDelegate(OnNativeX);
	}

	private void OnNativeX(IUIObject btn)
	{
		CommerceController.getInstance().showOfferWall("nativeX");
	}

	private void setupSuperSonic()
	{
		offerText.Text = Localizator.getText("super_sonic");
		offerButton.Text = Localizator.getText("free_button");
		offerButton.SetValueChangedDelegate(OnSuperSonic);
	}

	private void OnSuperSonic(IUIObject btn)
	{
		// The wall id sent here is lowercase supersonic, while the name that selects this setup is
		// superSonic.
		CommerceController.getInstance().showOfferWall("supersonic");
	}
}

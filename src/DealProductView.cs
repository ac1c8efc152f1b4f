/*
 * One sale-deal card. init looks up the bundle items and gold amount for the product's ID, fills
 * one DealFrame per item and wires the buy button to send the product to StoreController. These
 * tables mirror what BankController.buySaleProduct credits, so they must change together.
 */
using UnityEngine;
using Brimeno;

[AddComponentMenu("FC/Sale Window/Deal Product View")]
public class DealProductView : MonoBehaviour
{
	public DealFrame[] frames;

	public UIButton buyButton;

	public SpriteText goldCountText;

	private StoreItem saleProduct;

	/// <summary>
	/// Unknown IDs get an empty array, which leaves every frame untouched.
	/// </summary>
	private DealFrameInitData[] getInitDataArray(string pId)
	{
		if (pId == "gift_9999")
		{
			return new DealFrameInitData[3]
			{
				new DealFrameInitData
				{
					ObjectInfo = GS.resourceParser.GetObjectInfoForPrefabId("T0009"),
					Count = 10
				},
				new DealFrameInitData
				{
					ObjectInfo = GS.resourceParser.GetObjectInfoForPrefabId("T0008"),
					Count = 10
				},
				new DealFrameInitData
				{
					ObjectInfo = GS.resourceParser.GetObjectInfoForPrefabId("C00006"),
					Count = 10
				}
			};
		}
		if (pId == "gift_999")
		{
			return new DealFrameInitData[2]
			{
				new DealFrameInitData
				{
					ObjectInfo = GS.resourceParser.GetObjectInfoForPrefabId("T0008"),
					Count = 5
				},
				new DealFrameInitData
				{
					ObjectInfo = GS.resourceParser.GetObjectInfoForPrefabId("C00002"),
					Count = 5
				}
			};
		}
		if (pId == "gift_099")
		{
			return new DealFrameInitData[1]
			{
				new DealFrameInitData
				{
					ObjectInfo = GS.resourceParser.GetObjectInfoForPrefabId("T0001"),
					Count = 3
				}
			};
		}
		return new DealFrameInitData[0];
	}

	/// <summary>
	/// Unknown IDs show 0 gold.
	/// </summary>
	private int getGoldCount(string pId)
	{
		if (pId == "gift_9999")
		{
			return 1500;
		}
		if (pId == "gift_999")
		{
			return 80;
		}
		if (pId == "gift_099")
		{
			return 5;
		}
		return 0;
	}

	public void init(StoreItem saleItem)
	{
		saleProduct = saleItem;
		DealFrameInitData[] initDataArray = getInitDataArray(saleProduct.getProductName());
		// frames needs at least as many entries as the largest bundle, three for gift_9999.
		for (int i = 0; i < initDataArray.Length; i++)
		{
			frames[i].Init(initDataArray[i]);
		}
		goldCountText.Text = getGoldCount(saleItem.getProductName()).ToString();
		buyButton.SetValueChangedDelegate(onBuy);
		buyButton.Text = "$ " + Localizator.getText("all_buy_button_title");
	}

	private void onBuy(IUIObject btn)
	{
		StoreController.getInstance().buyProduct(saleProduct);
	}
}

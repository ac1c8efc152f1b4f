/*
 * Singleton window offering three sale bundles. init fills the product views from fixed gift IDs
 * and wires the close button. show marks a dialog active, adds a dark backdrop and plays the
 * bring-in transition. close plays the dismiss transition, and when it ends clears the dialog
 * state, removes the backdrop and destroys the window.
 */
using UnityEngine;
using Brimeno;

[AddComponentMenu("FC/Sale Window/SaleWindow")]
[RequireComponent(typeof(UIPanel))]
public class SaleWindow : Singleton<SaleWindow>, IWindow
{
	public DealProductView[] productViews;

	public UIButton closeButton;

	private DarkTextureManager dark = new DarkTextureManager();

	public void init()
	{
		// productViews needs at least three entries: index 0 holds gift_9999 and index 2 holds
		// gift_099.
		productViews[2].init(StoreController.getInstance().getProductInfo("gift_099"));
		productViews[1].init(StoreController.getInstance().getProductInfo("gift_999"));
		productViews[0].init(StoreController.getInstance().getProductInfo("gift_9999"));
		closeButton.SetValueChangedDelegate(delegate
		{
			close();
		});
	}

	public void show()
	{
		Utility.SetActiveDialogWithoutDark();
		Debug.Log(base.gameObject.transform.position);
		// The backdrop is placed at the window position shifted by one unit on each axis.
		dark.createTexture(base.transform.position + Vector3.one);
		GetComponent<UIPanel>().StartTransition("Bring In Forward");
	}

	public void close()
	{
		// Added before the transition starts so it runs when this dismiss ends.
		GetComponent<UIPanel>().AddTempTransitionDelegate(delegate
		{
			Utility.DisableActiveDialogWithoutDark();
			dark.destroyTexture();
			Object.Destroy(base.gameObject);
		});
		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}
}

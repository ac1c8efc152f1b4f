/*
 * Bank panel variant that, on enable, adds a stock banner when a bank stock action is valid; on HD
 * screens it doubles the banner scale and uses an HD position. Closing matches BankPanel: the bank
 * is hidden through BankController, the panel destroys itself after the dismiss transition, and an
 * enabled tutorial is set to SHOW_TUTORIAL13_WINDOW.
 */
using UnityEngine;

[AddComponentMenu("FC/Windows/BankPanel")]
public class BankPanelNew : MonoBehaviour
{
	private int offersSelector;

	public BankView[] mBankViews;

	private Vector3 mLocalStockBankViewPosition = new Vector3(-118.7f, 165f, -0.2f);

	private void OnEnable()
	{
		SetupBank();
		SetupStockView();
	}

	public void SetupBank()
	{
	}

	private void SetupStockView()
	{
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
				// The HD position is about twice the SD one, matching the doubled scale; storing
				// it in the field lets the gizmo show it too.
				mLocalStockBankViewPosition = new Vector3(-236.7f, 330f, -0.2f);
			}
			stockView.transform.localPosition = mLocalStockBankViewPosition;
		}
	}

	private void OnCloseButton(IUIObject obj)
	{
		if (!Utility.ExistModalDialog)
		{
			Singleton<BankController>.GetSingleton(false).HideBank();
			GetComponent<UIPanel>().AddTempTransitionDelegate(delegate
			{
				Object.Destroy(base.gameObject);
			});
			if (TutorialController.TutorialEnabled())
			{
				Singleton<TutorialController>.GetSingleton().SetStage(TutorialStages.SHOW_TUTORIAL13_WINDOW);
			}
		}
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Vector3 position = base.transform.TransformPoint(mLocalStockBankViewPosition);
		Gizmos.DrawSphere(position, 5f);
	}
}

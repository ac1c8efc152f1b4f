/*
 * Tabbed bank window that opens on the gold tab each time it is enabled. It closes through
 * BankController.HideBank, destroys itself after the dismiss transition and sets the tutorial
 * stage when the tutorial is enabled.
 */
using UnityEngine;

public class MBank : MonoBehaviour
{
	public UIButton closeButton;

	public UIPanelTab goldTab;

	public UIPanelTab silverTab;

	private bool initialized;

	public void OnEnable()
	{
		closeButton.SetValueChangedDelegate(OnCloseButton);
		ActivateTab(BankTabType.GoldTab);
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

	public void Fix()
	{
		if (!initialized)
		{
			initialized = true;
		}
	}

	/// <summary>
	/// Any unlisted tab type falls back to the gold tab.
	/// </summary>
	public void ActivateTab(BankTabType pBankTabType)
	{
		switch (pBankTabType)
		{
		case BankTabType.GoldTab:
			goldTab.Value = true;
			break;
		case BankTabType.SilverTab:
			silverTab.Value = true;
			break;
		default:
			goldTab.Value = true;
			break;
		}
	}
}

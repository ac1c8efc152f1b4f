/*
 * Wires the inventory panel's close and switch-to-store buttons and chooses which tab is open,
 * both shaped by the tutorial. During the tutorial the close button works only at the
 * CLOSE_INVENTORY stage, where it also moves the tutorial on, and switching to the store is
 * blocked. ActivateTab first sets tab visibility, then selects the requested tab.
 */
using UnityEngine;

public class MInventory : Singleton<MInventory> 
{
	
	public UIButton     closeButton;
	public UIButton		switchToStore;
	
	public UIPanelTab   energyTab;
	public UIPanelTab   bonusesTab;
	public UIPanelTab   toolsTab;
	public UIPanelTab   weaponsTab;
	public UIPanelTab   stuffTab;
	public UIPanelTab	chestTab;
	
	public void OnEnable()
	{
		closeButton.SetValueChangedDelegate(delegate(IUIObject cb){
				if (!TutorialController.TutorialEnabled() || Singleton<TutorialController>.GetSingleton().GetStage() == TutorialStages.CLOSE_INVENTORY)
                {
	            	StoreInventoryController.Instance.HidePanel(null);
					
					// After hiding the panel, the close-inventory stage advances to
					// SHOW_TUTORIAL8_WINDOW and the store button is deactivated along with its
					// children.
					if (Singleton<TutorialController>.GetSingleton(false).GetStage() == TutorialStages.CLOSE_INVENTORY)
					{
						Singleton<TutorialController>.GetSingleton().SetStage(TutorialStages.SHOW_TUTORIAL8_WINDOW);
						Singleton<GUIController>.GetSingleton().storeButton.gameObject.SetActiveRecursively(false);
					}
            	}
		});
		
		switchToStore.SetValueChangedDelegate(delegate(IUIObject ss){
			if (!TutorialController.TutorialEnabled())
			{
				StoreInventoryController.Instance.ShowStore();
			}
		});
	}
	/// <summary>
	/// In the tutorial five tabs are hidden; bonusesTab is never touched here.
	/// </summary>
	public	void	UpdateTabVisibility()
				{
					if( TutorialController.TutorialEnabled() )
					{
						toolsTab.GetComponent<UIPanelTab>().Hide( true );
						energyTab.GetComponent<UIPanelTab>().Hide( true );
						stuffTab.GetComponent<UIPanelTab>().Hide( true );
						weaponsTab.GetComponent<UIPanelTab>().Hide( true );
						chestTab.GetComponent<UIPanelTab>().Hide( true );
					}
					else
					{
						toolsTab.GetComponent<UIPanelTab>().Hide( false );
						energyTab.GetComponent<UIPanelTab>().Hide( false );
						stuffTab.GetComponent<UIPanelTab>().Hide( false );
						weaponsTab.GetComponent<UIPanelTab>().Hide( false );
						chestTab.GetComponent<UIPanelTab>().Hide( false );
					}
				}
				
	public void ActivateTab(InventoryTabType pTabType)
	{
		UpdateTabVisibility();
		switch (pTabType)
		{
			
			case InventoryTabType.EnergyTab		: energyTab.Value = true; break;
			case InventoryTabType.BonusesTab	: bonusesTab.Value = true; break;
			case InventoryTabType.ToolsTab		: toolsTab.Value = true; break;
			case InventoryTabType.WeaponsTab	: weaponsTab.Value = true; break;
			case InventoryTabType.StuffTab		: stuffTab.Value = true; break;
			case InventoryTabType.ChestTab		: chestTab.Value = true; break;
			// Unlisted tab types fall back to bonusesTab in the tutorial, the one tab
			// UpdateTabVisibility does not hide, and to energyTab otherwise.
			default	:	
			{
				if (TutorialController.TutorialEnabled())
				{
					bonusesTab.Value = true;
				}
				else
				{
					energyTab.Value = true;
				}
				break;
			}
		}
	}
}

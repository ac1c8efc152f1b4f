/*
 * Wires the store panel's close and switch-to-inventory buttons and picks the open tab, with
 * behavior that changes while the tutorial runs. Closing is blocked during the tutorial. Switching
 * to the inventory is allowed only outside it or at the CLICK_ON_INVENTORY stage, which it then
 * advances. ActivateTab applies tab visibility before selecting a tab, the same way the inventory
 * panel does.
 */
using UnityEngine;

public class MStore : Singleton<MStore> 
{
	public UIButton     closeButton;
	public UIButton		switchToInventory;
	public UIPanelTab   energyTab;
	public UIPanelTab	bonusesTab;
	public UIPanelTab   toolsTab;
	public UIPanelTab   weaponsTab;
	public UIPanelTab   stuffTab;
	public UIPanelTab	chestTab;
	private bool initialized = false;
	
	public void OnEnable()
	{
		closeButton.SetValueChangedDelegate(delegate(IUIObject b){
			if (!TutorialController.TutorialEnabled())
			{
                SoundController.Instance.PlayButtonSound1();
                StoreInventoryController.Instance.HidePanel(null);
			}
		});
		
		switchToInventory.SetValueChangedDelegate(delegate(IUIObject si){
			if (!TutorialController.TutorialEnabled() || Singleton<TutorialController>.GetSingleton().GetStage() == TutorialStages.CLICK_ON_INVENTORY)
			{
				// The inventory opens only in GameMode.Common, but the tutorial stage below
				// advances to USE_ON_GLOVE in any game mode.
				if (Utility.gm == GameMode.Common)
				{
					StoreInventoryController.Instance.ShowInventory();
				}
				if (Singleton<TutorialController>.GetSingleton(false).GetStage() == TutorialStages.CLICK_ON_INVENTORY)
				{
					Singleton<TutorialController>.GetSingleton().SetStage(TutorialStages.USE_ON_GLOVE);
				}
			}
		});
	}
	
	public void Fix()
    {
        if (!this.initialized)
        {
            
            this.initialized = true;
        }
    }
				
				
	/// <summary>
	/// Hides five tabs during the tutorial and shows them otherwise; bonusesTab is left as is.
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
	
	public void ActivateTab(StoreTabType pStoreTabType)
	{		
		UpdateTabVisibility();
		switch (pStoreTabType)
		{
			
			case StoreTabType.EnergyTab		: energyTab.Value = true; break;
			case StoreTabType.BonusesTab	: bonusesTab.Value = true; break;
			case StoreTabType.ToolsTab		: toolsTab.Value = true; break;
			case StoreTabType.WeaponsTab	: weaponsTab.Value = true; break;
			case StoreTabType.StuffTab		: stuffTab.Value = true; break;
			case StoreTabType.ChestTab		: chestTab.Value = true; break;
			// Unlisted types open bonusesTab in the tutorial and energyTab otherwise.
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

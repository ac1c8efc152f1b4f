/*
 * A popup that shows one energy tree's level, stored energy and capacity, and lets the player
 * upgrade the tree, collect its energy or close the popup. Setup must be called once after
 * instantiation: it fills the labels, caches the tree data, selects the visual state and binds the
 * three buttons. Actions reread the tree through EnergyWoodController in Refresh, and a
 * self-restarting coroutine repeats that refresh every 250 seconds while the window exists. During
 * the tutorial, upgrading is free, and collecting and closing are disabled.
 */
using UnityEngine;
using System.Collections;

public class EnergyTreeWindow : MonoBehaviour {

    public UIButton UpgradeBtn;

    public UIButton GetEnergyBtn;

    public UIButton OkBtn;

    public SpriteText lb_level;
    public SpriteText lb_energy;
    public SpriteText lb_maxenergy;
    public SpriteText lb_price;
    public SpriteText lb_upgrtext;
    
    //States
    public PackedSprite treeState1Active;
    public PackedSprite treeState1Inactive;
    public PackedSprite treeState2Active;
    public PackedSprite treeState2Inactive;
    public PackedSprite treeState3Active;
    public PackedSprite treeState3Inactive;
    public PackedSprite coinGreen;
    public PackedSprite coinGold;
    public PackedSprite arrow1Active;
    public PackedSprite arrow1Inactive;
    public PackedSprite arrow2Active;
    public PackedSprite arrow2Inactive;

    /// <summary>
    /// Name passed back to EnergyWoodController on every query and action; set in Setup.
    /// </summary>
    private string treeName;

    /// <summary>
    /// Cached level; selects the price branch in OnUpgradeBtn and is replaced on each Refresh.
    /// </summary>
    private int level;

    private int energy;

    private int maxEnergy;

    public void Setup(string name, int treeLevel, int treeEnergy, int treeMaxEnergy)
    {
        lb_level.Text = Localizator.getText("Level_tree") + treeLevel.ToString();
        lb_energy.Text = Localizator.getText("Take_Energy_Btn") + treeEnergy.ToString();
        lb_maxenergy.Text = Localizator.getText("MaxEnergy") + treeMaxEnergy.ToString();

        level = treeLevel;
        energy = treeEnergy;
        maxEnergy = treeMaxEnergy;
        treeName = name;

        // Buttons are bound after the view is built, and the refresh loop starts last, so the
        // first automatic refresh comes 250 s after Setup.
        UpdateView(treeLevel);

        UpgradeBtn.SetValueChangedDelegate(OnUpgradeBtn);
        GetEnergyBtn.SetValueChangedDelegate(OnGetEnergyBtn);
        OkBtn.SetValueChangedDelegate(OnOkBtn);
        StartCoroutine(cor_RefreshWindow());
    }

    public void Refresh()
    {
        // Overwrites level, energy and maxEnergy with the controller's current values before
        // redrawing, so the labels and view follow stored state.
        Singleton<EnergyWoodController>.GetSingleton().GetTreeInfo(treeName, out level, out energy, out maxEnergy);
        lb_level.Text = Localizator.getText("Level_tree") + level.ToString();
        lb_energy.Text = Localizator.getText("Take_Energy_Btn") + energy.ToString();
        lb_maxenergy.Text = Localizator.getText("MaxEnergy") + maxEnergy.ToString();
        UpdateView(level);
    }

    public void OnUpgradeBtn(IUIObject btn)
    {
        // The tutorial path skips the price check and passes level + 1 as the new maximum energy
        // level.
        if (TutorialController.TutorialEnabled())
        {
            Singleton<EnergyWoodController>.GetSingleton().UpgradeTree(treeName);
            // On each upgrade path, TreeInit follows UpgradeTree before the player's maximum
            // energy is raised.
            Singleton<EnergyWoodController>.GetSingleton().TreeInit();
            GS.Player.MaxEnergyLevelUP(level + 1); 
            // Subtracting then adding one leaves the energy value as it was, with both changes
            // going through SetEnergy.
            GS.Player.SetEnergy(GS.Player.GetEnergy() - 1);
            GS.Player.SetEnergy(GS.Player.GetEnergy() + 1);
            Refresh();
        }else
        {
            // Costs by current level: 0 to 1 costs 5000 silver, 1 to 2 costs 11 gold, and 2 to 3
            // costs 22 gold; too little currency opens the bank instead. Level 3 has no case, so
            // nothing is charged or changed. These amounts must match the prices UpdateView shows.
            switch (level)
            {
                case 0: if (GS.Player.getMonetaryManager().TotalSilver >= 5000)
                    {
                        GS.Player.getMonetaryManager().RemoveSilver(5000);
                        Singleton<EnergyWoodController>.GetSingleton().UpgradeTree(treeName);
                        Singleton<EnergyWoodController>.GetSingleton().TreeInit();
                        // The argument is the level being reached, matching level + 1 in the
                        // tutorial path.
                        GS.Player.MaxEnergyLevelUP(1);
                        GS.Player.SetEnergy(GS.Player.GetEnergy() - 1);
                        GS.Player.SetEnergy(GS.Player.GetEnergy() + 1);
                        Refresh();
                    }
                    else
                    {
                        Singleton<BankController>.GetSingleton().ShowBank();
                    }
                    break;
                case 1: if (GS.Player.getMonetaryManager().TotalGold >= 11)
                    {
                        GS.Player.getMonetaryManager().RemoveGold(11);
                        Singleton<EnergyWoodController>.GetSingleton().UpgradeTree(treeName);
                        Singleton<EnergyWoodController>.GetSingleton().TreeInit();
                        GS.Player.MaxEnergyLevelUP(2);
                        GS.Player.SetEnergy(GS.Player.GetEnergy() - 1);
                        GS.Player.SetEnergy(GS.Player.GetEnergy() + 1);
                        Refresh();
                    }
                    else
                    {
                        Singleton<BankController>.GetSingleton().ShowBank();
                    }
                    break;
                case 2: if (GS.Player.getMonetaryManager().TotalGold >= 22)
                    {
                        GS.Player.getMonetaryManager().RemoveGold(22);
                        Singleton<EnergyWoodController>.GetSingleton().UpgradeTree(treeName);
                        Singleton<EnergyWoodController>.GetSingleton().TreeInit();
                        GS.Player.MaxEnergyLevelUP(3);
                        GS.Player.SetEnergy(GS.Player.GetEnergy() - 1);
                        GS.Player.SetEnergy(GS.Player.GetEnergy() + 1);
                        Refresh();
                    }
                    else
                    {
                        Singleton<BankController>.GetSingleton().ShowBank();
                    }
                    break;
            }
        }
        // Runs after every press, including failed purchases and presses at level 3.
        LocalSaver.save();
    }

    public void OnGetEnergyBtn(IUIObject btn)
    {
        if (!TutorialController.TutorialEnabled())
        {
            // Collection is delegated to the controller; Refresh then shows the energy the
            // controller now reports.
            Singleton<EnergyWoodController>.GetSingleton().TakeAwayEnergy(treeName);
            Refresh();
        }
    }

    public void OnOkBtn(IUIObject btn)
    {
        // Closing is blocked while the tutorial runs, keeping the window up for its upgrade step.
        if (!TutorialController.TutorialEnabled())
        {
            Destroy(gameObject);
        }
    }

    IEnumerator cor_RefreshWindow ()
    {
        // Each pass starts a fresh coroutine instead of looping; Unity stops it when the window is
        // destroyed.
        yield return new WaitForSeconds(250.0f);
        Refresh();
        StartCoroutine(cor_RefreshWindow());
    }

    // All states method
    private void UpdateView(int lvl)
    {
        // Each level lights that many tree stages and min(level, 2) arrows, picks the coin for the
        // next price and sets the price text. Level 3 lights everything and hides the upgrade
        // button, leaving the price and upgrade text as they were.
        switch(lvl)
        { 
            case 0: SetFirstTreeState(false);
                    SetSecondTreeState(false);
                    SetThirdTreeState(false);
                    SetFirstArrowState(false);
                    SetSecondArrowState(false);
                    // The green coin goes with the silver price at level 0; the gold coin goes
                    // with the gold prices after it.
                    coinGreen.gameObject.SetActive(true);
                    coinGold.gameObject.SetActive(false);
                    lb_upgrtext.Text = Localizator.getText("Grow_Tree");
                    // Must stay equal to the silver cost checked in OnUpgradeBtn.
                    lb_price.Text = "5000";
                    break;
            case 1: SetFirstTreeState(true);
                    SetSecondTreeState(false);
                    SetThirdTreeState(false);
                    SetFirstArrowState(true);
                    SetSecondArrowState(false);
                    coinGreen.gameObject.SetActive(false);
                    coinGold.gameObject.SetActive(true);
                    lb_price.Text = "11";
                    lb_upgrtext.Text = Localizator.getText("Upgrade_Tree");
                    break;
            case 2:  SetFirstTreeState(true);
                    SetSecondTreeState(true);
                    SetThirdTreeState(false);
                    SetFirstArrowState(true);
                    SetSecondArrowState(true);
                    coinGreen.gameObject.SetActive(false);
                    coinGold.gameObject.SetActive(true);
                    lb_price.Text = "22";
                    lb_upgrtext.Text = Localizator.getText("Upgrade_Tree");
                    break;
            case 3:  SetFirstTreeState(true);
                    SetSecondTreeState(true);
                    SetThirdTreeState(true);
                    SetFirstArrowState(true);
                    SetSecondArrowState(true);
                    coinGreen.gameObject.SetActive(false);
                    coinGold.gameObject.SetActive(true);
                    // No other case re-enables the upgrade button.
                    UpgradeBtn.gameObject.SetActive(false);
                    break;
        }
    }

    //Method for view trees states
    private void SetFirstTreeState(bool state)
    {
        // Each helper shows exactly one sprite of its active/inactive pair, so the two never show
        // together.
        if (state)
        {
            treeState1Active.gameObject.SetActive(true);
            treeState1Inactive.gameObject.SetActive(false);
        }else
        {
            treeState1Active.gameObject.SetActive(false);
            treeState1Inactive.gameObject.SetActive(true);
        }
    }

    private void SetSecondTreeState(bool state)
    {
        if (state)
        {
            treeState2Active.gameObject.SetActive(true);
            treeState2Inactive.gameObject.SetActive(false);
        }else
        {
            treeState2Active.gameObject.SetActive(false);
            treeState2Inactive.gameObject.SetActive(true);
        }
    }

    private void SetThirdTreeState(bool state)
    {
        if (state)
        {
            treeState3Active.gameObject.SetActive(true);
            treeState3Inactive.gameObject.SetActive(false);
        }
        else
        {
            treeState3Active.gameObject.SetActive(false);
            treeState3Inactive.gameObject.SetActive(true);
        }
    }

    // Method for view arrows states
    private void SetFirstArrowState(bool state)
    {
        if (state)
        {
            arrow1Active.gameObject.SetActive(true);
            arrow1Inactive.gameObject.SetActive(false);
        }else
        {
            arrow1Active.gameObject.SetActive(false);
            arrow1Inactive.gameObject.SetActive(true);
        }
    }

    private void SetSecondArrowState(bool state)
    {
        if (state)
        {
            arrow2Active.gameObject.SetActive(true);
            arrow2Inactive.gameObject.SetActive(false);
        }else
        {
            arrow2Active.gameObject.SetActive(false);
            arrow2Inactive.gameObject.SetActive(true);
        }
    }
}

/*
 * Pages the player's consumable energy items across six slot views, six per page: LoadPage clamps
 * the page, resets every slot, then initializes one slot per item on that page. The page count
 * comes from consumable entries in the player's inventory, while the slots are filled from the
 * player's consumable item list. Slots call LoadCurrent through the lazily found Instance after a
 * use.
 */
using Framework;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class InventoryEnergyTab : MonoBehaviour
{
    #region singleton

    private static InventoryEnergyTab _inst;

    public static InventoryEnergyTab Instance
    {
        get
        {
            if (!_inst)
            {
                _inst = GS.FindObj<InventoryEnergyTab>();
            }
            return _inst;
        }
    }

    #endregion

    public InventoryEnergyView v00, v01, v02,
                               v10, v11, v12;

    public UIButton nextButton, prevButton;

    public int currentPage = 0;

    public void OnVisible ()
    {
        if (gameObject.active) {
        }
    }

    public InventoryEnergyView[] ViewArray
    {
        get
        {
            return new InventoryEnergyView[] {v00, v01, v02, v10, v11, v12};
        }
    }
    
    private int GetConsumableCount()
    {
        if (GS.Player == null)
            return 0;
        
        int count = 0;
        
        foreach (var item in GS.Player.InventoryItems)
        {
            // Entries without object info are skipped rather than read.
            if (item.objectInfo != null && item.objectInfo.ObjectType == InventoryObjectType.ConsumableItems)
            {
                ++count;
            }
        }
        
        return count;
    }
    
    public int NumberPages
    {
        get
        {
            int count = GetConsumableCount();
            
            // Ceiling division: 12 items give 2 pages, 13 give 3.
            if (count % 6 == 0)
                return count / 6;
            else
                return count / 6 + 1;
        }
    }
    
    /// <summary>
    /// The page argument is clamped like currentPage, so a page past the items shows the last page.
    /// </summary>
    public void LoadPage (int page)
    {
        if (GS.Player != null)
        {
            UpdateCurrentPageIndex();
            page = System.Math.Max(0, System.Math.Min(page, NumberPages - 1));
            
            ResetViews();
            
            List<Framework.InventoryItem> items = GS.Player.ConsumableItems;
            InventoryEnergyView[] views = ViewArray;
            
            // E.g. page 2 with 14 items covers i = 12..13 into slots 0 and 1.
            for (int i = 6 * page; i < System.Math.Min(6 * (page + 1), items.Count); ++i)
            {
                views[i - 6 * page].Init(items[i].objectInfo);
            }
        }
    }

    public void LoadNext ()
    {
        // Next wraps past the last page to 0; with no pages, 1 >= 0 also resets it to 0.
        ++currentPage;
        
        if (currentPage >= NumberPages) {
            currentPage = 0;
        }

        LoadPage(currentPage);
    }

    public void LoadPrev ()
    {
        --currentPage;
        
        // Previous does not wrap; it stays on page 0.
        if (currentPage < 0) {
            currentPage = 0;
        }

        LoadPage(currentPage);
    }

    public void LoadCurrent ()
    {
        LoadPage(currentPage);
    }

    public void ResetViews ()
    {
        InventoryEnergyView[] views = ViewArray;
        
        for (int i = 0; i < views.Length; ++i)
        {
            views[i].Reset();
        }
    }

    private void UpdateCurrentPageIndex ()
    {
        if (currentPage >= NumberPages) {
            // Runs before the page clamp so the stored index stays valid after items are used up;
            // e.g. 2 pages shrinking to 1 moves page 1 to 0.
            currentPage = NumberPages - 1;
        }
        
        if (currentPage < 0) {
            currentPage = 0;
        }
    }

    private void OnEnable ()
    {
        LoadCurrent();
        
        // Unlike the bonuses tab, the buttons are wired on every enable regardless of tutorial
        // state.
        nextButton.SetValueChangedDelegate ( o1 => {
            LoadNext();
        });
        
        prevButton.SetValueChangedDelegate ( o2 => {
            LoadPrev();
        });
    }
}

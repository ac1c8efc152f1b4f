/*
 * Pages the player's bonus items across six slot views, six per page. LoadPage clamps the page,
 * resets all slots and initializes one slot per item on that page; next wraps from the last page
 * to the first, while previous stops at the first. A use in a slot calls LoadCurrent through the
 * lazily found Instance to refresh counts.
 */
using Framework;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class InventoryBonusesTab : MonoBehaviour
{
    #region singleton

    private static InventoryBonusesTab _inst;
    
    public static InventoryBonusesTab Instance
    {
        get
        {
            if (!_inst)
            {
                _inst = GS.FindObj<InventoryBonusesTab>();
            }
            return _inst;
        }
    }

    #endregion

    public InventoryBonusView v00, v01, v02,
                              v10, v11, v12;

    public UIButton nextButton, prevButton;
    
    public int currentPage = 0;

    public void OnVisible ()
    {
        if (gameObject.active) {
        }
    }
    
    public InventoryBonusView[] ViewArray
    {
        get
        {
            // Slot order is row by row, so the items on a page go to v00, v01, v02, v10, v11, v12
            // in turn.
            return new InventoryBonusView[] {v00, v01, v02, v10, v11, v12};
        }
    }

    private int GetBonusCount()
    {
        if (GS.Player == null)
            return 0;

		var itemsBonus = GS.Player.InventoryItems;
        
		int itemCountBonus = 0;

		foreach (var item in itemsBonus) {
			if (item.objectInfo.ObjectType == InventoryObjectType.Bonuses) {
				itemCountBonus++;
			}
		}
		return itemCountBonus;
    }

    /// <summary>
    /// Rounds up: 6 bonuses give 1 page, 7 give 2, and none give 0.
    /// </summary>
    public int NumberPages
    {
        get
        {
            int count = GetBonusCount();
            
            if (count % 6 == 0)
                return count / 6;
            else
                return count / 6 + 1;
        }
    }

    /// <summary>
    /// UpdateCurrentPageIndex clamps currentPage, and the page argument is clamped the same way, so
    /// a page past the items shows the last page.
    /// </summary>
    public void LoadPage (int page)
    {
        if (GS.Player != null)
        {
            UpdateCurrentPageIndex();
            // With no bonuses NumberPages is 0, so Min gives -1 and Max lifts it to 0; the loop
            // below then runs zero times.
            page = System.Math.Max(0, System.Math.Min(page, NumberPages - 1));
            
            ResetViews();

			List<Framework.InventoryItem> items = GS.Player.BonusItems;
            InventoryBonusView[] views = ViewArray;
            
            // E.g. page 1 with 8 items fills slots 0 and 1 from items 6 and 7; the other slots
            // stay reset.
            for (int i = 6 * page; i < System.Math.Min(6 * (page + 1), items.Count); ++i)
            {
                views[i - 6 * page].Init(items[i].objectInfo);
            }
        }
    }
    
    public void LoadNext ()
    {
        ++currentPage;
        
        if (currentPage >= NumberPages) {
			currentPage = 0;
		}
        
        LoadPage(currentPage);
    }
    
    public void LoadPrev ()
    {
        --currentPage;
        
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
        InventoryBonusView[] views = ViewArray;
        
        for (int i = 0; i < views.Length; ++i)
        {
            views[i].Reset();
        }
    }

    private void UpdateCurrentPageIndex ()
    {
        // With zero pages this sets -1, which the next check lifts back to 0.
        if (currentPage >= NumberPages) {
            currentPage = NumberPages - 1;
        }
        
        if (currentPage < 0) {
            currentPage = 0;
        }
    }
	
	private void OnEnable ()
	{
		LoadCurrent();
		
		// The page buttons are only wired when the tutorial is off.
		if (!TutorialController.TutorialEnabled())
		{
			nextButton.SetValueChangedDelegate ( o1 => {
				LoadNext();
			});
	
			prevButton.SetValueChangedDelegate ( o2 => {
				LoadPrev();
			});
		}
	}
}

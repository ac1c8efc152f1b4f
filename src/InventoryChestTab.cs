using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Framework;


/// <summary>
/// Inventory tab for chests. Paging wraps around in both directions.
/// </summary>
public class InventoryChestTab : MonoBehaviour {

   
    private const int NUM_VIEWS_ON_PAGE = 6;
    public UIButton next;
    public UIButton prev;
    
    /**
     * Array of the inventory views reserved for a single page
     */
    public InventoryChestView[] views;


    /**
     * Index of the current page being displayed.
     */
    private int currentPage = 0;

    #region singleton

    private static InventoryChestTab _inst;

    /***
     * Returns the singleton instance of the inventory cheast tab.
     */
    public static InventoryChestTab Instance
    {
        get
        {
            if (!_inst)
            {
                _inst = GS.FindObj<InventoryChestTab>();
            }
            return _inst;
        }
    }

    #endregion

    /**
     * Resets all views
     */
    private void resetViews()
    {
        foreach (InventoryChestView view in views)
        {
            view.Reset();
        }
    }

    /**
     * Returns the number of pages, assuming each page contans #NUM_VIEWS_ON_PAGE views.
     */
    private int getNumberPages()
    {
        if (PlayerChestAPI.getItems().Count % NUM_VIEWS_ON_PAGE == 0)
        {
            return PlayerChestAPI.getItems().Count / NUM_VIEWS_ON_PAGE;
        }
        else
        {
            return PlayerChestAPI.getItems().Count / NUM_VIEWS_ON_PAGE + 1;
        }
    }

    public void LoadCurrent()
    {
        loadPage(currentPage);
    }

    /**
     * Loads a page that represents a certain chunck of global chests into the inventory.
     */
    private void loadPage(int page)
    {
        // Always clears the slots first, so a null or empty list leaves an empty page.
        resetViews();

        List<Framework.PlayerChestItem> items = PlayerChestAPI.getItems();
        if (items != null && items.Count > 0)
        {
            // There is no clamping here; a stored page past the last one shows nothing.
            for (int i = page * NUM_VIEWS_ON_PAGE; i < System.Math.Min((page + 1) * NUM_VIEWS_ON_PAGE, items.Count); ++i)
            {
                views[i - page * NUM_VIEWS_ON_PAGE].Init(items[i].getData());
            }
        }
    }

    /**
     * Called when the "next" button gets clicked. Calls the loadPage function.
     */
    private void onNext(IUIObject btn)
    {
        currentPage++;
        // Past the last page goes back to the first.
        if (currentPage >= getNumberPages())
        {
            currentPage = 0;
        }

        loadPage(currentPage);    
    }

    /**
     * Called when the "prev" button gets clicked. Calls the loadPage function.
     */
    private void onPrev(IUIObject btn)
    {
        currentPage--;
        if (currentPage < 0)
        {
            // Before the first page goes to the last.
            currentPage = getNumberPages() - 1;
        }
        loadPage(currentPage);   
    }

    /**
     * Sets up both next and prev buttons with their required callback functions
     * and loads the current page.
     */
    private void OnEnable()
    {
        // Set rather than added, so repeated enables keep one handler per button.
        next.SetValueChangedDelegate(new EZValueChangedDelegate(onNext));
        prev.SetValueChangedDelegate(new EZValueChangedDelegate(onPrev));
        // currentPage survives disable and enable, so the tab reopens on the same page.
        loadPage(currentPage);
    }
}

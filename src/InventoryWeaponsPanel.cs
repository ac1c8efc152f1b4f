/*
 * Pages through the player's weapons six at a time, loading each into a fixed InventoryWeaponsView
 * slot. The page count comes from GS.Player.GetWeaponsCount() while the slots are filled from
 * GS.Player.GetWeapons(). The next and previous buttons move currentPage with wrap-around and
 * reload through LoadPage, which clamps its argument, resets all six slots and then sets up the
 * ones the page has.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryWeaponsPanel : MonoBehaviour 
{
    public InventoryWeaponsView v00;
    public InventoryWeaponsView v01;
    public InventoryWeaponsView v02;
    public InventoryWeaponsView v10;
    public InventoryWeaponsView v11;
    public InventoryWeaponsView v12;
	
    public UIButton nextButton;
    public UIButton prevButton;
	
    int currentPage = 0;	
	
	public void OnVisible()
	{
		if( gameObject.active )
		{
			
		}
	}
	
	public InventoryWeaponsView[] ViewArray	
    {
        get
        {
            return new InventoryWeaponsView[] { v00, v01, v02, v10, v11, v12 };
        }
    }
	
    private void ResetAll()
    {
        InventoryWeaponsView[] views = ViewArray;

        for (int i = 0; i < views.Length; i++)
        {
            views[i].ResetWeapon();
        }
    }

    private int GetWeaponCount()
    {
        if (GS.Player == null)
            return 0;

        return GS.Player.GetWeaponsCount();
    }

    /// <summary>
    /// Rounds up: 13 weapons give 13/6+1 = 3 pages; 0 weapons give 0.
    /// </summary>
    int NumberPages
    {
        get
        {
            int weapons = GetWeaponCount();

            if (weapons % 6 == 0)
            {
                return weapons / 6;
            }

            return weapons / 6 + 1;
        }
    }

    /// <summary>
    /// Only the argument is clamped, not currentPage; with 0 pages, NumberPages-1 is -1, so the
    /// second check lifts it to 0.
    /// </summary>
    int ClampPage(int page)
    {
        if (page >= NumberPages)
        {
            page = NumberPages - 1;
        }

        if (page < 0)
        {
            page = 0;
        }

        return page;
    }

    public void LoadPage(int page)
    {
        if (GS.Player != null)
        {
            page = ClampPage(page);

            List<InventoryItem> weapons = GS.Player.GetWeapons();
            InventoryWeaponsView[] views = ViewArray;

            ResetAll();

            // Page 2 of 13 weapons runs i from 12 to 12, filling only slot 0.
            for (int i = page * 6; i < Mathf.Min((page + 1) * 6, weapons.Count); i++)
            {
                views[i - page * 6].Setup(weapons[i].objectInfo);
            }
        }
    }

    public void LoadNext()
    {
        currentPage++;

		if( currentPage >= NumberPages )
			currentPage = 0;

		LoadPage( currentPage );
    }

    public void LoadPrev()
    {
        currentPage--;

		if( currentPage < 0 )
			currentPage = NumberPages - 1;

		LoadPage( currentPage );
    }

    public void LoadCurrent()
    {
        LoadPage( currentPage );
    }

    void OnEnable()
    {
        LoadCurrent();

        nextButton.SetValueChangedDelegate(delegate(IUIObject obj_nb) {
            LoadNext();
        });

        prevButton.SetValueChangedDelegate(delegate(IUIObject obj_pb) {
            LoadPrev();
        });
    }
}

/*
 * Store panel that lists tool items six at a time in a two by three grid. SetupPanel loads the
 * current page and wires the previous, next and close buttons. Paging wraps in both directions,
 * and each load clears every view before filling the ones the page needs. Closing is refused while
 * a modal dialog is shown. Otherwise the panel leaves the dialog stack, plays its dismiss
 * transition and is destroyed; CloseWithAction also runs a callback first.
 */
using System;
using UnityEngine;

public class StoreSearchToolPanel : Singleton<StoreSearchToolPanel>
{
	public StoreSearchToolView m_s00; // 0, 0
	public StoreSearchToolView m_s01; // 0, 1
	public StoreSearchToolView m_s02; // 0, 2
	public StoreSearchToolView m_s10; // 1, 0
	public StoreSearchToolView m_s11; // 1, 1
	public StoreSearchToolView m_s12; // 1, 2

    /// <summary>
    /// Returns zero when the parser or its tool list is missing, so GetNumberPages returns 0 and
    /// LoadNext and LoadPrev do nothing.
    /// </summary>
    private int GetToolsCount()
    {
        if (GS.resourceParser == null || GS.resourceParser.ToolsItems == null)
        {
            return 0;
        }

        return GS.resourceParser.ToolsItems.Count;
    }

    private StoreSearchToolView[] GetViewsArray()
    {
        return new StoreSearchToolView[] { 
		    m_s00, m_s01, m_s02,
		    m_s10, m_s11, m_s12
	    };
    }

    /// <summary>
    /// Tool count divided by six, rounded up: 7 tools give 7 % 6 = 1, so 1 + 1 = 2 pages; 0 tools
    /// give 0 pages.
    /// </summary>
    private int GetNumberPages()
    {
        if (GetToolsCount() % (2 * 3) == 0)
        {
            return GetToolsCount() / (2 * 3);
        }
        return GetToolsCount() / (2 * 3) + 1;
    }

    private void ResetAllViews()
    {
        var views = GetViewsArray();
        for (int i = 0; i < views.Length; i++)
        {
            views[i].ResetView();
        }
    }

    /// <summary>
    /// With zero pages, the first check sets the index to -1 and the second raises it to 0, so an
    /// empty list still gives page 0.
    /// </summary>
    private void ClampPageIndex()
    {
        if (mCurrentPage >= GetNumberPages())
        {
            mCurrentPage = GetNumberPages() - 1;
        }
        if (mCurrentPage < 0)
        {
            mCurrentPage = 0;
        }
    }

    private bool ResourcesExists()
    {
        return GS.resourceParser != null && GS.resourceParser.ToolsItems != null;
    }

    private void LoadPage(int pPage)
    {
        if (ResourcesExists())
        {
            ResetAllViews();

            mCurrentPage = pPage;
            ClampPageIndex();

            var views = GetViewsArray();
            // With 7 tools, page 1 shows only index 6, in m_s00, and the other five views stay
            // cleared.
            for (int i = mCurrentPage * (2 * 3); i < Math.Min((mCurrentPage + 1) * (2 * 3), GS.resourceParser.ToolsItems.Count); i++)
            {
                views[i - mCurrentPage * (2 * 3)].SetupView(GS.resourceParser.ToolsItems[i]);
            }
        }
    }

    private void LoadNext()
    {
        if (GetNumberPages() > 0)
        {
            mCurrentPage++;
            if (mCurrentPage >= GetNumberPages())
            {
                mCurrentPage = 0;
            }

            LoadPage(mCurrentPage);
        }
    }

    private void LoadPrev()
    {
        if (GetNumberPages() > 0)
        {
            mCurrentPage--;
            if (mCurrentPage < 0)
            {
                mCurrentPage = GetNumberPages() - 1;
            }

            LoadPage(mCurrentPage);
        }
    }

    private void LoadCurrent()
    {
        LoadPage(mCurrentPage);
    }

    private void OnNext(IUIObject btn)
    {
        LoadNext();
    }

    private void OnPrev(IUIObject btn)
    {
        LoadPrev();
    }

    private void OnClose(IUIObject btn)
    {
        if (!Utility.ExistModalDialog)
        {
            // The panel leaves the dialog stack at once, before the dismiss transition finishes.
            Utility.RemoveFromStack();
            GetComponent<UIPanel>().AddTempTransitionDelegate((panel, transition) =>
            {
				Destroy(gameObject);
			});
            GetComponent<UIPanel>().StartTransition("Dismiss Forward");
        }
    }
	
	public UIButton nextPageButton;
	public UIButton prevPageButton;
	public UIButton closeButton;

    private int mCurrentPage;

    public void SetupPanel()
    {
        LoadCurrent();
        prevPageButton.SetValueChangedDelegate(OnPrev);
        nextPageButton.SetValueChangedDelegate(OnNext);
        closeButton.SetValueChangedDelegate(OnClose);
    }

    public void CloseWithAction(Action pAction)
    {
        if (!Utility.ExistModalDialog)
        {
            Utility.RemoveFromStack();
            GetComponent<UIPanel>().AddTempTransitionDelegate((panel, transition) => {
				// The callback runs when the dismiss transition completes, just before the panel
				// is destroyed.
				if (pAction != null)
                {
                    pAction();
                }
                Destroy(gameObject);
			});
            GetComponent<UIPanel>().StartTransition("Dismiss Forward");
        }
    }
}

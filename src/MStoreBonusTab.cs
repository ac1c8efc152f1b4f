/*
 * Pages through the bonus catalog in GS.resourceParser.BonusesItems six entries at a time, filling
 * fixed MStoreBonusView slots. Unlike the inventory tabs, the items come from the parsed resources
 * rather than the player. During the tutorial only the first bonus is shown, in slot 0, and the
 * paging buttons get no handlers. Otherwise next and previous wrap currentPage around the page
 * count.
 */
using UnityEngine;

public class MStoreBonusTab : MonoBehaviour 
{
    public MStoreBonusView v00;
    public MStoreBonusView v01;
    public MStoreBonusView v02;

    public MStoreBonusView v10;
    public MStoreBonusView v11;
    public MStoreBonusView v12;

    public UIButton nextButton;
    public UIButton prevButton;

    private int currentPage = 0;

    public MStoreBonusView[] ViewArray
    {
        get
        {
            return new MStoreBonusView[] { v00, v01, v02, v10, v11, v12 };
        }
    }

    public int GetBonusItemsCount()
    {
		if( GS.resourceParser == null || GS.resourceParser.BonusesItems == null)
            return 0;

		return GS.resourceParser.BonusesItems.Count;
	}

    public void ResetAll()
    {
	    MStoreBonusView[] views = ViewArray;

        for (int i = 0; i < views.Length; i++)
        {
            views[i].ResetBonus();
        }
    }

    /// <summary>
    /// Rounds up: 8 bonuses give 8/6+1 = 2 pages; an empty or missing catalog gives 0.
    /// </summary>
    public int NumberPages
    {
        get
        {
            if (GetBonusItemsCount() % 6 == 0)
            {
                return GetBonusItemsCount() / 6;
            }

            return GetBonusItemsCount() / 6 + 1;
        }
    }

    /// <summary>
    /// Clamps the stored page; LoadPage clamps the page it was given the same way.
    /// </summary>
    public void ClampIndex()
    {
        if (currentPage >= NumberPages)
        {
            currentPage = NumberPages - 1;
        }

        if (currentPage < 0)
        {
            currentPage = 0;
        }
    }

    public void LoadPage(int page)
    {
		if( GS.resourceParser != null && GS.resourceParser.BonusesItems != null)
        {
            ResetAll();
            ClampIndex();
            // Clamps the argument to 0..NumberPages-1: asking for page 5 of 2 gives min(5,1) = 1;
            // with 0 pages min gives -1 and max lifts it to 0.
            page = Mathf.Max(0, Mathf.Min(page, NumberPages - 1));

            MStoreBonusView[] views = ViewArray;

            if (TutorialController.TutorialEnabled())
            {
				views[0].Init(GS.resourceParser.BonusesItems[0]);
			}
			else
			{
	            for (int i = page * 6; i < Mathf.Min((page + 1) * 6, GS.resourceParser.BonusesItems.Count); i++)
	            {
					views[i - page * 6].Init(GS.resourceParser.BonusesItems[i]);
	            }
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

    // Unity funcs
	public void OnEnable()
    {
		if (TutorialController.TutorialEnabled())
		{
			LoadPage(0);
		}
		else
		{
			// Handlers are set before LoadCurrent here, and not at all in the tutorial branch.
			nextButton.SetValueChangedDelegate(delegate(IUIObject nb){
				LoadNext();
			});

			prevButton.SetValueChangedDelegate(delegate(IUIObject pb){
				LoadPrev();
			});

			LoadCurrent();
		}
    }
}

/*
 * Calls the search-timer-completed callback in mAction when one is set; otherwise the event is
 * ignored.
 */
using UnityEngine;

[AddComponentMenuAttribute("FC/Handlers/SearchTimerCompletedHandler")]
public class SearchTimerCompletedHandler : BaseHandler<SearchTimerCompletedAction>
{
    public void OnSearchTimerCompleted()
    {
        if (mAction != null)
        {
            mAction();
        }
    }
}

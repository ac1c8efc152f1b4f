/*
 * Hands the completed line's text id to the callback in mAction, if one is set.
 */
using UnityEngine;

public class StrikeLineCompletedHandler : BaseHandler<StrikeLineCompletedAction>
{
    public void OnStrikeLineCompleted(string pTextId)
    {
        if (mAction != null)
        {
            mAction(pTextId);
        }
    }

}

/*
 * Passes a received review status to the Action<int> in mAction; with no callback set, the status
 * is dropped.
 */
using UnityEngine;
using System;

[AddComponentMenuAttribute("FC/Handlers/ReviewStatusReceivedHandler")]
public class ReviewStatusReceivedHandler : BaseHandler<Action<int>>
{

    public void OnReviewStatusReceived(int status)
    {
        if (this.mAction != null)
        {
            mAction(status);
        }
    }

}

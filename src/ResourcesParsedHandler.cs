/*
 * Forwards the resources-parsed event to the callback in mAction, doing nothing when none is set.
 */
using UnityEngine;

public class ResourcesParsedHandler : BaseHandler<ResourcesParsedAction>
{
    public void OnResourcesParsed()
    {
        if (mAction != null)
        {
            mAction();   
        }
    }

}

/*
 * Passes the new tutorial stage to the callback in mAction; with none set, the change is ignored.
 */
using UnityEngine;

[AddComponentMenuAttribute("FC/Handlers/TutorialStageChangedHandler")]
public class TutorialStageChangedHandler : BaseHandler<TutorialStageChangedAction>
{
    public void OnTutorialStageChanged(TutorialStages stage)
    {
        if (mAction != null)
        {
            mAction(stage);
        }
    }
}

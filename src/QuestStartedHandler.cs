/*
 * Passes a started quest's id and type on; QuestController registers here.
 */
using System;
using Framework;

public class QuestStartedHandler : BaseHandler<Action<string, QuestType>>
{
	public void OnQuestStarted(string questId, QuestType questType)
	{
		if (mAction != null)
			mAction(questId, questType);
	}
}

/*
 * Passes a completed quest's id and type to the registered action, if any.
 */
using System;
using Framework;

public class QuestCompletedHandler : BaseHandler<Action<string, QuestType>>
{
	public void OnQuestCompleted(string questId, QuestType questType)
	{
		if (mAction != null)
			mAction(questId, questType);
	}
}

namespace Framework.PlayerQuests
{
	/// <summary>
	/// A quest the player has: its id and its data.
	/// </summary>
	public class PlayerQuestInfo
	{
		private string id;

		public PlayerQuestInfo(string pId)
		{
			id = pId;
		}

		public string getId()
		{
			return id;
		}

		public Quest getQuestData()
		{
			return GS.resourceParser.getQuest(id);
		}

		public QuestType getQuestType()
		{
			return getQuestData().getType();
		}
	}
}

namespace Framework.PlayerQuests
{
	/// <summary>
	/// Where a quest the player has stands; kept in the player's state as its int value.
	/// </summary>
	public enum PlayerQuestState
	{
		NotInQueue,
		Started,
		Completed
	}
}

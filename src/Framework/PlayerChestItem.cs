namespace Framework
{
	/// <summary>
	/// A chest kind the player holds; the count is kept in the player's state.
	/// </summary>
	public class PlayerChestItem
	{
		private string chestId;

		public PlayerChestItem(string pChestId)
		{
			chestId = pChestId;
		}

		public ChestData getData()
		{
			return GS.resourceParser.getChestData(chestId);
		}
	}
}

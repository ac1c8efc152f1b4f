/// <summary>
/// Another player of the game, and the gifts received from one.
/// </summary>
public class UserInfo
{
	public class GiftInfo
	{
		public string prefabId;
		public int count;
	}
}

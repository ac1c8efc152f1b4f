using Framework;

/// <summary>
/// What charging a collection gives: Count of silver or experience, or Count of the item or stuff ItemId.
/// </summary>
public class CollectionEffect
{
	public RewardType Type;
	public string ItemId;
	public int Count;
}

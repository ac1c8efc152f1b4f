/// <summary>
/// Pairs a reward itemId with a prob value, one NPC reward entry.
/// </summary>
public class NPCRewardData
{
	public string itemId;
	public float prob;
}

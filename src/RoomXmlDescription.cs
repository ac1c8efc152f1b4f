/// <summary>
/// A room from Data/Rooms.xml: name and description keys and what a search there gives.
/// </summary>
public class RoomXmlDescription
{
	private string name;
	private string description;
	private int rewardExp;
	private int rewardSilver;

	public RoomXmlDescription(string pName, string pDescription, int pRewardExp, int pRewardSilver)
	{
		name = pName;
		description = pDescription;
		rewardExp = pRewardExp;
		rewardSilver = pRewardSilver;
	}

	public string getNameLoc()
	{
		return Localizator.getText(name);
	}

	public string getDescriptionLoc()
	{
		return Localizator.getText(description);
	}

	public int getRewardExp()
	{
		return rewardExp;
	}

	public int getRewardSilver()
	{
		return rewardSilver;
	}
}

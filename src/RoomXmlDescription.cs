using System.Collections.Generic;

/// <summary>
/// A room from Data/Rooms.xml: name and description keys, what a search there gives, the energy entering takes and
/// the text ids of the things to find there.
/// </summary>
public class RoomXmlDescription
{
	private string name;
	private string description;
	private int rewardExp;
	private int rewardSilver;
	private int energy;
	private List<string> searchTextIds;

	public RoomXmlDescription(string pName, string pDescription, int pRewardExp, int pRewardSilver, int pEnergy, List<string> pSearchTextIds)
	{
		name = pName;
		description = pDescription;
		rewardExp = pRewardExp;
		rewardSilver = pRewardSilver;
		energy = pEnergy;
		searchTextIds = pSearchTextIds;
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

	public int getEnergy()
	{
		return energy;
	}

	public List<string> getSearchTextIds()
	{
		return searchTextIds;
	}
}

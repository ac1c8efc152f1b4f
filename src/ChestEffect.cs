using System.Collections.Generic;

/// <summary>
/// What a chest can drop: item i falls with probability getDropProb()[i] (0..1).
/// </summary>
public class ChestEffect
{
	private List<string> dropItems = new List<string>();
	private List<float> dropProb = new List<float>();

	public void addDrop(string itemId, float prob)
	{
		dropItems.Add(itemId);
		dropProb.Add(prob);
	}

	public int ItemsCount()
	{
		return dropItems.Count;
	}

	public List<string> getDropItems()
	{
		return dropItems;
	}

	public List<float> getDropProb()
	{
		return dropProb;
	}
}

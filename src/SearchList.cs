using UnityEngine;

/// <summary>
/// The list of things to find in a search room; each row is named by its text id.
/// </summary>
public class SearchList : Singleton<SearchList>
{
	public SpriteText[] rows;

	/// <summary>
	/// Where the row of that text id is, or the list's own position when no row has it.
	/// </summary>
	public Vector3 GetPositionOfSearchTextWithText(string textId)
	{
		foreach (SpriteText row in rows)
		{
			if (row && row.name == textId)
				return row.transform.position;
		}
		return transform.position;
	}
}

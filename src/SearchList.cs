using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The list of things to find in a search room; each row is named by its text id. By text (DayText, NightText) a row
/// shows the thing's name, by figure (DayFigure) its figure drawn from the thing's own sprite in the room. A struck row
/// shows its strike line.
/// </summary>
public class SearchList : Singleton<SearchList>
{
	public SpriteText[] rows;

	public void Fill(List<string> textIds, RoomModeState mode)
	{
		rows = new SpriteText[textIds.Count];
		for (int i = 0; i < textIds.Count; i++)
		{
			GameObject thing = GameObject.Find(textIds[i]);
			GameObject row = (GameObject)Instantiate(PrefabsHolder.GetSearchSpriteTextPrefab());
			row.name = textIds[i];
			row.transform.parent = transform;
			row.transform.localPosition = new Vector3(0f, -40f * i, 0f);
			rows[i] = row.GetComponent<SpriteText>();
			if (mode == RoomModeState.DayFigure)
			{
				Transform figure = row.transform.Find("figure");
				figure.GetComponent<SpriteBase>().SetTexture(thing.GetComponent<SpriteBase>().texture);
				figure.gameObject.SetActive(true);
			}
			else
				rows[i].Text = Localizator.getText(textIds[i]);
		}
	}

	/// <summary>
	/// Strikes the row of that text id, then tells every StrikeLineCompletedHandler.
	/// </summary>
	public void Strike(string textId)
	{
		foreach (SpriteText row in rows)
		{
			if (row.name == textId)
				row.transform.Find("strikeLine").gameObject.SetActive(true);
		}
		foreach (StrikeLineCompletedHandler handler in GS.FindObjs<StrikeLineCompletedHandler>())
			handler.OnStrikeLineCompleted(textId);
	}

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

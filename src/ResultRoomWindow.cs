using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The end of a search: found all or out of time, and the exp, silver and pieces won. OK runs the given action.
/// </summary>
public class ResultRoomWindow : MonoBehaviour
{
	public SpriteText resultText;
	public SpriteText expCountText;
	public SpriteText silverCountText;
	public SpriteText piecesText;
	public UIButton okButton;

	public void Setup(RoomResultState result, int exp, int silver, List<InventoryObjectInfo> pieces, Action okAction)
	{
		resultText.Text = Localizator.getText(result == RoomResultState.Success ? "ResultRoomSuccessText" : "ResultRoomFailText");
		expCountText.Text = exp.ToString();
		silverCountText.Text = silver.ToString();
		piecesText.Text = string.Join(", ", pieces.ConvertAll(piece => piece.getNameLoc()));
		okButton.SetValueChangedDelegate(button => okAction());
		GetComponent<UIPanel>().StartTransition("Bring In Forward");
	}
}

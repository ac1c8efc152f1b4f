using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a search room: the game is in search mode while it lasts. The things to find are the room's objects named by
/// the text ids its data lists; a tap takes one off the room and strikes its row of the SearchList, and a held search
/// tool, when used, is spent and points at one not yet found. The last row struck is a success that pays the room's
/// rewards; the timer's end is a fail. Either shows the result window, whose OK goes back to the main room. Leaving it
/// unfinished goes back to the main room with nothing won.
/// </summary>
public class SearchController : Singleton<SearchController>
{
	public UIButton[] toolButtons;

	private string roomId;
	private RoomModeState roomMode;
	private List<string> toFind;
	private Dictionary<string, GameObject> things = new Dictionary<string, GameObject>();
	private string pointed;
	private GameObject pointer;

	void Start()
	{
		Utility.sm(GameMode.Search);
		roomId = SearchRoomInfo.Instance.GetRoomId();
		roomMode = GS.currentEnterWindowInfo != null ? GS.currentEnterWindowInfo.RoomTimeMode : RoomModeState.DayText;
		toFind = new List<string>(GS.resourceParser.GetRoomXmlDescription(roomId).getSearchTextIds());
		foreach (string textId in toFind)
			things[textId] = GameObject.Find(textId);
		Singleton<SearchList>.GetSingleton().Fill(toFind, roomMode);
		this.SetTapAction(OnTap);
		foreach (UIButton tool in toolButtons)
			tool.SetValueChangedDelegate(OnTool);
		GetComponent<StrikeLineCompletedHandler>().RegisterAction(textId => {
			if (toFind.Count == 0)
				ShowResult(RoomResultState.Success);
		});
		GetComponent<SearchTimerCompletedHandler>().RegisterAction(() => ShowResult(RoomResultState.Fail));

		// The lessons are not timed; entering the living room starts its lesson, entering the butler's room the next.
		if (TutorialController.TutorialEnabled())
		{
			Singleton<SearchRoomTimer>.GetSingleton().DisableTimer();
			if (Stage == TutorialStages.WAIT_CLICK_ON_LIVING_ROOM)
				Tutorial.SetStage(TutorialStages.SHOW_PINCH_TUTORIAL_WINDOW);
			else if (Stage == TutorialStages.CLICK_ON_BUTLERS_ROOM)
				Tutorial.SetStage(TutorialStages.SEARCH_IN_BUTLERS_ROOM);
		}
	}

	private static TutorialController Tutorial
	{
		get { return Singleton<TutorialController>.GetSingleton(); }
	}

	private static TutorialStages Stage
	{
		get { return Tutorial.GetStage(); }
	}

	/// <summary>
	/// In the living room's lesson only what the stage asks for is found: the bear, then the thing the tool points at.
	/// </summary>
	private void OnTap(Vector2 pos)
	{
		string textId = Utility.MCObjName(pos);
		if (Utility.gm != GameMode.Search || Utility.ExistModalDialog || !toFind.Contains(textId))
			return;
		if (TutorialController.TutorialEnabled() && !(Stage == TutorialStages.SEARCH_IN_LIVINGROOM || Stage == TutorialStages.SEARCH_IN_BUTLERS_ROOM
			|| Stage == TutorialStages.CLICK_ON_BEAR && textId == "00003047" || Stage == TutorialStages.TOOL_CLICKED && textId == pointed))
			return;
		toFind.Remove(textId);
		Destroy(things[textId]);
		if (textId == pointed)
			Destroy(pointer);
		if (Stage == TutorialStages.CLICK_ON_BEAR)
		{
			Tutorial.DestroyAllArrows();
			Tutorial.SetStage(TutorialStages.SHOW_TUTORIAL5_WINDOW);
		}
		else if (Stage == TutorialStages.TOOL_CLICKED)
			Tutorial.SetStage(TutorialStages.SHOW_TUTORIAL6_WINDOW);
		Singleton<SearchList>.GetSingleton().Strike(textId);
	}

	/// <summary>
	/// The tool button is named by the tool's id. The lesson's tool is free; while a tool points, another is not used.
	/// </summary>
	private void OnTool(IUIObject button)
	{
		string toolId = ((Component)button).name;
		bool lesson = Stage == TutorialStages.CLICK_ON_TOOL;
		if (Utility.gm != GameMode.Search || Utility.ExistModalDialog || toFind.Count == 0 || pointer
			|| !lesson && (TutorialController.TutorialEnabled() || GS.Player.GetItemsCount(toolId) == 0))
			return;
		if (lesson)
		{
			Tutorial.DestroyAllArrows();
			Tutorial.SetStage(TutorialStages.TOOL_CLICKED);
		}
		else
		{
			GS.Player.ModifyInventoryItemCount(toolId, -1);
			LocalSaver.save();
		}
		pointed = toFind[0];
		pointer = Utility.CreateObject("Tutorial/LookHere", things[pointed].transform.position);
	}

	/// <summary>
	/// A success gives the room's exp and silver, as much room exp toward the room's level, and each piece that the
	/// room's drops in this light mode give by their probability; a fail gives nothing.
	/// </summary>
	private void ShowResult(RoomResultState result)
	{
		Singleton<SearchRoomTimer>.GetSingleton().DisableTimer();
		Utility.sm(GameMode.GameMenu);
		int exp = 0;
		int silver = 0;
		List<InventoryObjectInfo> pieces = new List<InventoryObjectInfo>();
		if (result == RoomResultState.Success)
		{
			exp = GamePlay.getRewardRoomExp(roomId);
			silver = GamePlay.getRewardRoomSilver(roomId);
			GS.Player.AddExp(exp);
			Game.getMonetaryManager().AddSilver(silver, false, false);
			PlayerRoomsAPI.addRoomExp(roomId, exp);
			foreach (InventoryObjectInfo drop in GamePlay.getDropObjectsForRoom(roomId, roomMode))
			{
				if (Random.value < drop.Probability)
				{
					pieces.Add(drop);
					Utility.EmitCollectionItem(drop.PrefabId, transform.position);
				}
			}
			LocalSaver.save();
		}
		GameObject window = (GameObject)Instantiate(PrefabsHolder.GetResultRoomWindowPrefab(), new Vector3(0f, 0f, -50f), Quaternion.identity);
		window.GetComponent<ResultRoomWindow>().Setup(result, exp, silver, pieces, BackToMainRoom);
	}

	/// <summary>
	/// Back from the living room's lesson comes Tutorial7, back from the butler's room the completed quest's icon.
	/// </summary>
	private void BackToMainRoom()
	{
		ExitSearchWithFail();
		if (Stage == TutorialStages.SEARCH_IN_LIVINGROOM)
			Tutorial.SetStage(TutorialStages.SHOW_TUTORIAL7_WINDOW);
		else if (Stage == TutorialStages.SEARCH_IN_BUTLERS_ROOM)
			Tutorial.SetStage(TutorialStages.SHOW_QUEST_COMPLETED_ICONS);
	}

	/// <summary>
	/// The search ends with the room, however it is left (also by the level-up window's plus energy).
	/// </summary>
	void OnDestroy()
	{
		Utility.sm(GameMode.Common);
	}

	/// <summary>
	/// Goes back to the main room with nothing more won.
	/// </summary>
	public void ExitSearchWithFail()
	{
		Application.LoadLevel(DeviceManager.isScreenHD() ? "MainRoomHD" : "MainRoom");
	}
}

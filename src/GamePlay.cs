using System.Collections.Generic;
using Framework;

/// <summary>
/// Game rules read from the data: what a room holds and gives, its light mode, what opening the portal or crypt takes.
/// </summary>
public static class GamePlay
{
	/// <summary>
	/// The collection items found in the room in that light mode (items marked Any are found in every mode).
	/// </summary>
	public static List<InventoryObjectInfo> getDropObjectsForRoom(string roomId, RoomModeState mode)
	{
		List<InventoryObjectInfo> drops = new List<InventoryObjectInfo>();
		foreach (InventoryObjectInfo info in GS.resourceParser.CollectionsItems)
		{
			if (info.RoomId == roomId && (info.RoomMode == mode || info.RoomMode == RoomModeState.Any || mode == RoomModeState.Any))
				drops.Add(info);
		}
		return drops;
	}

	public static int getRewardRoomExp(string roomId)
	{
		return GS.resourceParser.GetRoomXmlDescription(roomId).getRewardExp();
	}

	public static int getRewardRoomSilver(string roomId)
	{
		return GS.resourceParser.GetRoomXmlDescription(roomId).getRewardSilver();
	}

	/// <summary>
	/// One of the three light modes (DayText, DayFigure, NightText), at random.
	/// </summary>
	public static RoomModeState getRandomRoomTimeMode()
	{
		return (RoomModeState)UnityEngine.Random.Range(0, 3);
	}

	public static int getNeededStuffCountToOpenPortal(string stuffId)
	{
		return GS.resourceParser.getStuffData(stuffId).getPortalCount();
	}

	public static int getNeededStuffCountToOpenCript(string stuffId)
	{
		return GS.resourceParser.getStuffData(stuffId).getCriptCount();
	}
}

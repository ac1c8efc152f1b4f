/*
 * Supplies the portal room's fixed ids and counts and builds its EnterWindowInfo. It combines the
 * player's room record, its XML description and a drop list cached in droppedItems. Start picks a
 * random time mode. The drop list is fetched in Start once the user is initialised, otherwise on
 * the first getRoomInfo call, and is reused afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("FC/Rooms/Portal Room Controller")]
public class PortalRoomController : Singleton<PortalRoomController>
{
	/// <summary>
	/// Public, so a scene can override the default of r8.
	/// </summary>
	public string roomId = "r8";

	private RoomModeState roomMode;

	private List<InventoryObjectInfo> droppedItems;

	public PortalRoomController()
	{
	}

	public int getBuyRubyCount()
	{
		return 50;
	}

	public int getEnterRubyCount()
	{
		return 10;
	}

	public EnterWindowInfo getRoomInfo()
	{
		RoomInfo room = PlayerRoomsAPI.getRoom(this.roomId);
		RoomXmlDescription roomXmlDescription = GS.resourceParser.GetRoomXmlDescription(this.roomId);
		// Computed only when no list is cached yet, so repeated calls return the same drops.
		if (this.droppedItems == null)
		{
			this.droppedItems = GamePlay.getDropObjectsForRoom(this.roomId, this.roomMode);
		}
		// Progress is exp divided by 100 (250 exp gives 2.5), and the lock state passed is always
		// Unlocked.
		EnterWindowInfo enterWindowInfo = new EnterWindowInfo(this.roomId, room.getRoomLevel(), LockRoom.LockState.Unlocked, room.getRoomExp() / 100f, 0, GamePlay.getRewardRoomExp(this.roomId), GamePlay.getRewardRoomSilver(this.roomId), roomXmlDescription.getDescriptionLoc(), roomXmlDescription.getNameLoc(), this.roomMode, this.droppedItems, roomXmlDescription);
		return enterWindowInfo;
	}

	public string getRubyStuffId()
	{
		return "S00002714";
	}

	private void Start()
	{
		this.roomMode = GamePlay.getRandomRoomTimeMode();
		if (GS.userInitialized)
		{
			this.droppedItems = GamePlay.getDropObjectsForRoom(this.roomId, this.roomMode);
		}
	}
}

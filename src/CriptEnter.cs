/*
 * Builds the entry-window data for the room whose id is roomId. Start picks a random time mode,
 * and the drop list for that room and mode is cached and reused. The clock getters give the fixed
 * count and item id that the crypt panel grants when the crypt is opened.
 */
using UnityEngine;
using System.Collections.Generic;
using Framework;

public class CriptEnter : Singleton<CriptEnter>
{
    public string roomId = "r9";

    RoomModeState roomMode;
    List<InventoryObjectInfo> droppedItems;

    public EnterWindowInfo getRoomInfo()
    {
        RoomInfo room = PlayerRoomsAPI.getRoom(roomId);
        RoomXmlDescription description = GS.resourceParser.GetRoomXmlDescription(roomId);
        // Fills the drop list here when Start ran before the user was initialized, so it is
        // computed only once for the mode chosen in Start.
        if (droppedItems == null)
            droppedItems = GamePlay.getDropObjectsForRoom(roomId, roomMode);

        EnterWindowInfo win = new EnterWindowInfo(
            roomId,
            room.getRoomLevel(),
            LockRoom.LockState.Unlocked,
            room.getRoomExp() / 100.0f,
            0,
            GamePlay.getRewardRoomExp(roomId),
            GamePlay.getRewardRoomSilver(roomId),
            description.getDescriptionLoc(),
            description.getNameLoc(),
            roomMode,
            droppedItems,
            description);

        return win;
    }

    void Start()
    {
        roomMode = GamePlay.getRandomRoomTimeMode();
        if (GS.userInitialized)
        {
            droppedItems = GamePlay.getDropObjectsForRoom(roomId, roomMode);
        }
    }

    public int getEnterClockCount()
    {
        return 10;
    }

    public int getBuyClockCount()
    {
        return 50;
    }

    public string getClockStuffId()
    {
        return "CR005";
    }
}

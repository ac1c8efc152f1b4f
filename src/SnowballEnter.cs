/*
 * Singleton that supplies data for the snowball room's enter window. Start picks a lighting mode
 * that differs from the previous pick and, once the user is initialized, computes the drops.
 * getRoomInfo packs the room level, progress, rewards, localized texts, mode and drops into an
 * EnterWindowInfo. The enter and buy ball counts and the stuff id are fixed values.
 */
using UnityEngine;
using System.Collections.Generic;


public class SnowballEnter : Singleton<SnowballEnter>
{    
    public string roomId  = "r19";
    /// <summary>
    /// This field is static, so the last mode persists across instances. PickRoomMode compares each
    /// new draw against it.
    /// </summary>
    public static RoomModeState prevRoomMod = RoomModeState.DayText;
    private RoomModeState roomMode;

    private List<InventoryObjectInfo> droppedItems;
    
    public EnterWindowInfo getRoomInfo()
    {
        RoomInfo room = PlayerRoomsAPI.getRoom(roomId);
		RoomXmlDescription roomXmlDesc = GS.resourceParser.GetRoomXmlDescription (roomId);
        // The drops are computed here if Start ran before the user was initialized.
        if (droppedItems == null)
        {
            droppedItems = GamePlay.getDropObjectsForRoom(roomId, roomMode);
        }
        EnterWindowInfo enterInfo = new EnterWindowInfo(
            roomId, //roomId
            room.getRoomLevel(), //roomIntLvl
            LockRoom.LockState.Unlocked, //lockState
            room.getRoomExp() / 100f, //roomLVLProgress
            0, //newRoomObjCount_inXP
            GamePlay.getRewardRoomExp(roomId), //roomRewardExp
            GamePlay.getRewardRoomSilver(roomId), //roomRewardSilver
            roomXmlDesc.getDescriptionLoc(), //roomDescription 
            roomXmlDesc.getNameLoc(), //roomNameLoc 
            roomMode,//RoomModeOfLight lootValueMode
            droppedItems, //droppedItems
            roomXmlDesc);//xmlDesc
        return enterInfo;
    }

    // Use this for initialization
    void Start()
    {
        PickRoomMode();
        if (GS.userInitialized)
        {   
            droppedItems = GamePlay.getDropObjectsForRoom(roomId, roomMode);
        }
    }

    void PickRoomMode()
    {
        // The method draws again by recursion until the mode differs from the last one, so two
        // successive picks never share a mode.
        roomMode = GamePlay.getRandomRoomTimeMode();
        if (roomMode == prevRoomMod)
        {
            PickRoomMode();
        }
        else
        {
            prevRoomMod = roomMode;
        }
    }


    public int getEnterBallCount()
    {
        return 10;
    }

    public int getBuyBallCount()
    {
        return 50;
    }

	public string getBallStuffId()
	{
		return "NY001";
	}

}

/*
 * On Awake in any scene other than the four main-room variants, records the last room through
 * GS.SetLastRoom: the trimmed id of the scene's SearchRoomInfo, or an empty string when there is
 * none.
 */
using UnityEngine;

public class LastLevelWriter : MonoBehaviour
{
    public void Awake()
    {
        if (!Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD"
            , "MainRoomHD_OldGame", "MainRoom_OldGame"))
        {
            SearchRoomInfo searchRoomInfo = GS.FindObj<SearchRoomInfo>();
            if (searchRoomInfo)
            {
                GS.SetLastRoom(searchRoomInfo.id.Trim());
            }
            else
            {
                GS.SetLastRoom(string.Empty);
            }
        }
    }
}

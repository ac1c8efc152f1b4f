/*
 * Holds a room id set on the object; Instance finds and caches the scene's object the first time
 * it is read.
 */
using UnityEngine;

public class SearchRoomInfo : Singleton<SearchRoomInfo>
{
    private static SearchRoomInfo _inst;

    public static SearchRoomInfo Instance
    {
        get
        {
            if(!_inst)
                _inst = GS.FindObj<SearchRoomInfo>();
            return _inst;
        }
    }

    public string id;

    public string GetRoomId()
    {
       return id;
    }
}

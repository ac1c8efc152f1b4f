using System.Collections.Generic;

/// <summary>
/// Информация для окна Enter панели.
/// </summary>
public class EnterWindowInfo
{
	#region private vars
    /// <summary>
    /// Текущий уровень комнаты игрока.
    /// </summary>
    private RoomLevel mRoomLevel = RoomLevel.Beginner;
    #endregion

    #region constructors

    /// <summary>
    /// Leaves every field at its default; the room level stays Beginner.
    /// </summary>
    public EnterWindowInfo()
	{

    }
    /// <summary>
    /// Конструктор.
    /// </summary>
    public EnterWindowInfo(string roomId, RoomLevel roomLevel, LockRoom.LockState lockState,
                          float playerRoomProgress, int reqEnergy, int rewardExp, int rewardSilver,
                            string description, string roomName, RoomModeState timeMode,
                            List<InventoryObjectInfo> rewardItems, RoomXmlDescription xmlDescription)
    {
        RoomId = roomId;
        RoomLockState = lockState;
        
        this.PlayerRoomLevel = roomLevel;
        PlayerRoomProgress = playerRoomProgress;
        PlayerRequirementEnergyValue = reqEnergy;
        
        ResultExpValue = rewardExp;
        ResultMoneyValue = rewardSilver;
        RoomDescription = description;
        RoomName = roomName;
        RoomTimeMode = timeMode;
        YouCanFindObjects = rewardItems;
        XmlDescription = xmlDescription;
        // Constructed entries always start as not Match3; set IsMatch3 afterwards when needed.
        IsMatch3 = false;
    }
    #endregion

    #region public vars
    /// <summary>
    /// Id комнаты.
    /// </summary>
    public string RoomId
    {
        get;
        set;
    }

    public LockRoom.LockState RoomLockState
    {
        get;
        set;
    }

    /// <summary>
    /// Separate from RoomLockState and set by no constructor; callers fill it in themselves.
    /// </summary>
    public RoomIcon.LockState RLockState
    { 
        get;
        set; 
    }

    /// <summary>
    /// Backed by a field so its default is Beginner rather than the enum's first value.
    /// </summary>
    public RoomLevel PlayerRoomLevel
    {
        get
        {
            return mRoomLevel;
        }
        set
        {
            mRoomLevel = value;
        }
    }


    /// <summary>
    /// Player level progress in the room.
    /// </summary>
    public float PlayerRoomProgress
    {
        get;
        set;
    }

    /// <summary>
    /// Игровая энергия необходимая для входа в комнату.
    /// </summary>
    public int PlayerRequirementEnergyValue
    {
        get;
        set;
    }

    /// <summary>
    /// Опыт, получаемый в результате игры.
    /// </summary>
    public int ResultExpValue
    {
        get;
        set;
    }

    /// <summary>
    /// Деньги, полученные в результате игры.
    /// </summary>
    public int ResultMoneyValue
    {
        get;
        set;
    }

    /// <summary>
    /// Описание комнаты.
    /// </summary>
    public string RoomDescription
    {
        get;
        set;
    }

    /// <summary>
    /// Имя комнаты.
    /// </summary>
    public string RoomName
    {
        get;
        set;
    }

    /// <summary>
    /// Room game time mode.
    /// </summary>
    public RoomModeState RoomTimeMode
    {
        get;
        set;            
    } 

    public List<InventoryObjectInfo> YouCanFindObjects
    {
        get;
        set;
    }

    public RoomXmlDescription XmlDescription
    {
        get;
        set;
    }

    /// <summary>
    /// It Match3(game with exit button) or small timer game.
    /// </summary>
    public bool IsMatch3
    {
		get;
		set;
	}
    #endregion   

    #region functions
    /// <summary>
    /// Получить описание уровня комнаты.
    /// </summary>
    public string getRoomLevelLoc()
    {
        // Any level not listed falls back to the beginner text.
        switch (PlayerRoomLevel)
        {
            case RoomLevel.Beginner:
                return Localizator.getText("rl_beginner");
            case RoomLevel.Advanced:
                return Localizator.getText("rl_advanced");
            case RoomLevel.Detective:
                return Localizator.getText("rl_detective");
            case RoomLevel.Explorer:
                return Localizator.getText("rl_explorer");
            case RoomLevel.Hunter:
                return Localizator.getText("rl_hunter");
            default:
                return Localizator.getText("rl_beginner");
        }
    }

    #endregion
}

/// <summary>
/// Game-wide enumerations for language, game mode, inventory and store tabs, object camera, room
/// difficulty, mode and result, quest-list changes, save targets, tool effects, trophies, tutorial
/// arrows and the sequence of tutorial stages.
/// </summary>
public enum GameLanguage
{
    English,
    Russian
}

public enum GameMode
{
    Search,
    Common,
    GameMenu
}

public enum InventoryObjectType
{
    CollectionsItem,
    Bonuses,
    Items,
    ConsumableItems,
    Tools,
    QuestItem,
    Weapon,
    Monster
}

/// <summary>
/// InventoryTabType and StoreTabType list the same six tabs in the same order, so their underlying
/// values match one to one; keep the two in step if values are ever converted between them.
/// </summary>
public enum InventoryTabType
{
    EnergyTab,
    BonusesTab,
    ToolsTab,
    WeaponsTab,
    StuffTab,
    ChestTab
}

public enum ObjectCameraType
{
    PinchCamera,
    Default
}

public enum QuestListChangedAction
{
    Added,
    MarkAsCompletedButNotTaken,
    MarkedTaken,
    Removed
}

/// <summary>
/// Values start at 1, so default(RoomLevel) is 0 and names no member; an unset field is not
/// Beginner.
/// </summary>
public enum RoomLevel
{
    Beginner = 1,
    Advanced = 2,
    Detective = 3,
    Explorer = 4,
    Hunter = 5
}

public enum RoomModeState
{
    DayText,
    DayFigure,
    NightText,
    Any
}

public enum RoomResultState
{
    Success,
    Fail
}

public enum StoreTabType
{
    EnergyTab,
    BonusesTab,
    ToolsTab,
    WeaponsTab,
    StuffTab,
    ChestTab
}

public enum TYPE_SAVE
{
    PLAY_PREFS,
    STORAGE,
    SERIAL
}

public enum ToolsEffect
{
    Effect1,
    Effect2,
    Effect3,
    Effect4,
    Effect5,
    Effect6,
    Effect7,
    Effect8,
    Effect9
}

public enum TrophyType
{
    Money,
    Exp,
    CollectionItem
}

public enum TutorialArrowType
{
    VerticalTapHere,
    VerticalTapHere1,
    HorizontalTapHere1,
    HorizontalTapHere,
    VerticalLookHere,
    HorizontalLookHere
}

/// <summary>
/// Members take implicit values 0 to 34 in declaration order; TUTORIAL_COMPLETED is 30 and is
/// followed by stages 31 to 34, so completion is not the highest value, and inserting a member
/// shifts every later number.
/// </summary>
public enum TutorialStages
{
    SHOW_TUTORIAL1_WINDOW,
    SHOW_TUTORIAL2_WINDOW,
    CLICK_ON_CASTLE_1,
    WAIT_CLICK_ON_LIVING_ROOM,
    SHOW_PINCH_TUTORIAL_WINDOW,
    SHOW_TUTORIAL4_WINDOW,
    CLICK_ON_BEAR,
    SHOW_TUTORIAL5_WINDOW,
    CLICK_ON_TOOL,
    TOOL_CLICKED,
    SHOW_TUTORIAL6_WINDOW,
    SEARCH_IN_LIVINGROOM,
    SHOW_TUTORIAL7_WINDOW,
    CLICK_ON_GLOVE,
    CLICK_ON_INVENTORY,
    USE_ON_GLOVE,
    CLOSE_INVENTORY,
    SHOW_TUTORIAL8_WINDOW,
    SHOW_TUTORIAL9_WINDOW,
    KILL_MONSTER,
    CLICK_ON_QUEST_ICON,
    CLICK_ON_CASTLE_2,
    CLICK_ON_BUTLERS_ROOM,
    SEARCH_IN_BUTLERS_ROOM,
    SHOW_QUEST_COMPLETED_ICONS,
    SHOW_TUTORIAL10_WINDOW,
    SHOW_TUTORIAL11_WINDOW,
    CLICK_ON_BANK_ICON,
    SHOW_TUTORIAL12_WINDOW,
    SHOW_TUTORIAL13_WINDOW,
    TUTORIAL_COMPLETED,
    SHOW_TUTORIAL14_WINDOW,
    CLICK_ON_TREE,
    CLICK_ON_UPGRADE_BUTTON,
    SHOW_TUTORIAL15_WINDOW
}

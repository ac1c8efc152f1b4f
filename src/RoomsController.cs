/*
 * Scene controller for room locks and the single room-entry window. Instance finds the controller
 * lazily. Start loads the shared window prefab into a static once and sets every lock from
 * tutorial progress or the player's rooms. OpenEnterWindow and ExitEnterWindow pair up: opening
 * marks a dialog active and switches to menu mode. Closing restores the common mode only when the
 * dismiss transition ends, then runs an optional callback.
 */
using UnityEngine;
using System;

[AddComponentMenu("MysteryManor/Room Controller")]
public class RoomsController : MonoBehaviour
{
    public LockRoom[] lockRooms;
    public static GameObject enterWindowPrefab;

    bool enterWindowOpened;
    GameObject enterWindowInstance;

    private static RoomsController _inst;

    public float enterWindowTransitionTime = 0.3f;
    public Vector3 startEndEnterWindowScale = new Vector3(0.05f, 0.05f, 1.0f);

    public static RoomsController Instance
    {
        get
        {
            // Cached after the first lookup; searched again only if the cached object is missing
            // or destroyed, by Unity's null check.
            if (!_inst)
                _inst = GS.FindObj<RoomsController>();
            return _inst;
        }
    }

    void Start()
    {
        // Static, so the prefab is loaded once and shared by every controller in later scenes.
        if (!enterWindowPrefab)
            enterWindowPrefab = PrefabsHolder.GetEntryRoomWindowPrefab();
        // The rooms come with the castle's main window, made anew in each main room: their locks are set here.
        UpdateRoomsStates();
    }

    public void GameStarted()
    {
        for (int i = 0; i < lockRooms.Length; i++)
        {
            lockRooms[i].RegenerateRoomModeState();
        }
    }

    public int NumberUnlockedRooms
    {
        get
        {
            int count = 0;
            for (int i = 0; i < lockRooms.Length; i++)
            {
                // Counts only the locks in lockRooms, not every LockRoom in the scene that
                // UpdateRoomsStates finds.
                if (lockRooms[i].currentState == LockRoom.LockState.Unlocked)
                    count++;
            }
            return count;
        }
    }

    public void OpenEnterWindow(EnterWindowInfo enterInfo, int windowMode)
    {
        // Both the flag and the instance must be clear, so a call while a window is open or still
        // dismissing does nothing.
        if (!enterWindowOpened && !enterWindowInstance)
        {
            Utility.SetActiveDialog();
            enterWindowOpened = true;
            enterWindowInstance = (GameObject)Instantiate(enterWindowPrefab);
            enterWindowInstance.GetComponent<EnterRoomWindow>().Setup(enterInfo, windowMode);
            enterWindowInstance.GetComponent<UIPanel>().StartTransition("Bring In Forward");
            Utility.sm(GameMode.GameMenu);
        }
    }

    public void OpenEnterWindow(EnterWindowInfo enterInfo)
    {
        OpenEnterWindow(enterInfo, 0);
    }

    public void ExitEnterWindow()
    {
        ExitEnterWindow(null);
    }

    public void ExitEnterWindow(Action actionWhenCompleted)
    {
        if (enterWindowInstance)
        {
            // In the two main room scenes the dialog texture is moved to the main window instead
            // of the active dialog being disabled.
            if (Application.loadedLevelName != "MainRoomHD" && Application.loadedLevelName != "MainRoom")
                Utility.DisableActiveDialog();
            else
                Utility.MoveActiveDialogTextureMainWindow();

            enterWindowInstance.GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => {
                // The flag and instance are cleared only inside the transition callback, so a new
                // window cannot open until the old one is destroyed.
                enterWindowOpened = false;
                Utility.sm(GameMode.Common);
                Destroy(enterWindowInstance);
                enterWindowInstance = null;
                if (actionWhenCompleted != null)
                    actionWhenCompleted();
            });
            enterWindowInstance.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
        }
    }

    public void UpdateRoomsStates()
    {
        // In tutorial mode only room "r1" is open, and "r2" while the lesson points at it, whatever the player has saved.
        if (TutorialController.IsTutorialMode)
        {
            LockRoom[] rooms = GS.FindObjs<LockRoom>();
            for (int i = 0; i < rooms.Length; i++)
            {
                // && binds tighter than ||: r1 always unlocks, and r2 unlocks only at the
                // CLICK_ON_BUTLERS_ROOM stage.
                if (rooms[i].id == "r1" || rooms[i].id == "r2" && Singleton<TutorialController>.GetSingleton().GetStage() == TutorialStages.CLICK_ON_BUTLERS_ROOM)
                    rooms[i].Unlock();
                else
                    rooms[i].Lock();
            }
        }
        else
        {
            LockRoom[] rooms = GS.FindObjs<LockRoom>();
            for (int i = 0; i < rooms.Length; i++)
            {
                // With no player loaded, every lock is left as it was.
                if (GS.Player != null)
                {
                    // RoomCheck receives the loop index, so its result follows the order FindObjs
                    // returns; a room unlocks only if that check passes and the player owns it.
                    if (Singleton<OldNewRoomCheck>.GetSingleton().RoomCheck(i) && PlayerRoomsAPI.containRoom(rooms[i].id))
                        rooms[i].Unlock();
                    else
                        rooms[i].Lock();
                }
            }
        }
    }

    public void RegenerateRoomModes()
    {
        for (int i = 0; i < lockRooms.Length; i++)
        {
            // Same loop as GameStarted: each room in lockRooms regenerates its mode state.
            lockRooms[i].RegenerateRoomModeState();
        }
    }
}

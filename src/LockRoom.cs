using UnityEngine;

/// <summary>
/// A room in the castle's main window. Locked it shows lockView; unlocked, a tap on it opens the room's entry window
/// over the main window, in the light mode last drawn for it.
/// </summary>
public class LockRoom : MonoBehaviour
{
	public enum LockState
	{
		Locked,
		Unlocked
	}

	public string id;
	public LockState currentState = LockState.Locked;
	public GameObject lockView;

	private RoomModeState roomMode;

	void Awake()
	{
		roomMode = GamePlay.getRandomRoomTimeMode();
	}

	void OnEnable()
	{
		this.SafeTapReceiver().SetTapAction(OnTap);
	}

	public void Lock()
	{
		currentState = LockState.Locked;
		if (lockView)
			lockView.SetActive(true);
	}

	public void Unlock()
	{
		currentState = LockState.Unlocked;
		if (lockView)
			lockView.SetActive(false);
	}

	public void RegenerateRoomModeState()
	{
		roomMode = GamePlay.getRandomRoomTimeMode();
	}

	void OnTap(Vector2 pos)
	{
		MainWindow window = GetComponentInParent<MainWindow>();
		if (currentState == LockState.Unlocked && Utility.MCObjName(pos) == name && Utility.gm == GameMode.Common
			&& (!Utility.ExistActiveDialog || (window && window.IsOpen())) && !Utility.ExistModalDialog && RoomsController.Instance)
		{
			RoomsController.Instance.OpenEnterWindow(GetRoomInfo());
		}
	}

	EnterWindowInfo GetRoomInfo()
	{
		RoomInfo room = PlayerRoomsAPI.getRoom(id);
		RoomXmlDescription description = GS.resourceParser.GetRoomXmlDescription(id);
		EnterWindowInfo info = new EnterWindowInfo(id,
			room != null ? room.getRoomLevel() : RoomLevel.Beginner,
			currentState,
			room != null ? room.getRoomExp() / 100f : 0f,
			description.getEnergy(),
			GamePlay.getRewardRoomExp(id),
			GamePlay.getRewardRoomSilver(id),
			description.getDescriptionLoc(),
			description.getNameLoc(),
			roomMode,
			GamePlay.getDropObjectsForRoom(id, roomMode),
			description);
		info.RLockState = RoomIcon.LockState.Unlocked;
		return info;
	}
}

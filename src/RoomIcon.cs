/// <summary>
/// A room's icon on the entry window; its lock state is set by the window's opener.
/// </summary>
public class RoomIcon
{
	public enum LockState
	{
		Locked,
		Unlocked
	}
}

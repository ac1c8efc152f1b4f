using UnityEngine;

/// <summary>
/// A map room's entry window: shows the room's name, description, level, progress and rewards.
/// </summary>
public class EnterRoomWindow : MonoBehaviour
{
	public SpriteText roomNameText;
	public SpriteText roomDescriptionText;
	public SpriteText playerRoomLevelText;
	public UIProgressBar playerRoomProgressBar;
	public SpriteText rewardRoomExpCountText;
	public SpriteText rewardRoomSilverCountText;
	public SpriteText roomModeText;

	public void Setup(EnterWindowInfo info, int windowMode)
	{
		roomNameText.Text = info.RoomName;
		roomDescriptionText.Text = info.RoomDescription;
		playerRoomLevelText.Text = info.getRoomLevelLoc();
		playerRoomProgressBar.Value = info.PlayerRoomProgress;
		rewardRoomExpCountText.Text = info.ResultExpValue.ToString();
		rewardRoomSilverCountText.Text = info.ResultMoneyValue.ToString();
		roomModeText.Text = TextUtils.getTimeModeStringLoc(info.RoomTimeMode);
	}
}

using UnityEngine;

/// <summary>
/// A map room's entry window: shows the room's name, description, level, progress and rewards. Play takes the
/// room's energy and loads the room's scene ("r1", or "r1HD" on HD screens) in the room's light mode.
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
	public UIButton playButton;

	private EnterWindowInfo info;

	public void Setup(EnterWindowInfo info, int windowMode)
	{
		this.info = info;
		roomNameText.Text = info.RoomName;
		roomDescriptionText.Text = info.RoomDescription;
		playerRoomLevelText.Text = info.getRoomLevelLoc();
		playerRoomProgressBar.Value = info.PlayerRoomProgress;
		rewardRoomExpCountText.Text = info.ResultExpValue.ToString();
		rewardRoomSilverCountText.Text = info.ResultMoneyValue.ToString();
		roomModeText.Text = TextUtils.getTimeModeStringLoc(info.RoomTimeMode);
		playButton.SetValueChangedDelegate(OnPlay);
		TutorialStages stage = Singleton<TutorialController>.GetSingleton().GetStage();
		if (stage == TutorialStages.WAIT_CLICK_ON_LIVING_ROOM || stage == TutorialStages.CLICK_ON_BUTLERS_ROOM)
		{
			Singleton<TutorialController>.GetSingleton().DestroyAllArrows();
			Singleton<TutorialController>.GetSingleton().CreateVertArrowAsChildrenOfObject(transform,
				Singleton<TutorialController>.GetSingleton().GetVertArrowPositionOnEnterWindow());
		}
	}

	/// <summary>
	/// With too little energy the player is told so and may go to the store's energy offers instead.
	/// </summary>
	private void OnPlay(IUIObject button)
	{
		if (GS.Player.GetEnergy() < info.PlayerRequirementEnergyValue)
		{
			Utility.ShowUniversalDialog(string.Empty, Localizator.getText("NotEnoughEnergyText"), null,
				() => RoomsController.Instance.ExitEnterWindow(() => StoreInventoryController.Instance.ShowStoreWithTab(StoreTabType.EnergyTab)), null);
			return;
		}
		playButton.SetValueChangedDelegate(null);
		GS.Player.SetEnergy(GS.Player.GetEnergy() - info.PlayerRequirementEnergyValue);
		LocalSaver.save();
		GS.currentEnterWindowInfo = info;
		RoomsController.Instance.ExitEnterWindow(() => {
			Utility.DisableActiveDialog();
			Application.LoadLevel(DeviceManager.isScreenHD() ? info.RoomId + "HD" : info.RoomId);
		});
	}
}

/*
 * Drives whole game scenes through the test host and checks what a player sees in the main room:
 * the castle and its room entry window, the bank, the settings, the store, the wheel and the first
 * tutorial steps. Each test builds a fresh world through the MainRoom helper. It then presses
 * buttons or taps screen points and runs frames so the scene can react before asserting on objects
 * it finds. The two tests that keep a folder load the room twice from it, to check what a reload
 * brings back.
 */
using UnityEngine;
using Xunit;
using static TestWorld;

public class MainRoomTests
{
	/// <summary>
	/// Starts a fresh world, in the given folder when one is passed, and opens the main room with
	/// the throughLoader flag. One frame then runs so scene objects have started before a test
	/// looks them up.
	/// </summary>
	static void MainRoom(string folder = null, bool throughLoader = false)
	{
		TestWorld.Fresh(folder);
		TestWorld.MainRoom(throughLoader);
		EngineHost.RunFrames(1);
	}

	/// <summary>
	/// Projects a world point through the main camera and drops the depth, giving the screen
	/// position that the host's Tap takes.
	/// </summary>
	static Vector2 Screen(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		return new Vector2(p.x, p.y);
	}

	/// <summary>
	/// Finds the named child under a named top-level object. A missing parent makes GameObject.Find
	/// return null, so the call throws instead of returning a null button.
	/// </summary>
	static UIButton Button(string parent, string name)
	{
		return GameObject.Find(parent).transform.Find(name).GetComponent<UIButton>();
	}

	[Fact]
	public void TheCastlesRoomsOpenOverItsWindowAndClosingItFreesTheMap()
	{
		MainRoom();
		MainWindow window = Find<MainWindow>();
		TapOn(Find<CastleTap>());
		// The first lock room is the one asserted below to be the living room.
		TapOn(RoomsController.Instance.lockRooms[0]);
		EnterRoomWindow entry = Find<EnterRoomWindow>();
		Assert.Equal("Living room", entry.roomNameText.Text);

		// Closing plays out over frames, so two frames pass before the window is expected to be
		// gone and the main window to still sit at y 0.
		entry.GetComponentInChildren<ERWExitButton>().GetComponent<UIButton>().Press();
		EngineHost.RunFrames(2);
		Assert.Null(Find<EnterRoomWindow>());
		Assert.Equal(0f, window.transform.position.y);
		// Reopening proves the exit left the room tap working.
		TapOn(RoomsController.Instance.lockRooms[0]);
		Assert.NotNull(Find<EnterRoomWindow>());
		Find<EnterRoomWindow>().GetComponentInChildren<ERWExitButton>().GetComponent<UIButton>().Press();
		EngineHost.RunFrames(2);

		// No dialog may stay active after the main window closes, since an active dialog makes the
		// map ignore drags, as MapTests shows.
		window.closeButton.Press();
		Assert.False(Utility.ExistActiveDialog);
		Find<GUIController>().storeButton.Press();
		Assert.True(StoreInventoryController.Instance.IsVisible);
		StoreInventoryController.Instance.store.GetComponent<MStore>().closeButton.Press();
		EngineHost.RunFrames(2);
		// The same drag on a fresh map lands at 40,20, so the expected position shows that none of
		// the closed windows still holds input.
		EngineHost.Drag(new Vector2(412, 384), new Vector2(10, 5));
		EngineHost.RunFrames(3);
		Assert.Equal(new Vector3(40, 20, 0), Find<MoveMap>().transform.position);
		TapOn(Find<CastleTap>());
		Assert.Equal(0f, window.transform.position.y);
	}

	[Fact]
	public void TheSecretNameTurnsOnNoConsoleOutsideADevelopmentBuild()
	{
		MainRoom();
		// The name window is created straight from its resource rather than through a button, and
		// it gets a frame to start.
		SetNameWindow window = ((GameObject)Object.Instantiate(Resources.Load("Social/EnterNameWindow"))).GetComponent<SetNameWindow>();
		EngineHost.RunFrames(1);
		window.NameText.Text = "devconsole2000";
		window.closeBtn.Press();
		// The secret name leaves the console component disabled because this run is not a
		// development build.
		Assert.False(GameObject.Find("Console").GetComponent<ConsoleGui>().enabled);
	}

	[Fact]
	public void TheHudsBankButtonUnderTheTutorialsArrowOpensTheBank()
	{
		MainRoom(throughLoader: true);
		UIButton bank = Button("GUIController", "bankButton");
		Vector3 arrow = Find<TutorialController>().vClickOnBankArrowPosition;
		// The tutorial's stored arrow position must match the bank button's on x and y; z is not
		// compared.
		Assert.Equal(new Vector2(arrow.x, arrow.y), new Vector2(bank.transform.position.x, bank.transform.position.y));
		TapOn(bank);
		Assert.True(Singleton<BankController>.GetSingleton().IsVisible);
		Assert.NotNull(Find<BankPanel>());
	}

	[Fact]
	public void TheBanksOverlayTakesATapOnTheCastleBehindIt()
	{
		MainRoom(throughLoader: true);
		TapOn(Button("GUIController", "bankButton"));
		// With the bank shown, a tap on the castle must not reach it: the main window stays shut
		// and the bank stays visible.
		TapOn(Find<CastleTap>());
		Assert.False(Find<MainWindow>().IsOpen());
		Assert.True(Singleton<BankController>.GetSingleton().IsVisible);
	}

	[Fact]
	public void SoundTurnedOffInTheSettingsStaysOffInTheNextRun()
	{
		// The same folder serves both loads, so the second load reads what the first one saved.
		string folder = TestWorld.Fresh();
		MainRoom(folder);
		TapOn(Button("GUIController", "settingsButton"));
		SettingsWindow settings = Find<SettingsWindow>();
		// The sound toggle starts pressed, and one press flips it to released.
		Assert.Equal("Pressed", settings.soundToggle.StateName);
		settings.soundToggle.Press();
		settings.closeButton.Press();
		EngineHost.RunFrames(2);
		Assert.Null(Find<SettingsWindow>());
		Assert.False(Utility.ExistActiveDialog);

		MainRoom(folder);
		TapOn(Button("GUIController", "settingsButton"));
		// After the reload, sound keeps its released state, while music, never touched, is still
		// pressed.
		Assert.Equal("Released", Find<SettingsWindow>().soundToggle.StateName);
		Assert.Equal("Pressed", Find<SettingsWindow>().musicToggle.StateName);
	}

	[Fact]
	public void TheStoresToolsTabOpensTheToolPopup()
	{
		MainRoom();
		StoreInventoryController store = StoreInventoryController.Instance;
		store.storeButton.Press();
		EngineHost.RunFrames(2);
		MStore panel = store.store.GetComponent<MStore>();
		panel.toolsTab.Press();
		EngineHost.RunFrames(1);
		// The first button under the tools tab's panel is the one that opens the search tool
		// popup.
		UIButton tools = panel.toolsTab.panel.GetComponentInChildren<UIButton>();
		Assert.True(tools.gameObject.activeInHierarchy);
		TapOn(tools);
		Assert.NotNull(Find<StoreSearchToolPanel>());
	}

	[Fact]
	public void TheRoulettesHelpOpensOnceAndCloses()
	{
		MainRoom();
		GameObject.Find("RouletteButton").GetComponent<UIButton>().Press();
		EngineHost.RunFrames(1);
		TapOn(Find<RouletteController>().helpButton);
		// A second tap on help while it is open must not stack another window; Assert.Single
		// demands exactly one.
		TapOn(Find<RouletteController>().helpButton);
		HelpRoulette help = Assert.Single(Object.FindObjectsOfType<HelpRoulette>());
		help.CloseButton.Press();
		EngineHost.RunFrames(1);
		Assert.Null(Find<HelpRoulette>());
	}

	[Fact]
	public void TheWheelsTakeATapOnTheCastleBehindThemAndTheBankOverThemTakesItsOwn()
	{
		string folder = TestWorld.Fresh();
		MainRoom(folder, true);
		TapOn(Find<RouletteButton>());
		RouletteController wheel = Find<RouletteController>();
		TapOn(Find<CastleTap>());
		Assert.False(Find<MainWindow>().IsOpen());
		TapOn(wheel.helpButton);
		Assert.NotNull(Find<HelpRoulette>());
		Find<HelpRoulette>().CloseButton.Press();
		// Choosing the small silver option and starting ends with the bank panel open, which the
		// next tap closes.
		wheel.SmolSilverB.Press();
		wheel.startbutton.Press();
		EngineHost.RunFrames(2);
		TapOn(Find<BankPanel>().closeButton);
		Assert.False(Singleton<BankController>.GetSingleton().IsVisible);

		// Sets the daily counter one below the value computed from the current time and saves it,
		// so the reload from the same folder offers the daily bonus panel.
		GS.Player.State.counters["daily_date"] = (int)(GS.Player.CurTime / 86400) - 1;
		LocalSaver.save();
		MainRoom(folder);
		Find<DailyBonusPanel>().acceptButton.Press();
		EngineHost.RunFrames(2);
		Assert.NotNull(Find<RouletteDay>());
		// With the daily wheel up, a tap on the castle is again swallowed.
		TapOn(Find<CastleTap>());
		Assert.False(Find<MainWindow>().IsOpen());
	}

	[Fact]
	public void ANewPlayerFollowsTheArrowsThroughTheCastleToTheLivingRoom()
	{
		TestWorld.Fresh();
		// Loads the scene directly on a fresh world so the tutorial starts. Each 0.6 seconds of
		// run time lets a tutorial window appear before its OK is pressed.
		Application.LoadLevel("MainRoom");
		EngineHost.RunSeconds(0.6f);
		Object.FindObjectOfType<TutorialWindow>().okButton.Press();
		EngineHost.RunSeconds(0.6f);
		Object.FindObjectOfType<TutorialWindow>().okButton.Press();
		EngineHost.RunSeconds(0.6f);
		TutorialController tutorial = Find<TutorialController>();
		Assert.Equal(TutorialStages.CLICK_ON_CASTLE_1, tutorial.GetStage());

		// Taps the screen point under the arrow rather than the castle object, as a new player
		// would.
		EngineHost.Tap(Screen(Find<UpDownAnimatedArrow>().transform.position));
		EngineHost.RunSeconds(0.6f);
		Assert.Equal(TutorialStages.WAIT_CLICK_ON_LIVING_ROOM, tutorial.GetStage());
		UpDownAnimatedArrow arrow = Find<UpDownAnimatedArrow>();
		// After this step the arrow must point at the object named r1, the first lock room, which
		// must be unlocked.
		Assert.Equal("r1", Utility.MCObjName(Screen(arrow.transform.position)));
		Assert.Equal(LockRoom.LockState.Unlocked, RoomsController.Instance.lockRooms[0].currentState);
	}
}

/*
 * Tests the map's dragging and the castle's main window, along with the room, portal, crypt and
 * snowball entry panels. It also covers the scene changes of the wood gate and the time machine,
 * and the pause and quit controls inside a room. Each test starts from a fresh main room at a
 * chosen player level and adds the store and bank objects where it needs them. Item, quest and
 * gold amounts are set through the player APIs before a tap. The tests then check counts, panel
 * texts and the loaded level name, waiting with RunUntil where a scene change takes time.
 */
using System.Reflection;
using Framework.PlayerQuests;
using UnityEngine;
using Xunit;
using static TestWorld;

public class MapTests
{
	/// <summary>
	/// Presses a button inside a frame, where a tap on it happens in the game.
	/// </summary>
	class PressInFrame : MonoBehaviour
	{
		public UIButton button;

		/// <summary>
		/// Runs once: it presses inside the engine's update and then removes itself, so a button
		/// that changes the scene does so within a frame, as a real tap would.
		/// </summary>
		void Update()
		{
			button.Press();
			Destroy(this);
		}
	}

	/// <summary>
	/// The level is written after the room loads and before the one frame runs, so the level-gated
	/// objects are checked against it.
	/// </summary>
	static void MainRoom(int level = 1)
	{
		TestWorld.Fresh();
		TestWorld.MainRoom();
		GS.Player.State.level = level;
		EngineHost.RunFrames(1);
	}


	static void PressDuringFrame(UIButton button)
	{
		// A new object carries the one-shot presser. The frame that follows both presses the
		// button and lets its result take effect.
		new GameObject("press").AddComponent<PressInFrame>().button = button;
		EngineHost.RunFrames(1);
	}

	/// <summary>
	/// The bank the map asks whether it is open, with the store it registers with.
	/// </summary>
	static void AddBank()
	{
		new GameObject("StoreController").AddComponent<Brimeno.StoreController>();
		new GameObject("BankController").AddComponent<BankController>();
	}

	[Fact]
	public void ADragMovesTheMapWithinItsBoundsAndTheCastleOpensTheMainWindow()
	{
		MainRoom();
		AddBank();
		Transform map = Find<MoveMap>().transform;
		Transform mainWindow = Find<MainWindow>().transform;
		// The main window starts at a positive y, and opening it brings it down to 0.
		Assert.True(mainWindow.position.y > 0);

		// Starting from zero, a drag of 10 by 5 moves the map four times as far, to 40,20.
		EngineHost.Drag(new Vector2(412, 384), new Vector2(10, 5));
		EngineHost.RunFrames(3);
		Assert.Equal(new Vector3(40, 20, 0), map.position);
		EngineHost.Drag(new Vector2(412, 384), new Vector2(100, -100));
		EngineHost.RunFrames(3);
		// At the same ratio of four, the second drag would reach 440,-380. The expected 160,-337
		// is that point held inside the map's bounds.
		Assert.Equal(new Vector3(160, -337, 0), map.position);

		TapOn(Find<CastleTap>());
		Assert.Equal(0f, mainWindow.position.y);
		Assert.True(Utility.ExistActiveDialog);
	}

	[Fact]
	public void TheMapIgnoresDragsAndTheCastleWhileADialogIsOpenOrTheGameIsInAMenu()
	{
		MainRoom();
		AddBank();
		Transform map = Find<MoveMap>().transform;
		Transform mainWindow = Find<MainWindow>().transform;

		// With a dialog marked active, neither the drag nor the castle tap may act: the map stays
		// at zero and the main window stays up.
		Utility.SetActiveDialog();
		EngineHost.Drag(new Vector2(412, 384), new Vector2(10, 5));
		EngineHost.RunFrames(3);
		TapOn(Find<CastleTap>());
		Assert.Equal(Vector3.zero, map.position);
		Assert.True(mainWindow.position.y > 0);

		Utility.DisableActiveDialog();
		// Clearing the dialog is not enough, because in the game menu mode the castle still does
		// nothing.
		Utility.sm(GameMode.GameMenu);
		TapOn(Find<CastleTap>());
		Assert.True(mainWindow.position.y > 0);
	}

	[Fact]
	public void RoomsUnlockFromThePlayersRoomsAndTheEntryWindowOpensAndCloses()
	{
		MainRoom();
		// A fresh player has one unlocked room. Adding r2 only shows in the controller once the
		// scene reloads.
		Assert.Equal(1, RoomsController.Instance.NumberUnlockedRooms);
		PlayerRoomsAPI.addRoom("r2");
		Application.LoadLevel("MainRoom");
		EngineHost.RunFrames(2);
		RoomsController rooms = RoomsController.Instance;
		Assert.Equal(2, rooms.NumberUnlockedRooms);
		// The second room's lock view is hidden and the third's is shown, which matches two
		// unlocked rooms.
		Assert.False(rooms.lockRooms[1].lockView.activeSelf);
		Assert.True(rooms.lockRooms[2].lockView.activeSelf);

		TapOn(Find<CastleTap>());
		// A tap on the third room, still locked, opens no entry window.
		TapOn(rooms.lockRooms[2]);
		Assert.Null(Find<EnterRoomWindow>());
		TapOn(rooms.lockRooms[1]);
		EnterRoomWindow window = Find<EnterRoomWindow>();
		Assert.Equal("Butler's room", window.roomNameText.Text);
		// Opening an entry window switches the mode to the game menu.
		Assert.Equal("12", window.rewardRoomExpCountText.Text);
		Assert.Equal(GameMode.GameMenu, Utility.gm);

		window.GetComponentInChildren<ERWExitButton>().GetComponent<UIButton>().Press();
		// The exit button does not restore the common mode at once; the mode comes back two frames
		// later, with the window gone.
		Assert.Equal(GameMode.GameMenu, Utility.gm);
		EngineHost.RunFrames(2);
		Assert.Equal(GameMode.Common, Utility.gm);
		Assert.Null(Find<EnterRoomWindow>());
	}

	[Fact]
	public void OnlyOneEntryWindowOpensUntilTheLastHasClosed()
	{
		MainRoom();
		RoomsController rooms = RoomsController.Instance;
		// One info object is reused for every open, since only the number of windows is under
		// test.
		EnterWindowInfo info = new EnterWindowInfo();

		rooms.OpenEnterWindow(info);
		// The second open, made while a window is already shown, is ignored.
		rooms.OpenEnterWindow(info);
		Assert.Single(Object.FindObjectsOfType<EnterRoomWindow>());
		rooms.ExitEnterWindow();
		// An open called right after ExitEnterWindow, while the first window is still closing, is
		// dropped as well, so after two frames no window exists.
		rooms.OpenEnterWindow(info);
		EngineHost.RunFrames(2);
		Assert.Null(Find<EnterRoomWindow>());
		// Once the close has finished, opening works again.
		rooms.OpenEnterWindow(info);
		Assert.NotNull(Find<EnterRoomWindow>());
	}

	[Fact]
	public void ThePortalFollowsItsQuestAndOpensWithItsKeyItems()
	{
		MainRoom();
		MapPortal portal = Find<MapPortal>();
		// The broken portal appears as soon as quest G0300 is added, with no frame run in between.
		Assert.False(portal.brokenPortal.gameObject.activeSelf);
		PlayerQuestAPI.addQuest("G0300");
		Assert.True(portal.brokenPortal.gameObject.activeSelf);
		PlayerStuffAPI.addItem("S00002712", 1);
		PlayerStuffAPI.addItem("S00002713", 1);
		// Starting gold is 25, so the buy-all price of 10 leaves 15.
		Game.getMonetaryManager().AddGold(25, true);

		TapOn(portal.brokenPortal);
		PortalPanel panel = Find<PortalPanel>();
		// View 0's item is missing and view 2's is held, so their counts carry different colour
		// tags. The open button stays disabled while an item is missing.
		Assert.Equal("[#FF0000]0[#000000]/1", panel.stuffViews[0].stuffCountText.Text);
		Assert.Equal("[#000000]1[#000000]/1", panel.stuffViews[2].stuffCountText.Text);
		Assert.False(panel.openPortalButton.controlIsEnabled);

		panel.buyAllButton.Press();
		EngineHost.RunFrames(1);
		// The buy-all price, 10 gold, is offered through the action dialog, and only its OK pays
		// it.
		Assert.Equal("Buy all for 10 gold?", Find<ActionDialog>().dialogText.Text);
		Find<ActionDialog>().okButton.Press();
		EngineHost.RunFrames(1);
		Assert.Equal(15, Game.getMonetaryManager().TotalGold);
		Assert.Equal("[#000000]1[#000000]/1", panel.stuffViews[0].stuffCountText.Text);
		Assert.True(panel.openPortalButton.controlIsEnabled);

		panel.openPortalButton.Press();
		// A second of run time lets the opening finish before its results are checked.
		EngineHost.RunSeconds(1f);
		Assert.True(portal.openedPortal.gameObject.activeSelf);
		Assert.Equal(0, PlayerStuffAPI.getItemCount("S00002710"));
		Assert.Equal(10, PlayerStuffAPI.getItemCount("S00002714"));
		Assert.Equal(PlayerQuestState.Completed, PlayerQuestAPI.getQuestState("G0300"));
		Assert.Equal("r8", GameState.LastUnlockedRoomId);
		Assert.Null(Find<PortalPanel>());
		Assert.NotNull(Find<OpenPortalCongratulationsDialog>());
		Assert.True(Utility.ExistModalDialog);
	}

	[Fact]
	public void TheOpenedPortalLeadsIntoTheSorceressRoomForTenRubies()
	{
		MainRoom();
		// The quest is added and completed so the portal is already open, and 12 rubies are held
		// against the 10 required.
		PlayerQuestAPI.addQuest("G0300");
		PlayerQuestAPI.setQuestCompleted("G0300");
		PlayerStuffAPI.addItem("S00002714", 12);

		TapOn(Find<MapPortal>().openedPortal);
		EnterPortalRoomPanel panel = Find<EnterPortalRoomPanel>();
		// Tapping the open portal already adds r8 to the player's rooms.
		Assert.True(PlayerRoomsAPI.containRoom("r8"));
		Assert.Equal("Sorceress room", panel.roomNameText.Text);
		Assert.Equal("400", panel.rewardRoomSilverCountText.Text);
		Assert.Equal("12/10", panel.reqCountText.Text);
		Assert.Equal("Search", panel.searchButton.Text);

		panel.searchButton.Press();
		// The search takes the 10 required rubies, leaving 2 of the 12, and stores r8 in the
		// shared entry info.
		Assert.Equal(2, PlayerStuffAPI.getItemCount("S00002714"));
		Assert.Equal("r8", GS.currentEnterWindowInfo.RoomId);
		// The scene change gets up to three seconds of run time.
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "SorceressRoom", 3f));
	}

	[Fact]
	public void WithTooFewRubiesTheSearchButtonBuysFiftyFirst()
	{
		MainRoom();
		PlayerQuestAPI.addQuest("G0300");
		PlayerQuestAPI.setQuestCompleted("G0300");
		// With no rubies held and 30 gold, the button turns to buy and search.
		Game.getMonetaryManager().AddGold(30, true);

		TapOn(Find<MapPortal>().openedPortal);
		EnterPortalRoomPanel panel = Find<EnterPortalRoomPanel>();
		Assert.Equal("Buy and search", panel.searchButton.Text);
		panel.searchButton.Press();
		UniversalDialog offer = Find<UniversalDialog>();
		Assert.Equal("Buy 50 Ruby for 30 gold?", offer.dialogMessageText.Text);
		offer.positiveButton.Press();
		EngineHost.RunFrames(1);
		Assert.Equal(0, Game.getMonetaryManager().TotalGold);
		// Buying 50 rubies for 30 gold empties the gold, and the search then spends 10, leaving
		// 40.
		Assert.Equal(40, PlayerStuffAPI.getItemCount("S00002714"));
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "SorceressRoom", 3f));
	}

	[Fact]
	public void TheCryptOpensWithItsItemsAndLeadsIntoItsRoomForTenClocks()
	{
		MainRoom();
		MapCript cript = Find<MapCript>();
		PlayerQuestAPI.addQuest("G0500");
		foreach (string id in new[] { "CR001", "CR002", "CR003" })
			PlayerStuffAPI.addItem(id, 1);
		// 8 gold covers the 5-gold buy of the missing fourth item and leaves 3.
		Game.getMonetaryManager().AddGold(8, true);

		TapOn(cript.brokenCript);
		CriptPanel panel = Find<CriptPanel>();
		Assert.Equal("5", panel.stuffViews[3].buyStuffButton.Text);
		Assert.False(panel.openCriptButton.controlIsEnabled);
		panel.stuffViews[3].buyStuffButton.Press();
		Find<UniversalDialog>().positiveButton.Press();
		EngineHost.RunFrames(1);
		Assert.Equal(3, Game.getMonetaryManager().TotalGold);
		Assert.Equal("[#000000]1[#000000]/1", panel.stuffViews[3].stuffCountText.Text);
		Assert.True(panel.openCriptButton.controlIsEnabled);

		panel.openCriptButton.Press();
		EngineHost.RunSeconds(1f);
		Assert.True(cript.openedCript.gameObject.activeSelf);
		Assert.Equal(10, PlayerStuffAPI.getItemCount("CR005"));
		Assert.Equal("r9", GameState.LastUnlockedRoomId);
		// The crypt reuses the portal's congratulations dialog, and closing it clears the modal
		// flag before the crypt is entered.
		Find<OpenPortalCongratulationsDialog>().closeButton.Press();
		EngineHost.RunFrames(1);
		Assert.False(Utility.ExistModalDialog);

		TapOn(cript.openedCript);
		EnterCriptPanel enter = Find<EnterCriptPanel>();
		// The enter panel shows 10 of 10 clocks, and the search spends all of them.
		Assert.Equal("10/10", enter.reqCountText.Text);
		enter.searchButton.Press();
		Assert.Equal(0, PlayerStuffAPI.getItemCount("CR005"));
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "Cript", 3f));
	}

	[Fact]
	public void TheCryptsBuyAllOffersAndChargesItsMissingItemsInGold()
	{
		MainRoom();
		PlayerQuestAPI.addQuest("G0500");
		PlayerStuffAPI.addItem("CR001", 1);
		PlayerStuffAPI.addItem("CR002", 1);
		// Two items are held and 12 gold is given; buy all costs 10 and leaves 2.
		Game.getMonetaryManager().AddGold(12, true);

		TapOn(Find<MapCript>().brokenCript);
		Find<CriptPanel>().buyAllButton.Press();
		EngineHost.RunFrames(1);
		Assert.Equal("Buy all for 10 gold?", Find<ActionDialog>().dialogText.Text);
		Find<ActionDialog>().okButton.Press();
		EngineHost.RunFrames(1);
		Assert.Equal(2, Game.getMonetaryManager().TotalGold);
		Assert.True(Find<CriptPanel>().openCriptButton.controlIsEnabled);
	}

	[Fact]
	public void FromLevelThreeTheSnowballLeadsToTheNorthPoleInANewLightMode()
	{
		// The remembered room mode is set before the room loads. Entering must pick a different
		// mode and store that mode back into prevRoomMod, as the two asserts after the search
		// show.
		SnowballEnter.prevRoomMod = RoomModeState.DayFigure;
		MainRoom(3);
		PlayerStuffAPI.addItem("NY001", 10);

		TapOn(Find<SnowballController>());
		EnterSnowboll panel = Find<EnterSnowboll>();
		Assert.True(PlayerRoomsAPI.containRoom("r19"));
		Assert.Equal("10/10", panel.reqCountText.Text);
		Assert.NotEqual("Shadow", panel.roomModeText.Text);

		panel.searchButton.Press();
		Assert.Equal(0, PlayerStuffAPI.getItemCount("NY001"));
		Assert.NotEqual(RoomModeState.DayFigure, GS.currentEnterWindowInfo.RoomTimeMode);
		Assert.Equal(SnowballEnter.prevRoomMod, GS.currentEnterWindowInfo.RoomTimeMode);
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "NorthPole", 3f));
	}

	[Fact]
	public void BelowLevelThreeTheSnowballAndTheTimeMachineStayHidden()
	{
		// At level 2 neither object is found, while the level 3 tests find them.
		MainRoom(2);
		Assert.Null(Find<SnowballController>());
		Assert.Null(Find<GameTimeMod>());
	}

	[Fact]
	public void TheWoodGateGoesToTheEnergyWoodAndBackStoppingAndStartingTheEnergyTimer()
	{
		MainRoom();
		// Energy at 5 of 50 is below the cap, so the energy timer runs. After 1.1 seconds the
		// counter's delta is set to 0.995, close to a full point.
		GS.Player.State.maxEnergy = 50;
		GS.Player.SetEnergy(5);
		EnergyCounter counter = Find<EnergyCounter>();
		EngineHost.RunSeconds(1.1f);
		counter.DeltaEnergy = 0.995f;

		Find<WoodGateScr>().StartGateBtn.Press();
		EngineHost.RunFrames(1);
		WoodGateWindow window = Find<WoodGateWindow>();
		Assert.Equal("Enter the energy wood?", window.windowText.Text);
		// Pressing OK inside a frame lets the scene change land within that frame, so the level
		// name can be checked right after.
		PressDuringFrame(window.okButton);
		Assert.Equal("EnergyWood", Application.loadedLevelName);
		EngineHost.RunSeconds(4f);
		// Four seconds in the wood leave energy at 5, because the timer is stopped there even with
		// a nearly full delta.
		Assert.Equal(5, GS.Player.GetEnergy());

		Find<WoodGateScr>().StartGateBtn.Press();
		EngineHost.RunFrames(1);
		Assert.Equal("Leave the energy wood?", Find<WoodGateWindow>().windowText.Text);
		PressDuringFrame(Find<WoodGateWindow>().okButton);
		Assert.Equal("MainRoom", Application.loadedLevelName);
		EngineHost.RunSeconds(2f);
		// Back in the main room, two seconds are enough for the sixth point, which shows that the
		// timer restarted.
		Assert.Equal(6, GS.Player.GetEnergy());
	}

	[Fact]
	public void TheTimeMachineTravelsToTheOldGamesMainRoomAndBack()
	{
		MainRoom(3);
		GameTimeMod machine = Find<GameTimeMod>();
		// In the present, the machine offers the past.
		Assert.Equal("Past", machine.Mode.Text);

		machine.TimeMachineButton.Press();
		// A press moves the animated button to state 2, and the window only appears after that
		// animation, hence the 1.1 seconds.
		Assert.Equal(2, machine.AnimationButton.stateIndex);
		EngineHost.RunSeconds(1.1f);
		TimeMachineWindow window = Find<TimeMachineWindow>();
		Assert.Equal("Travel to the past?", window.windowText.Text);
		window.okButton.Press();
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainRoom_OldGame", 3f));
		// The controller singleton outlives the scene change and records the old game mode.
		Assert.Equal(TimeMachineMod.OldGame, Singleton<TimeMachineController>.GetSingleton().timeMachineModState);

		EngineHost.RunFrames(1);
		Assert.Equal("Present", Find<GameTimeMod>().Mode.Text);
		Find<GameTimeMod>().TimeMachineButton.Press();
		// In the past, two presses half a second apart still yield a single window.
		EngineHost.RunSeconds(0.5f);
		Find<GameTimeMod>().TimeMachineButton.Press();
		EngineHost.RunSeconds(1.1f);
		Assert.Single(Object.FindObjectsOfType<TimeMachineWindow>());
		Assert.Equal("Return to the present?", Find<TimeMachineWindow>().windowText.Text);
		Find<TimeMachineWindow>().okButton.Press();
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainRoom", 3f));
		Assert.Equal(TimeMachineMod.NewGame, Singleton<TimeMachineController>.GetSingleton().timeMachineModState);
		EngineHost.RunFrames(1);
		Assert.Equal("Past", Find<GameTimeMod>().Mode.Text);
	}

	[Fact]
	public void InTheOldGamesMainRoomAnEntryWindowOpensOverTheMapAndClosingItFreesTheMap()
	{
		MainRoom();
		// The old game's main room has no main window, so entry windows open straight over the
		// map.
		Application.LoadLevel("MainRoom_OldGame");
		EngineHost.RunFrames(2);
		Assert.Null(Find<MainWindow>());
		Transform map = Find<MoveMap>().transform;

		TapOn(RoomsController.Instance.lockRooms[0]);
		EnterRoomWindow entry = Find<EnterRoomWindow>();
		Assert.Equal("Living room", entry.roomNameText.Text);
		EngineHost.Drag(new Vector2(412, 384), new Vector2(10, 5));
		EngineHost.RunFrames(3);
		// While the entry window is up, a drag leaves the map at zero. Once it closes with no
		// dialog left, the same drag moves the map to 40,20.
		Assert.Equal(Vector3.zero, map.position);
		entry.GetComponentInChildren<ERWExitButton>().GetComponent<UIButton>().Press();
		EngineHost.RunFrames(2);
		Assert.Null(Find<EnterRoomWindow>());
		Assert.False(Utility.ExistActiveDialog);
		EngineHost.Drag(new Vector2(412, 384), new Vector2(10, 5));
		EngineHost.RunFrames(3);
		Assert.Equal(new Vector3(40, 20, 0), map.position);
	}

	[Fact]
	public void WithAQuestUnderWayEachRoomOfTheOldGamesMapOpensItsEntryWindow()
	{
		MainRoom();
		PlayerQuestAPI.addQuest("G0300");
		// Rooms r2 to r7 are added so the lock rooms beyond the first are unlocked before the old
		// map loads.
		for (int i = 2; i <= 7; i++)
			PlayerRoomsAPI.addRoom("r" + i);
		Application.LoadLevel("MainRoom_OldGame");
		EngineHost.RunFrames(2);
		// The quest added above turns on the quest icon.
		Assert.True(Find<QuestController>().questIcon.gameObject.activeSelf);

		foreach (LockRoom room in RoomsController.Instance.lockRooms)
		{
			TapOn(room);
			// Each window's title must equal the name the resource parser gives for that room's
			// id.
			Assert.Equal(GS.resourceParser.GetRoomXmlDescription(room.id).getNameLoc(), Find<EnterRoomWindow>().roomNameText.Text);
			Find<EnterRoomWindow>().GetComponentInChildren<ERWExitButton>().GetComponent<UIButton>().Press();
			EngineHost.RunFrames(2);
		}
	}

	[Fact]
	public void InARoomThePauseButtonPausesAndTheQuitButtonAsksThenLeaves()
	{
		MainRoom();
		// A new entry info is set because the room scene is loaded directly, with no entry panel
		// to fill one in.
		GS.currentEnterWindowInfo = new EnterWindowInfo();
		Application.LoadLevel("SorceressRoom");
		EngineHost.RunFrames(1);
		Assert.Equal(GameMode.Search, Utility.gm);

		PauseButton pause = Find<PauseButton>();
		pause.GetComponent<UIButton>().Press();
		// The pause window needs 0.3 seconds to appear. A second press removes it within a frame
		// and clears paused.
		EngineHost.RunSeconds(0.3f);
		Assert.NotNull(Find<PauseWindow>());
		pause.GetComponent<UIButton>().Press();
		EngineHost.RunFrames(1);
		Assert.Null(Find<PauseWindow>());
		Assert.False(pause.paused);

		Find<QuitRoomButton>().GetComponent<UIButton>().Press();
		UniversalDialog ask = Find<UniversalDialog>();
		Assert.Equal("Leave the room? The search will be lost.", ask.dialogMessageText.Text);
		float left = Find<SearchRoomTimer>().timeLeft;
		EngineHost.RunSeconds(1f);
		// While the quit question is open, a second of run time leaves the search timer unchanged.
		Assert.Equal(left, Find<SearchRoomTimer>().timeLeft);
		ask.positiveButton.Press();
		EngineHost.RunFrames(1);
		Assert.Equal("MainRoom", Application.loadedLevelName);
		// Leaving returns to the main room in common mode with no modal dialog left.
		Assert.Equal(GameMode.Common, Utility.gm);
		Assert.False(Utility.ExistModalDialog);
	}

	[Fact]
	public void InAMatchThreeRoomTheQuitButtonLeavesNothingDimmedOrDead()
	{
		MainRoom();
		GS.currentEnterWindowInfo = new EnterWindowInfo();
		// In a match-three room the quit button leaves at once, with no question, no modal dialog
		// and no dimming texture clone remaining.
		GS.currentEnterWindowInfo.IsMatch3 = true;
		Application.LoadLevel("SorceressRoom");
		EngineHost.RunFrames(1);

		Find<QuitRoomButton>().GetComponent<UIButton>().Press();
		EngineHost.RunFrames(1);
		Assert.False(Utility.ExistModalDialog);
		Assert.Null(GameObject.Find("DarkTexture(Clone)"));

		// Clearing the flag in the same scene brings the question back, so the flag is read when
		// the button is pressed.
		GS.currentEnterWindowInfo.IsMatch3 = false;
		Find<QuitRoomButton>().GetComponent<UIButton>().Press();
		Assert.Equal("Leave the room? The search will be lost.", Find<UniversalDialog>().dialogMessageText.Text);
	}

	[Fact]
	public void TheBackKeyInTheMainRoomOpensTheQuitWindow()
	{
		MainRoom();
		new GameObject("SystemButtonController").AddComponent<SystemButtonController>();

		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.RunFrames(2);
		// Escape opens exactly one quit window. Resume closes it and leaves no active dialog, so a
		// second Escape opens it again.
		Assert.Single(Object.FindObjectsOfType<QuitWindowPanel>());
		Find<QuitWindowPanel>().resumeButton.Press();
		EngineHost.RunFrames(1);
		Assert.Null(Find<QuitWindowPanel>());
		Assert.False(Utility.ExistActiveDialog);

		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.RunFrames(2);
		Find<QuitWindowPanel>().quitButton.Press();
		// Quit is seen through the host's QuitRequested flag.
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void ARoomSceneRecordsItselfAsTheLastRoom()
	{
		MainRoom();
		Application.LoadLevel("Cript");
		// Loading a room scene records its room id in GS.LastRoom at once, with no frame run.
		Assert.Equal("r9", GS.LastRoom);
		Application.LoadLevel("EnergyWood");
		Assert.Equal("", GS.LastRoom);
	}
}

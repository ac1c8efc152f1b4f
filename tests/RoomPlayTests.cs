/*
 * Plays the search rooms end to end from the main room: the castle, a room's entry window, the
 * room scene with its search list, tools, timer and pause, and the result window that leads back.
 * OpenEntryWindow and Play reach a room the way the main room offers it. Thing finds a thing still
 * in the scene, and Struck reads its list row. BackToTheMainRoom closes the result window and
 * waits for the main room. Costs and rewards are checked on the player that LocalSaver loads after
 * the return.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static TestWorld;

public class RoomPlayTests
{
	/// <summary>
	/// Opens the room's entry window the way the main room offers it: the castle, then the room in its main window.
	/// </summary>
	static EnterRoomWindow OpenEntryWindow(string roomId, RoomModeState? mode = null)
	{
		TapOn(Find<CastleTap>());
		LockRoom room = Object.FindObjectsOfType<LockRoom>().Single(r => r.id == roomId);
		// roomMode is private, so a given mode is set by reflection before the tap that opens the
		// window with it.
		if (mode != null)
			typeof(LockRoom).GetField("roomMode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(room, mode.Value);
		TapOn(room);
		return Find<EnterRoomWindow>();
	}

	/// <summary>
	/// Play in the room's entry window (in that light mode when one is given), until the room's scene has loaded.
	/// </summary>
	static void Play(string roomId, RoomModeState? mode = null)
	{
		TapOn(OpenEntryWindow(roomId, mode).playButton);
		// The room must load within three seconds, and one more frame lets its scene start.
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == roomId, 3f));
		EngineHost.RunFrames(1);
	}

	/// <summary>
	/// The room's thing of that text id (its list row has the same name but no collider).
	/// </summary>
	static BoxCollider Thing(string textId)
	{
		// List rows share the name but have no collider, so only the thing matches. A found thing
		// is removed, and then this returns null.
		return Object.FindObjectsOfType<BoxCollider>().SingleOrDefault(c => c.name == textId);
	}

	static bool Struck(string textId)
	{
		// Single fails unless exactly one row has that name.
		return Find<SearchList>().rows.Single(row => row.name == textId).transform.Find("strikeLine").gameObject.activeSelf;
	}

	static void BackToTheMainRoom()
	{
		Find<ResultRoomWindow>().okButton.Press();
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainRoom", 3f));
	}

	static TutorialWindow Window(string text)
	{
		TutorialWindow window = Find<TutorialWindow>();
		Assert.Equal(Localizator.getText(text), window.tutorialText.Text);
		return window;
	}

	[Fact]
	public void ARoomSearchedToTheEndPaysItsRewardsAndAHeldToolPointsTheWay()
	{
		TestWorld.Fresh();
		TestWorld.MainRoom();
		// Probability 1 makes the I0101 drop certain, so the piece shows in the result and one is
		// saved.
		GS.resourceParser.GetObjectInfoForPrefabId("I0101").Probability = 1f;
		GS.Player.AddInventoryItem("T0001");
		int silver = Game.getMonetaryManager().TotalSilver;
		int energy = GS.Player.GetEnergy();

		Play("r1");
		// Entering costs 5 energy.
		Assert.Equal(energy - 5, GS.Player.GetEnergy());
		Assert.Equal(GameMode.Search, Utility.gm);
		string[] ids = { "00003047", "00003048", "00003049" };
		SearchList list = Find<SearchList>();
		Assert.Equal(ids, list.rows.Select(row => row.name));
		// The mode picked for the room may show a figure instead of the name, so the first row is
		// checked for either case.
		bool byFigure = GS.currentEnterWindowInfo.RoomTimeMode == RoomModeState.DayFigure;
		Assert.Equal(byFigure ? "" : "Teddy bear", list.rows[0].Text);
		Assert.Equal(byFigure, list.rows[0].transform.Find("figure").gameObject.activeSelf);

		// T0008 shows no arrow. T0001 is used up and puts the arrow on the first thing in the
		// list.
		GameObject.Find("T0008").GetComponent<UIButton>().Press();
		Assert.Null(Find<UpDownAnimatedArrow>());
		GameObject.Find("T0001").GetComponent<UIButton>().Press();
		Assert.Equal(0, GS.Player.GetItemsCount("T0001"));
		Assert.Equal(Thing(ids[0]).transform.position, Find<UpDownAnimatedArrow>().transform.position);

		foreach (string id in ids)
		{
			TapOn(Thing(id));
			Assert.Null(Thing(id));
			Assert.True(Struck(id));
		}
		Assert.Null(Find<UpDownAnimatedArrow>());
		ResultRoomWindow result = Find<ResultRoomWindow>();
		Assert.Equal("You found everything!", result.resultText.Text);
		// Finding all three things pays 10 experience and 100 silver, which show in the window and
		// again in the save.
		Assert.Equal("10", result.expCountText.Text);
		Assert.Equal("100", result.silverCountText.Text);
		Assert.Equal("Helmet", result.piecesText.Text);

		BackToTheMainRoom();
		Player saved = LocalSaver.load();
		Assert.Equal(10, saved.GetExp());
		Assert.Equal(silver + 100, saved.getMonetaryManager().TotalSilver);
		Assert.Equal(1, saved.GetItemsCount("I0101"));
		Assert.Equal(energy - 5, saved.GetEnergy());
		Assert.Equal(10, PlayerRoomsAPI.getRoom("r1").getRoomExp());
		Assert.Equal(GameMode.Common, Utility.gm);
	}

	[Fact]
	public void InAFigureRoomEachRowShowsItsOwnThingsFigure()
	{
		TestWorld.Fresh();
		TestWorld.MainRoom();

		Play("r1", RoomModeState.DayFigure);
		foreach (SpriteText row in Find<SearchList>().rows)
		{
			SpriteBase figure = row.transform.Find("figure").GetComponent<SpriteBase>();
			Assert.NotNull(figure.texture);
			Assert.Same(Thing(row.name).GetComponent<SpriteBase>().texture, figure.texture);
		}
	}

	[Fact]
	public void ARoomWhoseTimeRunsOutFailsAndGivesNothing()
	{
		TestWorld.Fresh();
		TestWorld.MainRoom();
		// r2 is added and the main room reloaded, so the castle offers the new room.
		PlayerRoomsAPI.addRoom("r2");
		Application.LoadLevel("MainRoom");
		EngineHost.RunFrames(2);
		int silver = Game.getMonetaryManager().TotalSilver;

		Play("r2");
		// Energy is read after entering, so the checks below show no refund as well as no reward.
		int energy = GS.Player.GetEnergy();
		TapOn(Thing("00003050"));
		// With half a second left, 0.6 seconds runs the timer out; after that, taps strike
		// nothing.
		Find<SearchRoomTimer>().timeLeft = 0.5f;
		EngineHost.RunSeconds(0.6f);
		ResultRoomWindow result = Find<ResultRoomWindow>();
		Assert.Equal("Time is up!", result.resultText.Text);
		Assert.Equal("0", result.silverCountText.Text);
		TapOn(Thing("00003051"));
		Assert.False(Struck("00003051"));

		BackToTheMainRoom();
		Player saved = LocalSaver.load();
		Assert.Equal(0, saved.GetExp());
		Assert.Equal(silver, saved.getMonetaryManager().TotalSilver);
		Assert.Equal(energy, saved.GetEnergy());
		Assert.Equal(0, PlayerRoomsAPI.getRoom("r2").getRoomExp());
	}

	[Fact]
	public void ThePauseButtonStopsTheTimerUntilThePauseWindowIsTapped()
	{
		TestWorld.Fresh();
		TestWorld.MainRoom();
		Play("r1");
		SearchRoomTimer timer = Find<SearchRoomTimer>();

		TapOn(Find<PauseButton>());
		// A short wait lets the pause take effect before the timer value is read.
		EngineHost.RunSeconds(0.3f);
		float left = timer.timeLeft;
		EngineHost.RunSeconds(10f);
		Assert.Equal(left, timer.timeLeft);
		TapOn(Find<PauseWindow>());
		EngineHost.RunSeconds(1f);
		Assert.True(timer.timeLeft < left);
	}

	[Fact]
	public void WithTooLittleEnergyTheRoomIsRefusedAndTheStoreOffersEnergy()
	{
		TestWorld.Fresh();
		TestWorld.MainRoom();
		// 4 is below the 5 the room costs. The dialog's OK leaves energy as it is, closes the
		// entry window and shows the store.
		GS.Player.SetEnergy(4);

		EnterRoomWindow entry = OpenEntryWindow("r1");
		TapOn(entry.playButton);
		UniversalDialog dialog = Find<UniversalDialog>();
		Assert.Equal("Not enough energy", dialog.dialogMessageText.Text);
		dialog.positiveButton.Press();
		EngineHost.RunFrames(3);
		Assert.Equal(4, GS.Player.GetEnergy());
		Assert.Equal("MainRoom", Application.loadedLevelName);
		Assert.Null(Find<EnterRoomWindow>());
		Assert.True(StoreInventoryController.Instance.IsVisible);
	}

	[Fact]
	public void ANewPlayerFollowsTheLivingRoomLessonBackToTheMainRoom()
	{
		TestWorld.Fresh();
		Application.LoadLevel("MainRoom");
		EngineHost.RunFrames(1);
		TutorialController tutorial = Singleton<TutorialController>.GetSingleton();
		EngineHost.RunSeconds(0.6f);
		Window("Tutorial1").okButton.Press();
		EngineHost.RunSeconds(0.6f);
		Window("Tutorial2").okButton.Press();
		EngineHost.RunSeconds(0.4f);

		// After Tutorial2, the arrow hangs on the entry window for r1.
		EnterRoomWindow entry = OpenEntryWindow("r1");
		Assert.Same(entry.transform, Find<UpDownAnimatedArrow>().transform.parent);
		Play("r1");
		EngineHost.RunSeconds(0.6f);
		Assert.Equal(TutorialStages.SHOW_PINCH_TUTORIAL_WINDOW, tutorial.GetStage());
		TapOn(Find<FingerWindow>());
		EngineHost.RunSeconds(0.6f);
		Window("Tutorial4").okButton.Press();
		Assert.Equal(TutorialStages.CLICK_ON_BEAR, tutorial.GetStage());

		// Only 00003047, the Teddy bear row in the first test, counts at CLICK_ON_BEAR.
		TapOn(Thing("00003048"));
		Assert.False(Struck("00003048"));
		TapOn(Thing("00003047"));
		Assert.True(Struck("00003047"));
		EngineHost.RunSeconds(2.1f);
		Window("Tutorial5").okButton.Press();
		Assert.Equal(TutorialStages.CLICK_ON_TOOL, tutorial.GetStage());
		// The tool puts the arrow on 00003048. Only after tapping it does Tutorial6 come, and the
		// last thing then finishes the room.
		GameObject.Find("T0001").GetComponent<UIButton>().Press();
		EngineHost.RunFrames(1);
		Assert.Equal(TutorialStages.TOOL_CLICKED, tutorial.GetStage());
		Assert.Equal(Thing("00003048").transform.position, Find<UpDownAnimatedArrow>().transform.position);
		TapOn(Thing("00003049"));
		TapOn(Thing("00003048"));
		Assert.Equal(TutorialStages.SHOW_TUTORIAL6_WINDOW, tutorial.GetStage());
		EngineHost.RunSeconds(3.1f);
		Window("Tutorial6").okButton.Press();
		Assert.Equal(TutorialStages.SEARCH_IN_LIVINGROOM, tutorial.GetStage());
		TapOn(Thing("00003049"));

		BackToTheMainRoom();
		EngineHost.RunSeconds(0.6f);
		// Back in the main room, the tutorial continues at Tutorial7.
		Window("Tutorial7");
		Assert.Equal(TutorialStages.SHOW_TUTORIAL7_WINDOW, tutorial.GetStage());
	}
}

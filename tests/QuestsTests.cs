/*
 * Drives the game through EngineHost to check energy regeneration, the energy trees of the wood
 * scene, buying and rewarding quests, and the tutorial stages. Each test starts a run with NewRun
 * and loads the main room with MainRoom. It then acts through button presses, taps and frames
 * advanced by EngineHost. Results are read off the scene's windows, GS.Player, the monetary
 * manager and PlayerPrefs. PassTheGate is the way between the main room and the wood, and it
 * leaves whichever scene the gate leads to loaded. The one test that sets a static flag resets it
 * in a finally block, because static state outlives the test.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using Framework.PlayerQuests;
using UnityEngine;
using Xunit;

public class QuestsTests
{
	/// <summary>
	/// A test world is a new run of the game, so the run-long flags of the persistent controllers start unset.
	/// </summary>
	static string NewRun(string folder = null)
	{
		// The returned folder is what the restart test passes back in, to start a second run on
		// the same saved data.
		return TestWorld.Fresh(folder);
	}

	/// <summary>
	/// The main room with the map root that the map's part of the scene brings.
	/// </summary>
	static TutorialController MainRoom(bool tutorialDone)
	{
		Application.LoadLevel("MainRoom");
		// The map root is made before the first frame runs; the tutorial monster test later
		// expects MoveMap.Instance to be the monster's parent.
		new GameObject("Map").AddComponent<MoveMap>();
		// Clearing FirstTime before the first frame makes the tutorial start as for a returning
		// player. With false the run's own value stands: 1 for a new run, and 0 after the restart
		// test's save.
		if (tutorialDone)
			GS.Player.FirstTime = 0;
		EngineHost.RunFrames(1);
		return Singleton<TutorialController>.GetSingleton();
	}

	/// <summary>
	/// The first step only yields, so the press lands inside the next frame's coroutine pass and
	/// not between frames.
	/// </summary>
	static IEnumerator PressInFrame(UIButton button)
	{
		yield return null;
		button.Press();
	}

	/// <summary>
	/// Opens the wood gate window and presses OK during a frame, as a tap does, so the scene changes at its end.
	/// </summary>
	static void PassTheGate()
	{
		WoodGateScr gate = Object.FindObjectOfType<WoodGateScr>();
		// A scene without a gate gets a bare one with its button, and the frame lets it start
		// before the button is pressed.
		if (!gate)
		{
			gate = new GameObject("WoodGate").AddComponent<WoodGateScr>();
			gate.StartGateBtn = new GameObject("StartGateBtn").AddComponent<UIButton>();
			EngineHost.RunFrames(1);
		}
		gate.StartGateBtn.Press();
		EngineHost.RunFrames(1);
		UIButton ok = Object.FindObjectOfType<WoodGateWindow>().okButton;
		ok.StartCoroutine(PressInFrame(ok));
		// Two frames: one for the delayed press and one for the scene load it triggers.
		EngineHost.RunFrames(2);
	}

	static TutorialWindow Window(string text)
	{
		TutorialWindow window = Object.FindObjectOfType<TutorialWindow>();
		// Fails the test unless the tutorial window shows the localized text for that key.
		Assert.Equal(Localizator.getText(text), window.tutorialText.Text);
		return window;
	}

	static T Child<T>(Component parent) where T : Component
	{
		// Single fails when the parent has no such child or more than one.
		return parent.GetComponentsInChildren<T>().Single();
	}

	[Fact]
	public void EnergyComesBackOverTimeButNotInTheWood()
	{
		NewRun();
		MainRoom(true);
		// Starting from 10, one unit is expected between 180 and 185 seconds of game time.
		GS.Player.SetEnergy(10);

		Assert.True(EngineHost.RunUntil(() => GS.Player.GetEnergy() == 11, 200f));
		Assert.InRange(Time.time, 180f, 185f);
		PassTheGate();
		Assert.Equal("EnergyWood", Application.loadedLevelName);
		// In the wood, 200 seconds pass, more than one period, and no unit is gained, so energy
		// stays 11.
		EngineHost.RunSeconds(200f);
		Assert.Equal(11, GS.Player.GetEnergy());
		PassTheGate();
		Assert.Equal("MainRoom", Application.loadedLevelName);
		// The next unit comes a full 180 to 185 seconds after the return, so time spent in the
		// wood does not count toward it.
		float back = Time.time;
		Assert.True(EngineHost.RunUntil(() => GS.Player.GetEnergy() == 12, 200f));
		Assert.InRange(Time.time - back, 180f, 185f);
	}

	[Fact]
	public void EnergyBonusesSpeedTheRegenerationUp()
	{
		NewRun();
		MainRoom(true);
		GS.Player.SetEnergy(10);
		// With B00008 the first unit comes at 124 to 128 seconds; swapping it for B00009 gives 89
		// to 93 seconds for the next one.
		PlayerBonusAPI.addBonus("B00008");

		Assert.True(EngineHost.RunUntil(() => GS.Player.GetEnergy() == 11, 200f));
		Assert.InRange(Time.time, 124f, 128f);
		PlayerBonusAPI.removeBonus("B00008");
		PlayerBonusAPI.addBonus("B00009");
		float start = Time.time;
		Assert.True(EngineHost.RunUntil(() => GS.Player.GetEnergy() == 12, 200f));
		Assert.InRange(Time.time - start, 89f, 93f);
	}

	[Fact]
	public void TheUnpaidEnergyFractionOutlivesARestart()
	{
		string folder = NewRun();
		MainRoom(true);
		GS.Player.SetEnergy(10);
		// 91 seconds is about half of the 180 to 185 second period, so the saved fraction under
		// DELTA_ENRG is near 0.5.
		EngineHost.RunSeconds(91f);
		EngineHost.Pause(true);
		LocalSaver.save();
		Assert.InRange(PlayerPrefs.GetFloat("DELTA_ENRG"), 0.49f, 0.51f);

		// Second run on the same folder: FirstTime stays 0 from the save, and with the half unit
		// kept, the next unit comes after 90 to 95 seconds instead of a full period.
		NewRun(folder);
		MainRoom(false);
		Assert.Equal(0, GS.Player.FirstTime);
		Assert.True(EngineHost.RunUntil(() => GS.Player.GetEnergy() == 11, 200f));
		Assert.InRange(Time.time, 90f, 95f);
	}

	[Fact]
	public void TheEnergyTreeGrowsRefillsAndGivesItsEnergy()
	{
		NewRun();
		MainRoom(true);
		// 5000 silver and 33 gold pay exactly for three upgrades: 5000 silver for the first, 11
		// gold for the second, and the remaining 22 for the third, since both end at 0.
		Game.getMonetaryManager().AddSilver(5000);
		Game.getMonetaryManager().AddGold(33);
		int max = GS.Player.GetMaxEnergy();
		PassTheGate();
		GameObject tree = GameObject.Find("Tree1");
		// Before any upgrade the tree's level-1 model and its counter are hidden.
		Assert.False(tree.transform.Find("1").gameObject.activeSelf);
		Assert.False(tree.transform.Find("counterText").gameObject.activeSelf);

		TestWorld.TapOn(tree.transform);
		EnergyTreeWindow window = Object.FindObjectOfType<EnergyTreeWindow>();
		Assert.Equal("Tree level0", window.lb_level.Text);
		Assert.Equal("5000", window.lb_price.Text);
		window.UpgradeBtn.Press();
		Assert.Equal(0, Game.getMonetaryManager().TotalSilver);
		Assert.Equal("11", window.lb_price.Text);
		window.UpgradeBtn.Press();
		window.UpgradeBtn.Press();
		Assert.Equal(0, Game.getMonetaryManager().TotalGold);
		Assert.Equal("Tree level3", window.lb_level.Text);
		Assert.Equal("Max energy20", window.lb_maxenergy.Text);
		Assert.False(window.UpgradeBtn.gameObject.activeSelf);
		Assert.True(tree.transform.Find("3").gameObject.activeSelf);
		Assert.Equal(max + 20, GS.Player.GetMaxEnergy());

		SpriteText counter = tree.transform.Find("counterText").GetComponent<SpriteText>();
		// A level-3 tree grows its first unit within 600 seconds. Taking it moves the unit to the
		// player and zeroes both the counter and the window label.
		Assert.True(EngineHost.RunUntil(() => counter.Text == "1", 600f));
		int energy = GS.Player.GetEnergy();
		window.GetEnergyBtn.Press();
		Assert.Equal(energy + 1, GS.Player.GetEnergy());
		Assert.Equal("0", counter.Text);
		Assert.Equal("Take energy0", window.lb_energy.Text);
		window.OkBtn.Press();
		EngineHost.RunFrames(1);
		// OK closes the window by the next frame.
		Assert.Null(Object.FindObjectOfType<EnergyTreeWindow>());
	}

	[Fact]
	public void TreeEnergyStaysWithinItsBounds()
	{
		NewRun();
		MainRoom(true);
		// A level-1 tree seeded just under 5 reaches 5 within ten seconds and is still exactly 5
		// twenty seconds later, so 5 is that level's cap.
		PlayerPrefs.SetInt("TREEKEY1", 1);
		PlayerPrefs.SetFloat("EN_TREEKEY1", 4.995f);
		PassTheGate();
		SpriteText counter = GameObject.Find("Tree1").transform.Find("counterText").GetComponent<SpriteText>();
		Assert.True(EngineHost.RunUntil(() => counter.Text == "5", 10f));
		EngineHost.RunSeconds(20f);
		Assert.Equal(5f, PlayerPrefs.GetFloat("EN_TREEKEY1"));

		// Reloading the wood picks up a level-3 tree that holds 12.
		PlayerPrefs.SetInt("TREEKEY1", 3);
		PlayerPrefs.SetFloat("EN_TREEKEY1", 12f);
		Application.LoadLevel("EnergyWood");
		EngineHost.RunFrames(1);
		counter = GameObject.Find("Tree1").transform.Find("counterText").GetComponent<SpriteText>();
		int max = GS.Player.GetMaxEnergy();
		// Above maximum energy the tree gives nothing and keeps 12. At max minus 5 it gives only
		// the 5 that fill the player to max, leaving 12 - 5 = 7.
		GS.Player.SetEnergy(max + 3);
		EnergyWoodController wood = Singleton<EnergyWoodController>.GetSingleton();
		wood.TakeAwayEnergy("Tree1");
		Assert.Equal(max + 3, GS.Player.GetEnergy());
		Assert.Equal("12", counter.Text);
		GS.Player.SetEnergy(max - 5);
		wood.TakeAwayEnergy("Tree1");
		Assert.Equal(max, GS.Player.GetEnergy());
		Assert.Equal("7", counter.Text);
	}

	[Fact]
	public void ASaveAwaitingTheTreeUpdateGetsAFullTopTreeOnce()
	{
		NewRun();
		MainRoom(true);
		int max = GS.Player.GetMaxEnergy();
		// A zero MC_UPDATE_TREE together with the static updTree flag marks a save that still
		// awaits the tree update.
		PlayerPrefs.SetInt("MC_UPDATE_TREE", 0);
		TreeUpdateController.updTree = true;
		try
		{
			PassTheGate();
			Assert.Equal("EnergyWood", Application.loadedLevelName);
			EngineHost.RunFrames(1);
			Transform tree = GameObject.Find("Tree1").transform;
			Assert.True(tree.Find("3").gameObject.activeSelf);
			Assert.False(tree.Find("1").gameObject.activeSelf);
			// The update sets the tree to level 3 with 20 units, raises max energy by 20, and
			// records 1 so it is not applied again.
			Assert.Equal(20f, PlayerPrefs.GetFloat("EN_TREEKEY1"));
			Assert.Equal(max + 20, GS.Player.GetMaxEnergy());
			Assert.Equal(1, PlayerPrefs.GetInt("MC_UPDATE_TREE"));

			// Out of the wood and back in again: the max energy gain is not added a second time.
			PassTheGate();
			PassTheGate();
			Assert.Equal("EnergyWood", Application.loadedLevelName);
			Assert.Equal(max + 20, GS.Player.GetMaxEnergy());
		}
		finally
		{
			// The flag is static, so it is reset even when an assertion fails, which keeps it from
			// leaking into other tests.
			TreeUpdateController.updTree = false;
		}
	}

	[Fact]
	public void AQuestIsReadFinishedForGoldAndRewardedOnce()
	{
		NewRun();
		MainRoom(true);
		QuestController quests = Singleton<QuestController>.GetSingleton();
		// The quest icon shows only once a quest has been added.
		Assert.False(quests.questIcon.gameObject.activeSelf);
		PlayerQuestAPI.addQuest("G00-4");
		Assert.True(quests.questIcon.gameObject.activeSelf);

		quests.questIcon.Press();
		QuestInfoPanel info = Object.FindObjectOfType<QuestInfoPanel>();
		Assert.Equal("The first hunt", info.questName.Text);
		Assert.Equal("Drive away the ghost", info.hintText.Text);
		Assert.Equal(Localizator.getText("G00-4_start"), Child<UIListItem>(info.questDescription).Text);
		// 20 gold against the 15 gold price leaves 5 after confirming.
		Game.getMonetaryManager().AddGold(20);
		info.toFinishButton.Press();
		UniversalDialog confirm = Object.FindObjectOfType<UniversalDialog>();
		Assert.Equal("Complete the quest for 15 gold?", confirm.dialogMessageText.Text);
		confirm.positiveButton.Press();
		Assert.Equal(PlayerQuestState.Completed, PlayerQuestAPI.getQuestState("G00-4"));
		Assert.Equal(5, Game.getMonetaryManager().TotalGold);

		EngineHost.RunFrames(2);
		Assert.Null(Object.FindObjectOfType<QuestInfoPanel>());
		QuestCompletedPanel done = Object.FindObjectOfType<QuestCompletedPanel>();
		Assert.Equal("500", done.resultMoney.Text);
		Assert.Equal("20", done.resultExp.Text);
		Assert.Equal("Ghost", done.targetName.Text);
		int silver = Game.getMonetaryManager().TotalSilver;
		int exp = GS.Player.GetExp();
		// The second press must not pay again: silver and experience rise by exactly 500 and 20.
		done.getRewardButton.Press();
		done.getRewardButton.Press();
		Assert.Equal(silver + 500, Game.getMonetaryManager().TotalSilver);
		Assert.Equal(exp + 20, GS.Player.GetExp());
		EngineHost.RunFrames(1);
		Assert.Null(Object.FindObjectOfType<QuestCompletedPanel>());
		// Finishing G00-4 starts G0300.
		Assert.Equal(PlayerQuestState.Started, PlayerQuestAPI.getQuestState("G0300"));
	}

	[Fact]
	public void AQuestFinishedWithExactlyFifteenGoldIsCountedAsBought()
	{
		NewRun();
		MainRoom(true);
		PlayerQuestAPI.addQuest("G00-4");
		// Exactly the price is enough: the purchase goes through and leaves 0 gold. Console output
		// is captured only around the confirm press and restored before asserting, so the
		// statistic line can be checked.
		Game.getMonetaryManager().AddGold(15);
		LocalSaver.save();
		Singleton<QuestController>.GetSingleton().questIcon.Press();
		Object.FindObjectOfType<QuestInfoPanel>().toFinishButton.Press();
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.IO.TextWriter console = System.Console.Out;
		System.Console.SetOut(log);
		Object.FindObjectOfType<UniversalDialog>().positiveButton.Press();
		System.Console.SetOut(console);
		Assert.Equal(PlayerQuestState.Completed, PlayerQuestAPI.getQuestState("G00-4"));
		Assert.Equal(0, Game.getMonetaryManager().TotalGold);
		Assert.Contains("statistic: buy_quest_G00-4", log.ToString());
	}

	[Fact]
	public void WithoutGoldAQuestStaysAndItsPanelMakesWayForTheBank()
	{
		NewRun();
		MainRoom(true);
		PlayerQuestAPI.addQuest("G00-4");
		Singleton<QuestController>.GetSingleton().questIcon.Press();
		Object.FindObjectOfType<QuestInfoPanel>().toFinishButton.Press();
		// With no gold added, the confirm is refused and the quest stays started.
		Object.FindObjectOfType<UniversalDialog>().positiveButton.Press();
		EngineHost.RunFrames(1);

		UniversalDialog notEnough = Object.FindObjectOfType<UniversalDialog>();
		Assert.Equal("Not enough gold", notEnough.dialogMessageText.Text);
		Assert.Equal(PlayerQuestState.Started, PlayerQuestAPI.getQuestState("G00-4"));
		// Accepting the not-enough dialog closes the quest panel and opens no completed panel.
		notEnough.positiveButton.Press();
		EngineHost.RunFrames(2);
		Assert.Null(Object.FindObjectOfType<QuestInfoPanel>());
		Assert.Empty(Object.FindObjectsOfType<QuestCompletedPanel>());
	}

	[Fact]
	public void APortalQuestCannotBeBoughtOff()
	{
		NewRun();
		MainRoom(true);
		PlayerQuestAPI.addQuest("G0300");
		Singleton<QuestController>.GetSingleton().questIcon.Press();
		// G0300 offers no button to finish it for gold.
		Assert.False(Object.FindObjectOfType<QuestInfoPanel>().toFinishButton.gameObject.activeSelf);
	}

	[Fact]
	public void TheTellFriendsPromptNamesTheQuestAndCloses()
	{
		NewRun();
		MainRoom(true);
		GameObject prompt = (GameObject)Object.Instantiate(Resources.Load("Dialogs/Quest/TellAboutCompleteQuestDialog"));
		TellAboutCompleteQuestDialog dialog = prompt.GetComponent<TellAboutCompleteQuestDialog>();
		dialog.InitDialog("G00-4");
		Assert.Equal("You have finished the quest The first hunt. Tell your friends?", dialog.dialogText.Text);
		// An unknown quest id leaves the text empty. The overload taking a PlayerQuestInfo is the
		// one in place for the tell step.
		dialog.InitDialog("unknown");
		Assert.Equal("", dialog.dialogText.Text);
		dialog.InitDialog(new PlayerQuestInfo("G00-4"));
		// The networking controller is added and given a frame to start before the button is
		// pressed.
		new GameObject("SocialNetworkingController").AddComponent<Brimeno.SocialNetworkingController>();
		EngineHost.RunFrames(1);
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.IO.TextWriter console = System.Console.Out;
		System.Console.SetOut(log);
		dialog.tellFriendsButton.Press();
		System.Console.SetOut(console);
		EngineHost.RunFrames(1);
		Assert.Contains("not logged in", log.ToString());
		// Unity's overloaded == reports the destroyed prompt as null, so the dialog closed itself.
		Assert.True(prompt == null);
	}

	[Fact]
	public void ANewPlayerGoesThroughTheTutorialToItsEnd()
	{
		NewRun();
		// A new run without clearing FirstTime keeps it at 1, so the tutorial starts from its
		// first window. Each 0.6 second wait lets the next window appear.
		TutorialController tutorial = MainRoom(false);
		Assert.Equal(1, GS.Player.FirstTime);
		EngineHost.RunSeconds(0.6f);
		Window("Tutorial1").okButton.Press();
		EngineHost.RunSeconds(0.6f);
		Window("Tutorial2").okButton.Press();
		EngineHost.RunSeconds(0.6f);
		Assert.Equal(TutorialStages.CLICK_ON_CASTLE_1, tutorial.GetStage());
		Assert.Single(Object.FindObjectsOfType<UpDownAnimatedArrow>());

		// SetStage jumps ahead over stages that other tests cover.
		tutorial.SetStage(TutorialStages.SHOW_PINCH_TUTORIAL_WINDOW);
		EngineHost.RunSeconds(0.6f);
		// A tap closes the pinch window and moves on to Tutorial4, whose skip button leaves the
		// stage unchanged.
		EngineHost.Tap(new Vector2(442f, 430f));
		EngineHost.RunFrames(3);
		Assert.Null(Object.FindObjectOfType<FingerWindow>());
		Assert.Equal(TutorialStages.SHOW_TUTORIAL4_WINDOW, tutorial.GetStage());
		EngineHost.RunSeconds(0.6f);
		Window("Tutorial4").skipButton.Press();
		Assert.Equal(TutorialStages.SHOW_TUTORIAL4_WINDOW, tutorial.GetStage());

		tutorial.SetStage(TutorialStages.SHOW_TUTORIAL7_WINDOW);
		EngineHost.RunSeconds(0.6f);
		// Skipping Tutorial7 ends the tutorial and removes its window and arrows. The checks that
		// follow cover the starting gold and silver, the first quest, the monster, and the saved
		// items and rooms.
		Window("Tutorial7").skipButton.Press();
		EngineHost.RunFrames(1);
		Assert.Equal(TutorialStages.TUTORIAL_COMPLETED, tutorial.GetStage());
		Assert.Null(Object.FindObjectOfType<TutorialWindow>());
		Assert.Empty(Object.FindObjectsOfType<UpDownAnimatedArrow>());
		Assert.Equal(10, Game.getMonetaryManager().TotalGold);
		Assert.Equal(6500, Game.getMonetaryManager().TotalSilver);
		Assert.Equal(PlayerQuestState.Started, PlayerQuestAPI.getQuestState("G00-4"));
		Assert.Equal("NPC01", Object.FindObjectOfType<NPCCharacter>().Info.PrefabId);
		Player saved = LocalSaver.load();
		Assert.Equal(0, saved.FirstTime);
		Assert.Equal(3, saved.GetItemsCount("T0001"));
		Assert.Equal(2, saved.GetItemsCount("C00001"));
		Assert.Equal(new[] { "r1", "r2" }, saved.State.rooms);
	}

	[Fact]
	public void TheQuestLessonEndsWithTheLastWindow()
	{
		NewRun();
		TutorialController tutorial = MainRoom(false);
		QuestController quests = Singleton<QuestController>.GetSingleton();
		// From Tutorial11, OK leads to the quest icon stage with a single side arrow.
		tutorial.SetStage(TutorialStages.SHOW_TUTORIAL11_WINDOW);
		EngineHost.RunSeconds(0.6f);
		Window("Tutorial11").okButton.Press();
		Assert.Equal(TutorialStages.CLICK_ON_QUEST_ICON, tutorial.GetStage());
		Assert.Single(Object.FindObjectsOfType<LeftRightAnimatedArrow>());

		quests.questIcon.Press();
		QuestInfoPanel info = Object.FindObjectOfType<QuestInfoPanel>();
		// During the lesson the finish button opens no gold dialog. After about a second an arrow
		// hangs on the info panel, and OK moves on to CLICK_ON_CASTLE_2.
		info.toFinishButton.Press();
		Assert.Null(Object.FindObjectOfType<UniversalDialog>());
		EngineHost.RunSeconds(1.1f);
		Assert.Same(info.transform, Object.FindObjectOfType<UpDownAnimatedArrow>().transform.parent);
		info.okButton.Press();
		Assert.Equal(TutorialStages.CLICK_ON_CASTLE_2, tutorial.GetStage());

		// Killing NPC01 lets the completed-icons stage open the completed panel, where the
		// tell-friends button stays hidden during the lesson.
		PlayerQuestAPI.getKilledMobs().killMob("NPC01");
		tutorial.SetStage(TutorialStages.SHOW_QUEST_COMPLETED_ICONS);
		EngineHost.RunSeconds(0.6f);
		Assert.Single(Object.FindObjectsOfType<LeftRightAnimatedArrow>());
		quests.questIcon.Press();
		EngineHost.RunFrames(1);
		QuestCompletedPanel done = Object.FindObjectOfType<QuestCompletedPanel>();
		Assert.False(done.tellFriendsButton.gameObject.activeSelf);
		Assert.Same(done.transform, Object.FindObjectOfType<UpDownAnimatedArrow>().transform.parent);
		done.getRewardButton.Press();
		Assert.Equal(TutorialStages.SHOW_TUTORIAL13_WINDOW, tutorial.GetStage());
		EngineHost.RunSeconds(0.6f);
		TutorialWindow last = Window("Tutorial13");
		// On Tutorial13, skip does nothing; only OK finishes the tutorial and clears FirstTime.
		last.skipButton.Press();
		Assert.Equal(TutorialStages.SHOW_TUTORIAL13_WINDOW, tutorial.GetStage());
		last.okButton.Press();
		Assert.Equal(TutorialStages.TUTORIAL_COMPLETED, tutorial.GetStage());
		Assert.Equal(0, GS.Player.FirstTime);
	}

	[Fact]
	public void TheTutorialMonsterStandsStillToBeKilled()
	{
		NewRun();
		TutorialController tutorial = MainRoom(false);
		tutorial.SetStage(TutorialStages.SHOW_TUTORIAL9_WINDOW);
		EngineHost.RunSeconds(0.6f);
		Window("Tutorial9").okButton.Press();
		// After Tutorial9, the monster NPC01 stands on the map root at (-20, -130, 0), with one
		// down arrow shown and the stage at KILL_MONSTER.
		EngineHost.RunSeconds(1f);

		NPCCharacter monster = Object.FindObjectOfType<NPCCharacter>();
		Assert.Equal("NPC01", monster.Info.PrefabId);
		Assert.Same(MoveMap.Instance.transform, monster.transform.parent);
		Assert.Equal(new Vector3(-20f, -130f, 0f), monster.transform.localPosition);
		Assert.Equal(TutorialStages.KILL_MONSTER, tutorial.GetStage());
		Assert.Single(Object.FindObjectsOfType<UpDownAnimatedArrow>());
	}

	[Fact]
	public void TheTreeLessonUpgradesTheTreeForFree()
	{
		NewRun();
		TutorialController tutorial = MainRoom(false);
		tutorial.SetStage(TutorialStages.SHOW_TUTORIAL14_WINDOW);
		EngineHost.RunSeconds(0.6f);
		Window("Tutorial14").okButton.Press();
		Assert.Single(Object.FindObjectsOfType<UpDownAnimatedArrow>());
		int max = GS.Player.GetMaxEnergy();

		Application.LoadLevel("EnergyWood");
		// Six seconds in the wood, then the stage and the tree's seeded value of about 0.01 are
		// checked.
		EngineHost.RunSeconds(6f);
		Assert.Equal(TutorialStages.CLICK_ON_TREE, tutorial.GetStage());
		Assert.Equal(0.01f, PlayerPrefs.GetFloat("EN_TREEKEY1"), 3);
		TestWorld.TapOn(Object.FindObjectOfType<UpDownAnimatedArrow>());
		Assert.Equal(TutorialStages.CLICK_ON_UPGRADE_BUTTON, tutorial.GetStage());
		EnergyTreeWindow window = Object.FindObjectOfType<EnergyTreeWindow>();
		// Two presses take the tree to level 3 with no money added, and max energy rises by 15,
		// not the 20 seen after normal upgrades.
		window.UpgradeBtn.Press();
		window.UpgradeBtn.Press();
		EngineHost.RunFrames(2);
		Assert.Equal("Tree level3", window.lb_level.Text);
		Assert.Equal(max + 15, GS.Player.GetMaxEnergy());
		Assert.Equal(20f, PlayerPrefs.GetFloat("EN_TREEKEY1"));
		int energy = GS.Player.GetEnergy();
		// During the lesson, taking energy gives nothing and OK does not close the window.
		window.GetEnergyBtn.Press();
		window.OkBtn.Press();
		EngineHost.RunFrames(1);
		Assert.Equal(energy, GS.Player.GetEnergy());
		Assert.NotNull(Object.FindObjectOfType<EnergyTreeWindow>());
	}
}

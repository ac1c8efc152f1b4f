using System.Collections;
using System.Linq;
using Framework.PlayerQuests;
using UnityEngine;
using Xunit;
using static TestWorld;

public class ProgressTests
{
	static IEnumerator PressInFrame(UIButton button)
	{
		yield return null;
		button.Press();
	}

	/// <summary>
	/// Presses during a frame, as a tap does, so a scene loaded by the press changes at the frame's end.
	/// </summary>
	static void PressDuringFrame(UIButton button)
	{
		button.StartCoroutine(PressInFrame(button));
		// Two frames: one runs the press, the other lets the scene load it starts finish.
		EngineHost.RunFrames(2);
	}

	static TutorialWindow Window(string text)
	{
		TutorialWindow window = Object.FindObjectOfType<TutorialWindow>();
		Assert.Equal(Localizator.getText(text), window.tutorialText.Text);
		return window;
	}

	/// <summary>
	/// The name of the giver's portrait that the panel's AddOwner put in it.
	/// </summary>
	static string Portrait(Component panel)
	{
		// Single() throws on none or several, so this also asserts there is exactly one portrait.
		return panel.GetComponentsInChildren<Sprite>().Single().name;
	}

	static NPCCharacter Monster()
	{
		return Object.FindObjectOfType<NPCCharacter>();
	}

	[Fact]
	public void ARewardedQuestStartsTheNextWithItsGiversPortrait()
	{
		TestWorld.Fresh();
		TestWorld.MainRoom();
		EngineHost.RunFrames(1);
		QuestController quests = Singleton<QuestController>.GetSingleton();
		PlayerQuestAPI.addQuest("G00-4");
		PlayerQuestAPI.getKilledMobs().killMob("NPC01");

		quests.questIcon.Press();
		QuestCompletedPanel done = Object.FindObjectOfType<QuestCompletedPanel>();
		// Instantiated objects get "(Clone)" appended, so this is the portrait prefab's name plus
		// that suffix.
		Assert.Equal("2(Clone)", Portrait(done));
		done.getRewardButton.Press();
		EngineHost.RunFrames(1);
		Assert.Equal(PlayerQuestState.Started, PlayerQuestAPI.getQuestState("G0300"));
		Assert.True(Object.FindObjectOfType<MapPortal>().gameObject.activeSelf);
		quests.questIcon.Press();
		QuestInfoPanel info = Object.FindObjectOfType<QuestInfoPanel>();
		Assert.Equal(Localizator.getText("G0300_name"), info.questName.Text);
		Assert.Equal("6(Clone)", Portrait(info));
		info.okButton.Press();
		EngineHost.RunFrames(2);

		PlayerQuestAPI.setOpenPortalQuestsToComplete();
		quests.questIcon.Press();
		done = Object.FindObjectOfType<QuestCompletedPanel>();
		Assert.Equal("6(Clone)", Portrait(done));
		done.tellFriendsButton.Press();
		EngineHost.RunFrames(1);
		Assert.Equal(PlayerQuestState.Started, PlayerQuestAPI.getQuestState("G0500"));
		Assert.Contains(Localizator.getText("G0300_name"), Object.FindObjectOfType<TellAboutCompleteQuestDialog>().dialogText.Text);
	}

	[Fact]
	public void ATapWithItsWeaponKillsTheMonsterAndPaysIt()
	{
		TestWorld.Fresh();
		TestWorld.MainRoom();
		PlayerQuestAPI.addQuest("G00-4");
		EngineHost.RunFrames(1);
		GS.Player.AddInventoryItem("W0001");
		// Read before the kill so the reward is checked as a difference: 100 silver and 10 exp for
		// this monster.
		int silver = Game.getMonetaryManager().TotalSilver;
		NPCCharacter monster = Monster();
		Assert.Equal("NPC01", monster.Info.PrefabId);

		TapOn(monster);
		// A destroyed Unity object compares equal to null only through its own ==. Assert.Null
		// would still see the live C# reference.
		Assert.True(monster == null);
		Assert.Equal(0, GS.Player.GetItemsCount("W0001"));
		Assert.Equal(PlayerQuestState.Completed, PlayerQuestAPI.getQuestState("G00-4"));
		Assert.Equal(1, Singleton<GS>.GetSingleton().CurrentKillMob());
		Assert.Equal(silver + 100, Game.getMonetaryManager().TotalSilver);
		Assert.Equal(10, GS.Player.GetExp());
	}

	/// <summary>
	/// A drop comes by its prob: a stuff id as a key item that counts at once and flies off, a collection item on the map,
	/// anything else to the inventory.
	/// </summary>
	[Fact]
	public void AKilledMonsterDropsByProb()
	{
		TestWorld.Fresh();
		TestWorld.MainRoom();
		EngineHost.RunFrames(1);
		NPCCharacter monster = Monster();
		GS.Player.AddInventoryItem(monster.Info.npcKillWeaponId);
		int tools = GS.Player.GetItemsCount("T0001");
		// Prob 1 always drops and prob 0 never does, so every expected count is exact.
		monster.Info.npcRewardList = new System.Collections.Generic.List<NPCRewardData>
		{
			new NPCRewardData { itemId = "S00002713", prob = 1f }, new NPCRewardData { itemId = "T0001", prob = 1f },
			new NPCRewardData { itemId = "I0101", prob = 1f }, new NPCRewardData { itemId = "I0102", prob = 0f },
		};

		TapOn(monster);
		Assert.Equal(1, PlayerStuffAPI.getItemCount("S00002713"));
		Assert.Equal(tools + 1, GS.Player.GetItemsCount("T0001"));
		Assert.Equal(1, GS.Player.GetItemsCount("I0101"));
		Assert.Equal(0, GS.Player.GetItemsCount("I0102"));
		Assert.NotNull(Object.FindObjectOfType<CollectionObject>());
		Assert.NotNull(Object.FindObjectOfType<StuffObject>());
		// Six seconds lets the key item's flying object finish and be removed.
		EngineHost.RunSeconds(6f);
		Assert.Null(Object.FindObjectOfType<StuffObject>());
	}

	/// <summary>
	/// Without its weapon a monster stays and says what it wants; the tutorial's monster needs none and the lesson goes on.
	/// </summary>
	[Fact]
	public void WithoutItsWeaponOnlyTheTutorialMonsterDies()
	{
		TestWorld.Fresh();
		TestWorld.MainRoom();
		EngineHost.RunFrames(1);
		NPCCharacter monster = Monster();
		TapOn(monster);
		UniversalDialog window = Object.FindObjectOfType<UniversalDialog>();
		Assert.Equal(monster.Info.getNPCSpeechLoc(), window.dialogMessageText.Text);
		// Without its weapon the monster stays alive.
		Assert.True(monster != null);
		window.positiveButton.Press();
		EngineHost.RunFrames(1);

		TutorialController tutorial = Singleton<TutorialController>.GetSingleton();
		tutorial.SetStage(TutorialStages.SHOW_TUTORIAL9_WINDOW);
		// 0.6 s lets the stage's tutorial window appear before it is looked up.
		EngineHost.RunSeconds(0.6f);
		Window("Tutorial9").okButton.Press();
		EngineHost.RunSeconds(1f);
		TapOn(Monster());
		Assert.Equal(TutorialStages.SHOW_TUTORIAL10_WINDOW, tutorial.GetStage());
		Assert.Null(Monster());
	}

	[Fact]
	public void EnoughExpRaisesTheLevelWithItsGoldAndItsEnergyButtonStopsTheTimer()
	{
		TestWorld.Fresh();
		TestWorld.MainRoom();
		EngineHost.RunSeconds(1.1f);
		GS.Player.AddInventoryItem(Monster().Info.npcKillWeaponId);
		// 95 plus the 10 exp this kill gives reaches level 2, which pays 3 gold.
		GS.Player.State.exp = 95;
		int gold = Game.getMonetaryManager().TotalGold;

		TapOn(Monster());
		Assert.Equal(2, GS.Player.GetLevel());
		Assert.Equal(gold + 3, Game.getMonetaryManager().TotalGold);
		LevelUpWindow window = Object.FindObjectOfType<LevelUpWindow>();
		Assert.Equal("3", window.numberAddedGoldText.Text);

		GS.Player.SetEnergy(10);
		PressDuringFrame(window.btnPlusEnergy);
		Assert.Equal("EnergyWood", Application.loadedLevelName);
		// 200 s is past the 180 s regeneration step seen in the main room, so unchanged energy
		// shows the timer stopped in the wood.
		EngineHost.RunSeconds(200f);
		Assert.Equal(10, GS.Player.GetEnergy());
	}

	[Fact]
	public void AfterALevelUpInARoomThePlusEnergyWayBackLeavesTheCastleTappable()
	{
		TestWorld.Fresh();
		TestWorld.MainRoom();
		EngineHost.RunFrames(1);
		// 1 marks the one-time tree update as done, so the wood visit does not apply it.
		PlayerPrefs.SetInt("MC_UPDATE_TREE", 1);
		GS.Player.State.level = 2;
		// With 245 exp at level 2, finding every search item of r1 must lift the player to level
		// 3.
		GS.Player.State.exp = 245;
		TapOn(Find<CastleTap>());
		TapOn(Object.FindObjectsOfType<LockRoom>().Single(room => room.id == "r1"));
		TapOn(Find<EnterRoomWindow>().playButton);
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "r1", 3f));
		EngineHost.RunFrames(1);
		foreach (string id in GS.resourceParser.GetRoomXmlDescription("r1").getSearchTextIds())
			TapOn(GameObject.Find(id).transform);
		Assert.Equal(3, GS.Player.GetLevel());

		PressDuringFrame(Find<LevelUpWindow>().btnPlusEnergy);
		Assert.Equal("EnergyWood", Application.loadedLevelName);
		Find<WoodGateScr>().StartGateBtn.Press();
		EngineHost.RunFrames(1);
		PressDuringFrame(Find<WoodGateWindow>().okButton);
		Assert.Equal("MainRoom", Application.loadedLevelName);
		EngineHost.RunFrames(1);
		TapOn(Find<CastleTap>());
		// A y of 0 means the castle tap brought the main window into view after the way back.
		Assert.Equal(0f, Find<MainWindow>().transform.position.y);
	}

	[Fact]
	public void ANewDaysFirstMainRoomShowsTheDailyBonusAndItsWheel()
	{
		string folder = TestWorld.Fresh();
		TestWorld.MainRoom();
		EngineHost.RunFrames(1);
		// CurTime counts seconds, so dividing by 86400 gives the day number; 172800 s is day 2.
		int today = (int)(GS.Player.CurTime / 86400);
		Assert.Equal(today, GS.Player.State.counters["daily_date"]);
		Assert.Null(Object.FindObjectOfType<DailyBonusPanel>());
		// Backdating by one day with day 2 stored makes the next load a new day of the run. That
		// is day 3, whose 500 silver is shown active while day 4's is not.
		GS.Player.State.counters["daily_date"] = today - 1;
		GS.Player.State.counters["daily_day"] = 2;
		LocalSaver.save();

		// Reusing the folder loads the save just written.
		TestWorld.Fresh(folder);
		TestWorld.MainRoom();
		EngineHost.RunFrames(1);
		DailyBonusPanel panel = Object.FindObjectOfType<DailyBonusPanel>();
		Assert.True(panel.silver3.activeView.gameObject.activeSelf);
		Assert.False(panel.silver4.activeView.gameObject.activeSelf);
		int silver = Game.getMonetaryManager().TotalSilver;
		panel.acceptButton.Press();
		EngineHost.RunFrames(2);
		Assert.Equal(silver + 500, Game.getMonetaryManager().TotalSilver);
		Assert.NotNull(Object.FindObjectOfType<RouletteDay>());
		Assert.Equal(3, LocalSaver.load().State.counters["daily_day"]);

		// A second load on the same day must not show the panel again.
		Application.LoadLevel("MainRoom");
		EngineHost.RunFrames(2);
		Assert.Null(Object.FindObjectOfType<DailyBonusPanel>());
	}

	/// <summary>
	/// The run goes on the next day, after day 5 it starts at 1 again, and so it does after a missed day.
	/// </summary>
	[Theory]
	[InlineData(1, 4, 5)]
	[InlineData(1, 5, 1)]
	[InlineData(2, 3, 1)]
	public void TheRunOfDaysGoesOnOnlyDayAfterDay(int daysAgo, int lastDay, int day)
	{
		string folder = TestWorld.Fresh();
		TestWorld.MainRoom();
		EngineHost.RunFrames(1);
		// Moving the stored date back by daysAgo fakes a last visit that many days ago.
		GS.Player.State.counters["daily_date"] -= daysAgo;
		GS.Player.State.counters["daily_day"] = lastDay;
		LocalSaver.save();
		TestWorld.Fresh(folder);
		TestWorld.MainRoom();
		EngineHost.RunFrames(1);
		Assert.Equal(day, GS.Player.State.counters["daily_day"]);
	}

	[Fact]
	public void AnUpgradedTreeAndWhatItCostStayAfterAQuitInTheGrove()
	{
		string folder = TestWorld.Fresh();
		TestWorld.MainRoom();
		EngineHost.RunFrames(1);
		Game.getMonetaryManager().AddSilver(5000);
		// Saved before spending, so the reload shows the upgrade and its 5000 silver only if the
		// quit saved them.
		LocalSaver.save();
		int silver = Game.getMonetaryManager().TotalSilver;
		int maxEnergy = GS.Player.GetMaxEnergy();
		Object.FindObjectOfType<WoodGateScr>().StartGateBtn.Press();
		EngineHost.RunFrames(1);
		PressDuringFrame(Object.FindObjectOfType<WoodGateWindow>().okButton);
		TapOn(Object.FindObjectOfType<ClickOnTree>());
		Object.FindObjectOfType<EnergyTreeWindow>().UpgradeBtn.Press();
		Application.Quit();

		TestWorld.Fresh(folder);
		TestWorld.MainRoom();
		Assert.Equal(1, PlayerPrefs.GetInt("TREEKEY1"));
		Assert.Equal(silver - 5000, Game.getMonetaryManager().TotalSilver);
		// One upgrade level adds 5 max energy.
		Assert.Equal(maxEnergy + 5, GS.Player.GetMaxEnergy());
	}

	/// <summary>
	/// A player at level 2 walks the tree lesson up to its Tutorial15 window in the grove.
	/// </summary>
	static TutorialController ToTutorial15()
	{
		TestWorld.Fresh();
		TestWorld.MainRoom(true);
		GS.Player.State.level = 2;
		// Saved and reloaded so the main room starts at level 2 and shows the Tutorial14 window.
		LocalSaver.save();
		Application.LoadLevel("MainRoom");
		EngineHost.RunSeconds(0.6f);
		TutorialController tutorial = Singleton<TutorialController>.GetSingleton();
		Window("Tutorial14").okButton.Press();
		Object.FindObjectOfType<WoodGateScr>().StartGateBtn.Press();
		EngineHost.RunFrames(1);
		PressDuringFrame(Object.FindObjectOfType<WoodGateWindow>().okButton);
		Assert.Equal("EnergyWood", Application.loadedLevelName);

		EngineHost.RunSeconds(0.6f);
		Assert.Equal(TutorialStages.CLICK_ON_TREE, tutorial.GetStage());
		TapOn(Object.FindObjectOfType<UpDownAnimatedArrow>());
		EnergyTreeWindow tree = Object.FindObjectOfType<EnergyTreeWindow>();
		tree.UpgradeBtn.Press();
		// Two presses in the lesson fill the tree to 20.
		tree.UpgradeBtn.Press();
		EngineHost.RunSeconds(0.6f);
		Assert.Equal(20f, PlayerPrefs.GetFloat("EN_TREEKEY1"));
		return tutorial;
	}

	[Fact]
	public void AtLevelTwoTheTreeLessonRunsToItsEnd()
	{
		TutorialController tutorial = ToTutorial15();
		PressDuringFrame(Window("Tutorial15").okButton);
		Assert.Equal("MainRoom", Application.loadedLevelName);
		EngineHost.RunSeconds(0.6f);
		Window("Tutorial13").okButton.Press();
		Assert.Equal(TutorialStages.TUTORIAL_COMPLETED, tutorial.GetStage());

		Application.LoadLevel("MainRoom");
		EngineHost.RunSeconds(0.6f);
		// A reload after completion must keep the stage and not restart the lesson.
		Assert.Equal(TutorialStages.TUTORIAL_COMPLETED, tutorial.GetStage());
	}

	[Fact]
	public void SkippingTheTreeLessonPaysTheStartingKitOnce()
	{
		TutorialController tutorial = ToTutorial15();
		int tools = GS.Player.GetItemsCount("T0001");
		PressDuringFrame(Window("Tutorial15").skipButton);
		Assert.Equal("MainRoom", Application.loadedLevelName);
		Assert.Equal(TutorialStages.TUTORIAL_COMPLETED, tutorial.GetStage());
		// Skipping pays 3 tools; the reload checks they are not paid again.
		Assert.Equal(tools + 3, GS.Player.GetItemsCount("T0001"));

		Application.LoadLevel("MainRoom");
		EngineHost.RunSeconds(0.6f);
		Assert.Equal(tools + 3, GS.Player.GetItemsCount("T0001"));
	}
}

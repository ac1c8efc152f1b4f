/*
 * Exercises the collections panel, the monster and drop chests, the roulette wheels, the daily
 * bonus and the level-up window through the test engine host. Each test rebuilds the world, enters
 * the main room at a chosen player level, then presses buttons or taps screen points and checks
 * texts, colours, positions and what the player holds. Wheel tests read the prize from the wheel's
 * final angle and compare the player's holdings before and after using reward codes. Chest tests
 * change drop probabilities in the lists the resource parser returns, forcing rolls to hit or
 * miss.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CollectionsTests
{
	/// <summary>
	/// The level is set after the main room is loaded, then one frame runs so objects that depend
	/// on it, such as the monster chest from level 3, can react.
	/// </summary>
	static void MainRoom(int level = 1)
	{
		TestWorld.Fresh();
		TestWorld.MainRoom();
		GS.Player.State.level = level;
		EngineHost.RunFrames(1);
	}

	static T Open<T>(string path) where T : Component
	{
		// Instantiates the resource at z -50 and returns its component of type T, or null if it
		// has none.
		return ((GameObject)Object.Instantiate(Resources.Load(path), new Vector3(0, 0, -50), Quaternion.identity)).GetComponent<T>();
	}

	static MonetaryManager Money
	{
		get { return Game.getMonetaryManager(); }
	}

	// What the player holds of a reward code's kind: gold, silver, stuff (CH) or inventory items.
	static int Held(string code)
	{
		if (code.StartsWith("Gold"))
			return Money.TotalGold;
		if (code.StartsWith("Silver"))
			return Money.TotalSilver;
		// The last two characters are the count, so "T000102" looks up "T0001" and "CH10103" looks
		// up "CH101" in the stuff store.
		string id = code.Substring(0, code.Length - 2);
		return code.StartsWith("CH") ? PlayerStuffAPI.getItemCount(id) : GS.Player.GetItemsCount(id);
	}

	static int Amount(string code)
	{
		// Gold and Silver codes carry the amount after the word ("Silver6000" gives 6000); any
		// other code ends in a two-digit count ("CH10103" gives 3).
		return int.Parse(code.StartsWith("Gold") ? code.Substring(4) : code.StartsWith("Silver") ? code.Substring(6) : code.Substring(code.Length - 2));
	}

	static int Lot(GameObject circle)
	{
		// Each lot covers 45 degrees of the wheel's z angle, and the cast truncates. For example,
		// 100 degrees gives 2 + 1 = 3, and 359 degrees gives 7 + 1 = 8.
		return (int)(circle.transform.localEulerAngles.z / 45f) + 1;
	}

	static void Tap(float x, float y)
	{
		// x and y are offsets from the screen centre, so (0, 0) taps the middle of the screen.
		// Three frames run so the tap is handled.
		EngineHost.Tap(new Vector2(x + Screen.width / 2f, y + Screen.height / 2f));
		EngineHost.RunFrames(3);
	}

	static CollectionsPanel OpenPanel(CollectionsPanelController controller)
	{
		controller.collectionButton.Press();
		EngineHost.RunFrames(2);
		return Object.FindObjectOfType<CollectionsPanel>();
	}

	[Fact]
	public void TheCollectionButtonOpensThePanelThatPagesThroughTheCollections()
	{
		MainRoom();
		GS.Player.AddInventoryItem("I0201");
		PlayerStuffAPI.addItem("CH103", 1);
		CollectionsPanelController controller = CollectionsPanelController.Instance;

		CollectionsPanel panel = OpenPanel(controller);
		Assert.True(controller.IsVisible);
		Assert.True(Utility.ExistActiveDialog);
		// The four pieces of the shown collection, which change as the panel pages.
		CollectableObject[] pieces = { panel.v0, panel.v1, panel.v2, panel.v3 };
		Assert.Equal(new[] { "I0101", "I0102", "I0103", "I0104" }, pieces.Select(p => p.GetObjectInfo().PrefabId));
		Assert.Equal("Knight's armour", panel.c0.nameText.Text);

		panel.nextButton.Press();
		Assert.Equal(new[] { "I0201", "I0202", "I0203", "I0204" }, pieces.Select(p => p.GetObjectInfo().PrefabId));
		// Only I0201 is held, so only that piece is drawn at full alpha. The missing pieces are
		// drawn at 0.5.
		Assert.Equal(new[] { 1f, 0.5f, 0.5f, 0.5f }, pieces.Select(p => p.getViewObject().renderer.material.color.a));
		Assert.Equal("Witch's cauldron", panel.c0.nameText.Text);
		Assert.Equal("", panel.c0.countText.Text);
		// One CH103 was added against a need of 2, so the first charger reads "1/2".
		Assert.Equal(new[] { "Star shard", "1/2", "Dragon scale", "0/1" },
			new[] { panel.ChargersA.chargerName.Text, panel.ChargersA.chargerCount.Text, panel.ChargersB.chargerName.Text, panel.ChargersB.chargerCount.Text });
		Assert.Equal("Trade", panel.tradeButton.Text);

		// Next from the second page wraps to the first, and prev goes back again.
		panel.nextButton.Press();
		Assert.Equal("Knight's armour", panel.c0.nameText.Text);
		panel.prevButton.Press();
		Assert.Equal("Witch's cauldron", panel.c0.nameText.Text);

		controller.closeButton.Press();
		EngineHost.RunFrames(2);
		Assert.False(controller.IsVisible);
		Assert.False(Utility.ExistActiveDialog);
		// Closing does not destroy the panel. It is moved away to (5000, 5000, 100).
		Assert.Equal(new Vector3(5000, 5000, 100), controller.collectionsPanel.transform.localPosition);
	}

	[Fact]
	public void ChargingACollectionTakesTheChargersAndGivesItsEffectWhenThePanelCloses()
	{
		MainRoom();
		foreach (string piece in new[] { "I0201", "I0202", "I0203", "I0204" })
			GS.Player.AddInventoryItem(piece);
		// Exactly the needed chargers are given (2 CH103, 1 CH104), so charging must leave both at
		// 0 while keeping all four pieces.
		PlayerStuffAPI.addItem("CH103", 2);
		PlayerStuffAPI.addItem("CH104", 1);
		CollectionsPanelController controller = CollectionsPanelController.Instance;
		CollectionsPanel panel = OpenPanel(controller);
		panel.nextButton.Press();
		Assert.Equal("Charge", panel.tradeButton.Text);

		panel.tradeButton.Press();
		EngineHost.RunSeconds(2f);

		Assert.Equal(1, GS.Player.GetCollection("K02").Count);
		Assert.Equal(new[] { 0, 0 }, new[] { PlayerStuffAPI.getItemCount("CH103"), PlayerStuffAPI.getItemCount("CH104") });
		Assert.Equal(4, new[] { "I0201", "I0202", "I0203", "I0204" }.Count(GS.Player.ContainsInventoryItem));
		Assert.Equal("1", panel.c0.countText.Text);
		Assert.Equal("Trade", panel.tradeButton.Text);
		CollectionInfoWindow assembled = Object.FindObjectOfType<CollectionInfoWindow>();
		Assert.Equal("Collection\n  +100 experience\n  Can be charged again", assembled.rewardText.Text);
		// The experience is not given yet. It arrives only when the collections panel closes, as
		// the 100 below shows.
		Assert.Equal(0, GS.Player.GetExp());

		assembled.closeButton.Press();
		controller.closeButton.Press();
		EngineHost.RunFrames(3);
		Assert.True(assembled == null);
		Assert.Equal(100, GS.Player.GetExp());
	}

	[Fact]
	public void ASlotsInfoButtonShowsTheCollectionsEffects()
	{
		MainRoom();
		CollectionsPanel panel = OpenPanel(CollectionsPanelController.Instance);
		panel.prevButton.Press();

		panel.c0.infoButton.Press();
		EngineHost.RunFrames(1);
		CollectionInfoWindow info = Object.FindObjectOfType<CollectionInfoWindow>();
		Assert.Equal("Collection\n  +100 experience\n  Can be charged again", info.rewardText.Text);

		info.closeButton.Press();
		EngineHost.RunFrames(2);
		Assert.True(info == null);
	}

	[Fact]
	public void TappingACollectionPieceShowsItsNameUntilTheHintIsTapped()
	{
		MainRoom();
		CollectionsPanel panel = OpenPanel(CollectionsPanelController.Instance);
		panel.nextButton.Press();

		// The tap aims at the piece's world position, using x and y as offsets from the screen
		// centre.
		Vector3 piece = panel.v2.transform.position;
		Tap(piece.x, piece.y);
		HintWindow hint = Object.FindObjectOfType<HintWindow>();
		Assert.Equal("Pointed hat", hint.itemName.Text);
		Assert.Equal("", hint.itemDescription.Text);

		// The hint is tapped after 0.3 s. The tap must close the hint.
		EngineHost.RunSeconds(0.3f);
		Tap(hint.transform.position.x, hint.transform.position.y);
		Assert.True(hint == null);
	}

	[Fact]
	public void TheMonsterChestShowsKillsUntilReachedThenGivesItsRewardsAndMovesOn()
	{
		MainRoom(3);
		ChestController chest = GameObject.Find("MonsterChestController").GetComponent<ChestController>();
		Assert.Equal("chest1_name", chest.inName);
		Assert.False(chest.ParticaleChest.activeSelf);

		// Two kills give a 0.4 progress bar, so the first chest needs 5 kills (2 / 5 = 0.4).
		PlayerPrefs.SetInt("KILL_MOB", 2);
		chest.GetComponent<UIButton>().Press();
		EngineHost.RunFrames(1);
		ProgresChestWindow window = Object.FindObjectOfType<ProgresChestWindow>();
		Assert.Equal("Goblin chest", window.ChestName.GetComponent<SpriteText>().Text);
		Assert.Equal(0.4f, window.statusbar.Value, 3);
		window.okButton.Press();
		EngineHost.RunFrames(1);
		Assert.True(window == null);

		PlayerPrefs.SetInt("KILL_MOB", 5);
		chest.GetComponent<UIButton>().Press();
		EngineHost.RunFrames(1);
		window = Object.FindObjectOfType<ProgresChestWindow>();
		Assert.Equal("The chest is open!", window.curentAmountMob.Text);
		// CR005 goes to the stuff store (2) and not to the inventory (0). Opening the chest raises
		// CHEST_LVL to 1 and resets KILL_MOB to 0.
		Assert.Equal(new[] { 2, 1, 0 }, new[] { GS.Player.GetItemsCount("C00001"), GS.Player.GetItemsCount("T0001"), GS.Player.GetItemsCount("CR005") });
		Assert.Equal(2, PlayerStuffAPI.getItemCount("CR005"));
		Assert.Equal(new[] { 1, 0 }, new[] { PlayerPrefs.GetInt("CHEST_LVL"), PlayerPrefs.GetInt("KILL_MOB") });

		window.okButton.Press();
		EngineHost.RunFrames(1);
		// After the OK press the controller shows the next chest.
		Assert.Equal("chest2_name", chest.inName);
	}

	[Fact]
	public void NoChestShowsBelowLevelThreeOrAfterTheLastChest()
	{
		MainRoom(2);
		EngineHost.RunFrames(1);
		Assert.Null(GameObject.Find("MonsterChestController"));

		// Level 3 is allowed, but CHEST_LVL 3 is past the last chest, so the controller is still
		// absent after the reload.
		GS.Player.State.level = 3;
		PlayerPrefs.SetInt("CHEST_LVL", 3);
		Application.LoadLevel("MainRoom");
		EngineHost.RunFrames(2);
		Assert.Null(GameObject.Find("MonsterChestController"));
	}

	[Fact]
	public void AChestDropsWhatItsRollsGiveAndListsThem()
	{
		MainRoom();
		// The list returned by getDropProb is the one the chest rolls against, so setting each
		// entry to 1 makes every roll hit.
		List<float> probs = GS.resourceParser.getChestEffect("ch001").getDropProb();
		for (int i = 0; i < probs.Count; i++)
			probs[i] = 1f;

		ChestDropWindow window = Open<ChestDropWindow>("DropChest");
		window.Init(GS.resourceParser.getChestData("ch001"));

		Assert.Equal("You found", window.titleText.text);
		Assert.Equal(3, window.dropList.Count);
		Assert.Equal("Moon dust", ((Component)window.dropList.GetItem(2)).GetComponent<ChestDropName>().dropNeme.text);
		// CH101 lands in the stuff store and not in the inventory. With three drops, the next
		// button stays hidden.
		Assert.Equal(new[] { 1, 1, 0, 1 }, new[] { GS.Player.GetItemsCount("T0001"), GS.Player.GetItemsCount("C00001"), GS.Player.GetItemsCount("CH101"), PlayerStuffAPI.getItemCount("CH101") });
		Assert.False(window.nextButton.gameObject.activeSelf);

		window.okButton.Press();
		EngineHost.RunFrames(2);
		Assert.True(window == null);
	}

	[Fact]
	public void AChestThatRollsNothingGivesTheFallbackTool()
	{
		MainRoom();
		List<float> probs = GS.resourceParser.getChestEffect("ch001").getDropProb();
		// With every probability at 0 nothing is rolled, and the window falls back to a single
		// T0001 as the only inventory item.
		for (int i = 0; i < probs.Count; i++)
			probs[i] = 0f;

		ChestDropWindow window = Open<ChestDropWindow>("DropChest");
		window.Init(GS.resourceParser.getChestData("ch001"));

		Assert.Equal(1, window.dropList.Count);
		Assert.Equal(1, GS.Player.GetItemsCount("T0001"));
		Assert.Single(GS.Player.InventoryItems);
	}

	[Fact]
	public void PagingSevenDropsStaysWithinTheList()
	{
		MainRoom();
		ChestEffect effect = GS.resourceParser.getChestEffect("ch001");
		// Four extra sure drops plus the first three forced to 1 give seven drops, enough to show
		// the next button.
		for (int i = 0; i < 4; i++)
			effect.addDrop("T0001", 1f);
		for (int i = 0; i < 3; i++)
			effect.getDropProb()[i] = 1f;

		ChestDropWindow window = Open<ChestDropWindow>("DropChest");
		window.Init(GS.resourceParser.getChestData("ch001"));
		Assert.True(window.nextButton.gameObject.activeSelf);

		// The scroll position stops at 1: a second next press stays there, and one prev press
		// returns to 0.
		window.nextButton.Press();
		Assert.Equal(1f, window.dropList.scrollPosition);
		window.nextButton.Press();
		Assert.Equal(1f, window.dropList.scrollPosition);
		window.prevButton.Press();
		Assert.Equal(0f, window.dropList.scrollPosition);
	}

	[Fact]
	public void ASilverBetSpinsTheWheelAndCreditsTheLotUnderIt()
	{
		MainRoom();
		// With 6000 silver, the small bet leaves 1000, so the bet costs 5000.
		Money.AddSilver(6000);
		GameObject.Find("RouletteButton").GetComponent<UIButton>().Press();
		EngineHost.RunFrames(1);
		RouletteController wheel = Object.FindObjectOfType<RouletteController>();
		Assert.False(wheel.startbutton.gameObject.activeSelf);

		wheel.SmolSilverB.Press();
		Assert.Equal(wheel.lightColor, wheel.SmolSilverB.renderer.material.color);
		wheel.startbutton.Press();
		Assert.Equal(1000, Money.TotalSilver);
		// The holdings are read after the bet is paid, so a silver prize is compared against the
		// 1000 left. rewardsLot is indexed from 1, which is why the prize is found at Lot - 1.
		string[] codes = wheel.rewardsLot.Skip(1).Select(l => l.GetComponent<InfoLot>().rewards[0]).ToArray();
		Dictionary<string, int> before = codes.ToDictionary(c => c, Held);

		// The spin ends when the start button shows again (within a 30f limit). By then the wheel
		// must have stopped turning.
		Assert.True(EngineHost.RunUntil(() => wheel.startbutton.gameObject.activeSelf, 30f));
		Assert.Equal(Vector3.zero, wheel.circle.rigidbody.angularVelocity);
		string won = codes[Lot(wheel.circle) - 1];
		Assert.Equal(before[won] + Amount(won), Held(won));
		Assert.StartsWith("You won: ", wheel.lotWinText.Text);

		wheel.closeButton.Press();
		EngineHost.RunFrames(2);
		Assert.True(wheel == null);
		// After closing, the roulette button's item list must be empty.
		Assert.Empty(Singleton<RouletteButton>.GetSingleton().items);
	}

	[Fact]
	public void ABetThePlayerCannotPayAsksForMore()
	{
		MainRoom();
		Money.AddSilver(6000);
		GameObject.Find("RouletteButton").GetComponent<UIButton>().Press();
		EngineHost.RunFrames(1);
		RouletteController wheel = Object.FindObjectOfType<RouletteController>();

		// With 6000 silver the middle bet cannot be paid. The highlight still moves to it, away
		// from the small bet.
		wheel.MidleSilverB.Press();
		Assert.Equal("Need more", wheel.lotWinText.Text);
		Assert.Equal(wheel.lightColor, wheel.MidleSilverB.renderer.material.color);
		Assert.NotEqual(wheel.lightColor, wheel.SmolSilverB.renderer.material.color);
	}

	[Fact]
	public void TheDailyWheelSpinsFreeOnceThenForAGold()
	{
		MainRoom();
		Money.AddGold(3);
		Object.Instantiate(Resources.Load("Addons/RouletteDayWindowHD"));
		EngineHost.RunFrames(1);
		RouletteDay wheel = Object.FindObjectOfType<RouletteDay>();
		// The first entry is skipped to match Lot, which indexes RewardsList from 1 here.
		Dictionary<string, int> before = wheel.RewardsList.Skip(1).ToDictionary(c => c, Held);

		// The first spin is free, so gold stays at 3. The gold icon then shows that the next spin
		// costs gold.
		wheel.startbutton.Press();
		Assert.Equal(3, Money.TotalGold);
		Assert.True(wheel.GoldIcon.activeSelf);
		Assert.True(EngineHost.RunUntil(() => wheel.startbutton.gameObject.activeSelf, 30f));
		string won = wheel.RewardsList[Lot(wheel.circle)];
		Assert.Equal(before[won] + Amount(won), Held(won));
		Assert.StartsWith("\nYou won:  ", Object.FindObjectOfType<UniversalDialog>().dialogMessageText.Text);

		int gold = Money.TotalGold;
		wheel.startbutton.Press();
		// The second spin takes exactly one gold.
		Assert.Equal(gold - 1, Money.TotalGold);
	}

	[Fact]
	public void TheDailyBonusLightsItsDaysAndAcceptGivesTheDaysSilver()
	{
		MainRoom();
		int accepted = 0;
		DailyBonusPanel panel = Open<DailyBonusPanel>("Addons/DailyBonusPanel");
		// Setup(3, ...) lights the first three days and dims the fourth day and the gold day.
		panel.Setup(3, () => accepted++);
		DailyBonusView[] days = { panel.silver1, panel.silver2, panel.silver3, panel.silver4, panel.gold };
		Assert.Equal(new[] { true, true, true, false, false }, days.Select(d => d.activeView.gameObject.activeSelf));
		Assert.Equal(new[] { false, false, false, true, true }, days.Select(d => d.notActiveView.gameObject.activeSelf));

		// Accept is pressed twice but gives 500 silver and calls back only once, and the panel is
		// destroyed.
		panel.acceptButton.Press();
		panel.acceptButton.Press();
		EngineHost.RunFrames(2);
		Assert.Equal(500, Money.TotalSilver);
		Assert.Equal(1, accepted);
		Assert.True(panel == null);
	}

	[Fact]
	public void RewardCodesGoWhereTheirPrefixSays()
	{
		MainRoom();
		// Codes by prefix: "Gold5" gives 5 gold and "Silver6000" gives 6000 silver. "T000102"
		// gives 2 T0001 and "W000101" gives 1 W0001. "CH10103" gives 3 CH101 in the stuff store,
		// and lower-case "ch00101" gives one ch001 chest.
		Singleton<RouletteButton>.GetSingleton().Addreward(new[] { "Gold5", "Silver6000", "T000102", "CH10103", "ch00101", "W000101" });

		Assert.Equal(new[] { 5, 6000 }, new[] { Money.TotalGold, Money.TotalSilver });
		Assert.Equal(new[] { 2, 1, 0 }, new[] { GS.Player.GetItemsCount("T0001"), GS.Player.GetItemsCount("W0001"), GS.Player.GetItemsCount("CH101") });
		Assert.Equal(3, PlayerStuffAPI.getItemCount("CH101"));
		Assert.Equal(1, GS.Player.State.chests["ch001"]);
	}

	[Fact]
	public void TheLevelUpWindowShowsTheLevelAndLeadsOnFromItsButtons()
	{
		MainRoom(3);
		Utility.ShowLevelUpWindow();
		LevelUpWindow window = Object.FindObjectOfType<LevelUpWindow>();
		Assert.Equal("You have reached level 3!", window.congratulationText.Text);
		// At level 3 the window shows "3" as the added gold.
		Assert.Equal("3", window.numberAddedGoldText.Text);

		window.btnClose.Press();
		EngineHost.RunFrames(1);
		Assert.True(window == null);
		// Closing leads straight to a dialog that asks for an e-mail address.
		Assert.Equal("Please enter your e-mail", Object.FindObjectOfType<UniversalDialog>().dialogMessageText.Text);

		Utility.ShowLevelUpWindow();
		// The plus-energy button leaves the main room for the EnergyWood scene.
		Object.FindObjectOfType<LevelUpWindow>().btnPlusEnergy.Press();
		Assert.Equal("EnergyWood", Application.loadedLevelName);
	}
}

/*
 * Checks the parsed game data and the player's quest, bonus and room-drop logic without loading a
 * scene. FreshPlayer builds a player from a new PlayerState and parses all the resources into the
 * static GS fields, which the PlayerQuestAPI, PlayerBonusAPI and GamePlay calls then read and
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Framework;
using Framework.PlayerQuests;
using UnityEngine;
using Xunit;

public class DataModelTests
{
	/// <summary>
	/// Sets up GS by hand, so the tests that follow do not depend on any scene or on start-up code.
	/// </summary>
	static void FreshPlayer()
	{
		TestWorld.Fresh();
		GS.Player = new Player(new PlayerState());
		GS.resourceParser = new ResourceParser();
		GS.resourceParser.ParseAll();
	}

	[Fact]
	public void TheDataHoldsEveryIdTheCodeNames()
	{
		FreshPlayer();
		ResourceParser data = GS.resourceParser;

		foreach (string id in new[] { "T0001", "T0008", "T0009", "C00001", "C00002", "C00006", "B00001", "B00002", "B00008", "B00009" })
			Assert.NotNull(data.GetObjectInfoForPrefabId(id));
		Assert.NotNull(data.GetNPC("NPC01"));
		foreach (string id in new[] { "r1", "r2", "r3", "r4", "r5", "r6", "r7", "r8", "r9", "r19" })
			Assert.NotNull(data.GetRoomXmlDescription(id));
		foreach (string id in new[] { "G00-4", "G0300", "G0500" })
			Assert.NotNull(data.getQuest(id));
		// Each of these stuff products is looked up with a count of 50 and must be found.
		foreach (string id in new[] { "S00002714", "CR005", "NY001" })
			Assert.NotNull(data.getStuffProfuctForIdAndCount(id, 50));

		// The tutorial's store step shows only BonusesItems[0] and leaves the player 6000 silver for it.
		Assert.Equal("B00001", data.BonusesItems[0].PrefabId);
		Assert.True(data.BonusesItems[0].Price1 <= 6000);

		// Each collection page has four pieces in slots 0..3 and its chargers on the same page.
		Assert.Equal(data.Collections.Count, data.ChargersCollections.Count);
		// Collections and ChargersCollections are matched by page index, so both lists must have
		// the same length and order.
		for (int page = 0; page < data.Collections.Count; page++)
		{
			IEnumerable<InventoryObjectInfo> pieces = data.CollectionsItems.Where(i => i.CollectionId == data.Collections[page].Id);
			Assert.Equal(new[] { 0, 1, 2, 3 }, pieces.Select(i => i.CollectionPos).OrderBy(p => p));
			Assert.NotNull(data.getStuffProduct(data.ChargersCollections[page].ChargersA, 1));
			Assert.NotNull(data.getStuffProduct(data.ChargersCollections[page].ChargersB, 1));
			Assert.NotNull(CollectionEffectsInfo.GetCollectionInfo(data.Collections[page].Id));
		}
	}

	[Fact]
	public void AKillQuestCompletesWhenItsCountIsReached()
	{
		FreshPlayer();
		List<string> completed = new List<string>();
		new GameObject("handler").AddComponent<QuestCompletedHandler>().RegisterAction((id, type) => completed.Add(id + " " + type));
		PlayerQuestAPI.addQuest("G00-4");

		// Killing NPC02 must leave the quest started; only the NPC01 kill completes it, raises a
		// completion event of type kill_mob and sets the kill:NPC01 counter to 1.
		PlayerQuestAPI.getKilledMobs().killMob("NPC02");
		Assert.Equal(PlayerQuestState.Started, PlayerQuestAPI.getQuestState("G00-4"));
		Assert.Empty(completed);

		PlayerQuestAPI.getKilledMobs().killMob("NPC01");
		Assert.Equal(PlayerQuestState.Completed, PlayerQuestAPI.getQuestState("G00-4"));
		Assert.Equal(new[] { "G00-4 kill_mob" }, completed);
		Assert.Equal(1, GS.Player.State.counters["kill:NPC01"]);
	}

	[Fact]
	public void OpeningThePortalCompletesOnlyPortalQuests()
	{
		FreshPlayer();
		List<string> started = new List<string>();
		new GameObject("map").AddComponent<QuestStartedHandler>().RegisterAction((id, type) => started.Add(id));
		PlayerQuestAPI.addQuest("G0300");
		PlayerQuestAPI.addQuest("G0500");
		// Adding G0300 a second time must not raise a second start event.
		PlayerQuestAPI.addQuest("G0300");
		Assert.Equal(new[] { "G0300", "G0500" }, started);

		PlayerQuestAPI.setOpenPortalQuestsToComplete();
		Assert.Equal(PlayerQuestState.Completed, PlayerQuestAPI.getQuestState("G0300"));
		Assert.Equal(PlayerQuestState.Started, PlayerQuestAPI.getQuestState("G0500"));
		Assert.False(PlayerQuestAPI.hasQuest("G00-4"));
	}

	[Fact]
	public void ABonusRunsForItsTimeAndCountsDown()
	{
		FreshPlayer();
		PlayerBonusAPI.addBonus("B00008");
		// A bonus added twice is still one active entry, and its timer is not extended.
		PlayerBonusAPI.addBonus("B00008");
		Assert.True(PlayerBonusAPI.hasActiveBonus("B00008"));
		Assert.False(PlayerBonusAPI.hasActiveBonus("B00009"));

		int seen = 0;
		// The callback is given the stored bonus, so decrementing its remainder changes player
		// state: 7200 seconds (two hours) becomes 7199.
		PlayerBonusAPI.actionOnEveryBonus(b => { seen = b.remainder; b.remainder--; });
		Assert.Equal(2 * 60 * 60, seen);
		Assert.Equal(2 * 60 * 60 - 1, GS.Player.State.bonuses["B00008"]);

		PlayerBonusAPI.removeBonus("B00008");
		Assert.False(PlayerBonusAPI.hasActiveBonus("B00008"));
	}

	[Fact]
	public void ARoomDropsItsPiecesOfThatLightMode()
	{
		FreshPlayer();
		// For room r8, night mode adds I0204 to the I0103 that day mode also drops.
		Func<RoomModeState, string[]> drops = mode => GamePlay.getDropObjectsForRoom("r8", mode).Select(i => i.PrefabId).ToArray();
		Assert.Equal(new[] { "I0103", "I0204" }, drops(RoomModeState.NightText));
		Assert.Equal(new[] { "I0103" }, drops(RoomModeState.DayText));

		HashSet<RoomModeState> modes = new HashSet<RoomModeState>();
		// Over 200 draws, three distinct modes are expected, and Any is never one of them.
		for (int i = 0; i < 200; i++)
			modes.Add(GamePlay.getRandomRoomTimeMode());
		Assert.Equal(3, modes.Count);
		Assert.DoesNotContain(RoomModeState.Any, modes);
	}
}

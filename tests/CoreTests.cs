/*
 * Exercises the main room's start-up and the game-wide helpers through the test engine: player
 * creation, money events, save and reload, modal dialogs, mode changes, taps, energy, inventory,
 * shuffling and the window stack. Each test starts from a fresh save folder via Fresh, and most
 * then load the main room with a new GS component, which sets up the static GS.Player and
 * GS.resourceParser. Checks are made after EngineHost.RunFrames, because dialogs and overlays are
 * destroyed at frame end rather than at once.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CoreTests
{
	/// <summary>
	/// Gives each test a new save folder and clears any modal or active dialog flag a previous test
	/// left set. The folder is returned so a test can restart the engine over the same saved data.
	/// </summary>
	static string Fresh()
	{
		string folder = TestWorld.Fresh();
		Utility.DisableModalDialog();
		Utility.DisableActiveDialog();
		return folder;
	}

	/// <summary>
	/// Counts the dark overlay clones that dialogs place behind themselves, so tests can check that
	/// exactly one overlay exists while a dialog is open and none remain after it closes.
	/// </summary>
	static int Overlays()
	{
		return Object.FindObjectsOfType<Transform>().Count(t => t.name == "DarkTexture(Clone)");
	}

	/// <summary>
	/// The GS component is added by hand after the load because this scene builder does not create
	/// one itself.
	/// </summary>
	static GS MainRoomWithGS()
	{
		Application.LoadLevel("MainRoom");
		return new GameObject("GS").AddComponent<GS>();
	}

	[Fact]
	public void TheMainRoomStartsWithANewPlayer()
	{
		Fresh();
		MainRoomWithGS();

		Assert.True(GS.userInitialized);
		Assert.Same(GS.Player, Game.getPlayer());
		Assert.Equal("Player", GS.Player.getName());
		Assert.Equal("AVA01", GS.Player.getAvatar());
		Assert.Equal(1, GS.Player.GetLevel());
		Assert.Equal(1, GS.Player.FirstTime);
		Assert.Equal(0, Game.getMonetaryManager().TotalGold);
		Assert.Equal(InventoryObjectType.Tools, GS.resourceParser.GetObjectInfoForPrefabId("T0001").ObjectType);
	}

	[Fact]
	public void MoneyChangesReachTheHandlers()
	{
		Fresh();
		MainRoomWithGS();
		List<string> events = new List<string>();
		GameObject bank = new GameObject("bank");
		bank.AddComponent<PlayerGoldChangedHandler>().RegisterAction((o, n, a) => events.Add("gold " + o + " " + n + " " + a));
		bank.AddComponent<PlayerSilverChangedHandler>().RegisterAction((o, n, a) => events.Add("silver " + o + " " + n + " " + a));
		MonetaryManager money = Game.getMonetaryManager();
		Assert.Same(GS.Player.getMonetaryManager(), money);

		// Money is split into a real part and a false part. The calls marked true go to real gold
		// and real silver; the plain AddGold(5) goes to false gold.
		money.AddGold(10, true);
		money.AddGold(5);
		// Removing 8 from 10 real plus 5 false is expected to drain the false part first: 3 from
		// real and 5 from false, returned as {real, false}, leaving 7 real and 0 false.
		int[] taken = money.RemoveGold(8);
		money.AddSilver(1000, true, false);
		money.setFalseSilver(6000, true);

		Assert.Equal(new[] { 3, 5 }, taken);
		Assert.Equal(7, money.TotalGold);
		Assert.Equal(7000, money.TotalSilver);
		// Each event carries old total, new total and the signed change; the setFalseSilver call
		// raises silver from 1000 to 7000, so its change is 6000.
		Assert.Equal(new[] { "gold 0 10 10", "gold 10 15 5", "gold 15 7 -8", "silver 0 1000 1000", "silver 1000 7000 6000" }, events);
		PlayerData data = GS.Player.getPlayerData();
		Assert.Equal(new[] { 7, 0, 1000, 6000 }, new[] { data.getRealGold(), data.getFalseGold(), data.getRealSilver(), data.getFalseSilver() });
	}

	[Fact]
	public void ASavedPlayerComesBackOnTheNextRun()
	{
		string folder = Fresh();
		MainRoomWithGS();
		Player player = GS.Player;
		player.getMonetaryManager().AddGold(12, true);
		player.getMonetaryManager().AddSilver(300);
		player.SetEnergy(17);
		player.State.level = 4;
		player.State.exp = 250;
		player.AddInventoryItem("T0001");
		player.AddInventoryItem("T0001");
		player.setName("Anna");
		player.setAvatar("AVA03");
		string code = LocalSaver.GetPlayerSmallId();
		LocalSaver.save();

		// Restarts the engine over the same folder, so only what LocalSaver wrote can carry over.
		// The scene builder has to be set again after the reset.
		EngineHost.Reset(folder);
		EngineHost.SceneBuilder = Scenes.Build;
		MainRoomWithGS();

		Assert.NotSame(player, GS.Player);
		Assert.Equal(12, Game.getMonetaryManager().TotalGold);
		Assert.Equal(300, Game.getMonetaryManager().TotalSilver);
		Assert.Equal(17, GS.Player.GetEnergy());
		Assert.Equal(4, GS.Player.GetLevel());
		Assert.Equal(250, GS.Player.GetExp());
		Assert.Equal(2, GS.Player.GetItemsCount("T0001"));
		Assert.Equal("Anna", GS.Player.getName());
		Assert.Equal("AVA03", GS.Player.getAvatar());
		// The short player id is expected to be six upper-case letters or digits and to stay the
		// same across the restart.
		Assert.Matches("^[A-Z0-9]{6}$", code);
		Assert.Equal(code, LocalSaver.GetPlayerSmallId());
		Assert.Equal(code, GS.Player.getPlayerData().getSmallId());
		// The level is also written to the player preferences key, separately from the save file.
		Assert.Equal(4, PlayerPrefs.GetInt("MC_PLAYER_LEVEL"));
	}

	[Fact]
	public void TheYesNoDialogRunsTheChosenActionAndLeaves()
	{
		Fresh();
		MainRoomWithGS();
		// Dialogs are given a sound controller and a tutorial controller before they open.
		new GameObject("SoundController").AddComponent<SoundController>();
		new GameObject("TutorialController").AddComponent<TutorialController>();
		List<string> ran = new List<string>();
		GameObject item = new GameObject("T0001(Clone)");

		GameObject dialog = Utility.ShowUniversalDialog("Buy", "Buy the glove?", item, () => ran.Add("yes"), () => ran.Add("no"));
		UniversalDialog view = dialog.GetComponent<UniversalDialog>();
		Assert.Equal("Buy", view.dialogTitleText.Text);
		Assert.Equal("Buy the glove?", view.dialogMessageText.Text);
		// The item object passed to the dialog is re-parented under it, so it is destroyed with
		// the dialog.
		Assert.Same(dialog.transform, item.transform.parent);
		Assert.True(Utility.ExistModalDialog);
		Assert.Equal(1, Overlays());

		view.positiveButton.Press();
		EngineHost.RunFrames(1);
		Assert.Equal(new[] { "yes" }, ran);
		Assert.False(Utility.ExistModalDialog);
		// Unity's overloaded == makes a destroyed object compare equal to null even though the
		// reference is still held.
		Assert.True(dialog == null);
		Assert.Equal(0, Overlays());

		// The second dialog has an empty title, no item and no positive action; only the negative
		// button is pressed, so just the "no" callback runs.
		Utility.ShowUniversalDialog("", "Sure?", null, null, () => ran.Add("no")).GetComponent<UniversalDialog>().negativeButton.Press();
		EngineHost.RunFrames(1);
		Assert.Equal(new[] { "yes", "no" }, ran);
		Assert.Null(Object.FindObjectOfType<UniversalDialog>());
		Assert.False(Utility.ExistModalDialog);
	}

	[Fact]
	public void TheBuyAllDialogFillsInAfterBringingInAndRunsOk()
	{
		Fresh();
		int bought = 0;
		GameObject icon = new GameObject("S00002714");
		// The icon starts at 120 by 60; once the dialog has filled in, it is expected at half
		// that, 60 by 30, which keeps its aspect ratio.
		icon.AddComponent<PackedSprite>().SetSize(120, 60);

		ActionDialog.show(new Vector3(0, 0, -40), "Buy all for 5", new List<GameObject> { icon }, () => bought++, null);
		ActionDialog dialog = Object.FindObjectOfType<ActionDialog>();
		Assert.True(Utility.ExistModalDialog);
		// The text is not set straight away; it shows only after two frames have run.
		Assert.NotEqual("Buy all for 5", dialog.dialogText.Text);

		EngineHost.RunFrames(2);
		Assert.Equal("Buy all for 5", dialog.dialogText.Text);
		PackedSprite shown = dialog.GetComponentsInChildren<PackedSprite>().Single();
		Assert.Equal(new[] { 60f, 30f }, new[] { shown.width, shown.height });

		// A second show while a dialog is already open is expected to be ignored: one dialog
		// remains and bought ends at 1, not 11.
		ActionDialog.show(Vector3.zero, "again", null, () => bought += 10, null);
		Assert.Single(Object.FindObjectsOfType<ActionDialog>());

		dialog.okButton.Press();
		EngineHost.RunFrames(2);
		Assert.Equal(1, bought);
		Assert.Null(Object.FindObjectOfType<ActionDialog>());
		Assert.False(Utility.ExistModalDialog);
	}

	[Fact]
	public void TheMessageBoxAndInfoWindowRunTheirActionOnClose()
	{
		Fresh();
		List<string> ran = new List<string>();

		Utility.ShowMsgBox("Find the clock first", () => ran.Add("ok"), new Vector3(0, 0, -40));
		MsgBox box = Object.FindObjectOfType<MsgBox>();
		Assert.Equal("Find the clock first", box.msgText.Text);
		box.okButton.Press();
		EngineHost.RunFrames(1);
		Assert.Null(Object.FindObjectOfType<MsgBox>());

		GameObject window = (GameObject)Object.Instantiate(PrefabsHolder.GetTextInfoWindowPrefab(), new Vector3(0, 0, -420), Quaternion.identity);
		TextInfoWindow info = window.GetComponent<TextInfoWindow>();
		info.initWithText("No connection", () => ran.Add("retry"));
		EngineHost.RunFrames(2);
		Assert.Equal("No connection", info.sText.Text);
		info.closeButton.Press();
		// The info window's action runs during the button press itself, before any frame runs; the
		// window is destroyed only after later frames.
		Assert.Equal(new[] { "ok", "retry" }, ran);
		EngineHost.RunFrames(2);
		Assert.Null(Object.FindObjectOfType<TextInfoWindow>());
	}

	[Fact]
	public void TheRatePromptOpensTheStorePageOnOkOnly()
	{
		Fresh();
		RatingWindow.CreateWindow();
		EngineHost.RunFrames(2);
		Object.FindObjectOfType<RatingWindow>().cancelButton.Press();
		EngineHost.RunFrames(2);
		Assert.Null(Object.FindObjectOfType<RatingWindow>());
		// Cancel must close the prompt without opening any URL. Only the OK button records one
		// URL, the store page.
		Assert.Empty(EngineHost.OpenedUrls);

		RatingWindow.CreateWindow();
		EngineHost.RunFrames(2);
		Object.FindObjectOfType<RatingWindow>().okButton.Press();
		EngineHost.RunFrames(2);
		Assert.Null(Object.FindObjectOfType<RatingWindow>());
		Assert.Single(EngineHost.OpenedUrls);
		Assert.StartsWith("http://itunes.apple.com/", EngineHost.OpenedUrls[0]);
	}

	[Fact]
	public void GameModeAndTapsReachEveryListener()
	{
		Fresh();
		MainRoomWithGS();
		List<string> seen = new List<string>();
		new GameObject("menu").AddComponent<GameModeChangedHandler>().RegisterAction((o, n) => seen.Add(o + ">" + n));
		new GameObject("hud").AddComponent<GameModeChangedHandler>().RegisterAction((o, n) => seen.Add("hud " + n));
		GameObject castle = new GameObject("Castle");
		castle.transform.position = new Vector3(100, 50, 10);
		castle.AddComponent<BoxCollider>().size = new Vector3(40, 40, 1);
		castle.AddComponent<TapReceiver>().tapAction = pos => seen.Add("tap " + Utility.MCObjName(pos));
		new GameObject("map").AddComponent<MonoBehaviourProbe>().SetTapAction(pos => seen.Add("map " + pos.x));

		// The mode changes from Common to GameMenu and back. Each of the two handlers sees both
		// changes, so the first four entries are mode events.
		Utility.sm(GameMode.GameMenu);
		Assert.Equal(GameMode.GameMenu, Utility.gm);
		Utility.sm(GameMode.Common);
		// Both the castle's TapReceiver and the map probe are expected to receive each of the two
		// taps: the castle reports its name only for the tap at 612, 434, and an empty name for
		// the tap at 10, 10.
		EngineHost.Tap(new Vector2(612, 434));
		EngineHost.RunFrames(3);
		EngineHost.Tap(new Vector2(10, 10));
		EngineHost.RunFrames(3);

		// Entries are sorted before they are compared, so the checks do not depend on the order in
		// which listeners are called.
		Assert.Equal(new[] { "Common>GameMenu", "GameMenu>Common", "hud Common", "hud GameMenu" }, seen.Take(4).OrderBy(s => s, System.StringComparer.Ordinal));
		Assert.Equal(new[] { "map 10", "map 612", "tap ", "tap Castle" }, seen.Skip(4).OrderBy(s => s, System.StringComparer.Ordinal));
	}

	/// <summary>
	/// An empty component; SetTapAction is called on it as on any MonoBehaviour.
	/// </summary>
	class MonoBehaviourProbe : MonoBehaviour
	{
	}

	[Fact]
	public void EnergyStopsAtTheMaximumAndTreesRaiseIt()
	{
		Fresh();
		MainRoomWithGS();
		Player player = GS.Player;
		player.SetEnergy(55);

		// Adding 200 to 55 is capped at the current maximum instead of overflowing it.
		player.AddEnergy(200);
		Assert.Equal(player.GetMaxEnergy(), player.GetEnergy());

		int max = player.GetMaxEnergy();
		// Three level-ups together raise the maximum by 20. Energy stays at the old maximum, so
		// adding 3 gives max + 3, now below the new cap.
		player.MaxEnergyLevelUP(1);
		player.MaxEnergyLevelUP(2);
		player.MaxEnergyLevelUP(3);
		Assert.Equal(max + 20, player.GetMaxEnergy());
		player.AddEnergy(3);
		Assert.Equal(max + 3, player.GetEnergy());
	}

	[Fact]
	public void InventoryItemsAreSortedByTypeAndLeaveAtZero()
	{
		Fresh();
		MainRoomWithGS();
		Player player = GS.Player;
		player.AddInventoryItem("T0001");
		player.AddInventoryWeaponsItem("W0001", 3);
		player.AddInventoryItem("C00001");
		player.AddInventoryItem("B00001");

		Assert.Equal(new[] { "T0001" }, player.GetTools().Select(i => i.PrefabId));
		Assert.Equal(3, player.GetInventoryItem("W0001").Count);
		Assert.Equal(1, player.GetWeaponsCount());
		Assert.Equal("C00001", player.ConsumableItems.Single().objectInfo.PrefabId);
		Assert.Equal("B00001", player.BonusItems.Single().objectInfo.PrefabId);

		// Subtracting the whole count brings the bonus item to zero, which removes it from the
		// inventory, so it is no longer found and three items are left.
		player.ModifyInventoryItemCount("B00001", -player.GetItemsCount("B00001"));
		Assert.False(player.ContainsInventoryItem("B00001"));
		Assert.Null(player.GetInventoryItem("B00001"));
		Assert.Equal(3, player.InventoryItems.Count());
	}

	[Fact]
	public void ASecondMainRoomKeepsThePlayerInMemory()
	{
		Fresh();
		// This builder adds a GS component on every scene load, so the second load of MainRoom
		// creates a second GS alongside the first.
		EngineHost.SceneBuilder = name =>
		{
			Scenes.Build(name);
			new GameObject("GS").AddComponent<GS>();
		};
		Application.LoadLevel("MainRoom");
		GS.Player.getMonetaryManager().setFalseSilver(5500, false);
		Player player = GS.Player;

		Application.LoadLevel("MainRoom");
		EngineHost.RunFrames(1);

		// After one frame the extra GS is expected to be gone, and the original player, with its
		// 5500 false silver, stays in memory.
		Assert.Same(player, GS.Player);
		Assert.Equal(5500, Game.getMonetaryManager().TotalSilver);
		Assert.Single(Object.FindObjectsOfType<GS>());
		Assert.NotNull(Singleton<GS>.GetSingleton());
	}

	[Fact]
	public void ARandomizedListOfThreeComesInEveryOrder()
	{
		Fresh();
		MainRoomWithGS();
		List<InventoryObjectInfo> items = new List<InventoryObjectInfo> { GS.resourceParser.GetObjectInfoForPrefabId("T0001"),
			GS.resourceParser.GetObjectInfoForPrefabId("I0101"), GS.resourceParser.GetObjectInfoForPrefabId("I0102") };
		HashSet<string> orders = new HashSet<string>();
		// Three items have 3! = 6 orders; 300 shuffles are expected to produce all six.
		for (int i = 0; i < 300; i++)
			orders.Add(string.Join(",", Utility.RandomizeList(items).Select(o => o.PrefabId)));
		Assert.Equal(6, orders.Count);
	}

	[Fact]
	public void TheWindowStackAndTheOverlayKeepOneOfEach()
	{
		Fresh();
		Assert.True(Utility.WindowStackIsEmpty);
		Utility.AddToStack(new GameObject("pause"));
		Utility.AddToStack(new GameObject("bank"));
		// Three removals on a two-entry stack: the third runs on an empty stack and must leave it
		// empty without failing.
		Utility.RemoveFromStack();
		Assert.False(Utility.WindowStackIsEmpty);
		Utility.RemoveFromStack();
		Utility.RemoveFromStack();
		Assert.True(Utility.WindowStackIsEmpty);

		// Calling SetActiveDialog twice must still leave only one overlay.
		Utility.SetActiveDialog();
		Utility.SetActiveDialog();
		Assert.Equal(1, Overlays());
		Utility.DisableActiveDialog();
		EngineHost.RunFrames(1);
		Assert.False(Utility.ExistActiveDialog);
		Assert.Equal(0, Overlays());
	}
}

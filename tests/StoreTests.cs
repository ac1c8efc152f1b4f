/*
 * Drives the store, the inventory and related shop windows in a fresh main room. Tests press
 * buttons or tap at object positions, then check money, inventory counts and displayed texts. The
 * helpers tap at a component's world position, confirm the open dialog, count backdrops and fetch
 * a slot's one button. Prices follow from the amounts each purchase takes from the balances.
 */
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class StoreTests
{
	/// <summary>
	/// Fresh world, main room loaded directly or through the loader, then one frame so its
	/// controllers start.
	/// </summary>
	static StoreInventoryController MainRoom(bool throughLoader = false)
	{
		TestWorld.Fresh();
		TestWorld.MainRoom(throughLoader);
		EngineHost.RunFrames(1);
		return StoreInventoryController.Instance;
	}

	static void Tap(Component c)
	{
		Vector3 p = c.transform.position;
		// Uses integer halves of the screen size, so on a 1025-pixel-wide screen world x 0 maps to
		// pixel 512.
		EngineHost.Tap(new Vector2(p.x + Screen.width / 2, p.y + Screen.height / 2));
		EngineHost.RunFrames(3);
	}

	static UniversalDialog Dialog()
	{
		return Object.FindObjectOfType<UniversalDialog>();
	}

	static void Ok()
	{
		Dialog().positiveButton.Press();
		EngineHost.RunFrames(1);
	}

	static int Overlays()
	{
		// Counts backdrop clones anywhere in the scene: an open store shows one and a closed store
		// none.
		return Object.FindObjectsOfType<Transform>().Count(t => t.name == "DarkTexture(Clone)");
	}

	static UIButton Button(Component slot)
	{
		// Single throws if the slot holds no button or more than one.
		return slot.GetComponentsInChildren<UIButton>().Single();
	}

	[Fact]
	public void TheStoreAndInventoryOpenSwitchAndClose()
	{
		StoreInventoryController c = MainRoom();
		MStore store = c.store.GetComponent<MStore>();
		MInventory inventory = c.inventory.GetComponent<MInventory>();

		c.storeButton.Press();
		EngineHost.RunFrames(3);
		Assert.True(c.IsVisible && c.store.activeSelf && !c.inventory.activeSelf);
		Assert.True(store.energyTab.Value);
		Assert.True(store.energyTab.panel.gameObject.activeSelf);
		Assert.False(store.weaponsTab.panel.gameObject.activeSelf);
		Assert.Equal(1, Overlays());

		store.switchToInventory.Press();
		EngineHost.RunFrames(3);
		Assert.True(c.inventory.activeSelf && !c.store.activeSelf);
		Assert.True(inventory.energyTab.Value);
		inventory.switchToStore.Press();
		EngineHost.RunFrames(3);
		Assert.True(c.store.activeSelf && !c.inventory.activeSelf);

		store.closeButton.Press();
		EngineHost.RunFrames(3);
		Assert.False(c.IsVisible || c.store.activeSelf);
		// Closing also moves the store to (5000, 5000, 100) besides deactivating it.
		Assert.Equal(new Vector3(5000, 5000, 100), c.store.transform.position);
		Assert.Equal(0, Overlays());

		c.inventoryButton.Press();
		EngineHost.RunFrames(3);
		Assert.True(c.inventory.activeSelf);
		inventory.closeButton.Press();
		EngineHost.RunFrames(3);
		Assert.False(c.IsVisible || c.inventory.activeSelf);
	}

	[Fact]
	public void OpeningWaitsForDialogsAndTheInventoryStaysShutInASearchRoom()
	{
		StoreInventoryController c = MainRoom();
		// The store press comes while a modal dialog is set, and the inventory press comes in
		// search mode; neither opens anything.
		Utility.SetModalDialog();
		c.storeButton.Press();
		Utility.DisableModalDialog();
		Utility.sm(GameMode.Search);
		c.inventoryButton.Press();
		EngineHost.RunFrames(3);
		Assert.False(c.IsVisible || c.store.activeSelf || c.inventory.activeSelf);

		// In search mode the store still opens and pushes onto the window stack, which
		// HidePanel(null) empties.
		c.storeButton.Press();
		EngineHost.RunFrames(3);
		Assert.True(c.store.activeSelf);
		Assert.False(Utility.WindowStackIsEmpty);
		c.HidePanel(null);
		Assert.True(Utility.WindowStackIsEmpty);
	}

	[Fact]
	public void TheStoreSellsBonusesEnergyAndWeaponPacks()
	{
		StoreInventoryController c = MainRoom();
		MonetaryManager money = Game.getMonetaryManager();
		money.AddSilver(10000);
		money.AddGold(200);
		c.storeButton.Press();
		EngineHost.RunFrames(3);
		MStore store = c.store.GetComponent<MStore>();

		store.bonusesTab.Press();
		EngineHost.RunFrames(2);
		MStoreBonusView glove = store.bonusesTab.panel.GetComponent<MStoreBonusTab>().v00;
		Assert.Equal("5000", Button(glove).Text);
		Tap(glove);
		Assert.Equal("A charm that helps you in the search.\n\nDuration 30 min", Object.FindObjectOfType<HintWindow>().itemDescription.Text);
		// The glove costs 5000 silver, leaving 10000 - 5000 = 5000.
		Button(glove).Press();
		Assert.Equal("BuyAgree".getText(), Dialog().dialogMessageText.Text);
		Ok();
		Assert.Equal(5000, money.TotalSilver);
		Assert.Equal(1, GS.Player.GetItemsCount("B00001"));

		store.energyTab.Press();
		EngineHost.RunFrames(2);
		// The second energy pack costs 3 gold, leaving 200 - 3 = 197.
		Button(store.energyTab.panel.GetComponent<StoreEnergyTab>().views[1]).Press();
		Ok();
		Assert.Equal(197, money.TotalGold);
		Assert.Equal(1, GS.Player.GetItemsCount("C00002"));

		store.weaponsTab.Press();
		EngineHost.RunFrames(2);
		StoreWeaponsTab weapons = store.weaponsTab.panel.GetComponent<StoreWeaponsTab>();
		Assert.Equal(new[] { "1800", "150" }, new[] { Button(weapons.v00).Text, Button(weapons.v12).Text });
		StarText star = weapons.v12.GetComponentInChildren<StarText>();
		Assert.Equal(new[] { "-25%", "100" }, new[] { star.discountText.Text, star.countText.Text });
		// v00 costs 1800 silver (5000 - 1800 = 3200) and v12 costs 150 gold (197 - 150 = 47),
		// giving 10 of W0001 and 100 of W0003.
		Button(weapons.v00).Press();
		Ok();
		Button(weapons.v12).Press();
		Ok();
		Assert.Equal(new[] { 3200, 47 }, new[] { money.TotalSilver, money.TotalGold });
		Assert.Equal(new[] { 10, 100 }, new[] { GS.Player.GetItemsCount("W0001"), GS.Player.GetItemsCount("W0003") });
	}

	[Fact]
	public void TheSearchToolPopupSellsToolsAndCloses()
	{
		StoreInventoryController c = MainRoom();
		Game.getMonetaryManager().AddGold(6);
		// Opened directly; the Compass takes 5 of the 6 gold.
		c.ShowToolSearchPanel();
		EngineHost.RunFrames(2);
		StoreSearchToolPanel panel = Object.FindObjectOfType<StoreSearchToolPanel>();
		Assert.Equal("Compass", panel.m_s01.toolName.Text);

		Button(panel.m_s01).Press();
		Ok();
		Assert.Equal(1, Game.getMonetaryManager().TotalGold);
		Assert.Equal(1, GS.Player.GetItemsCount("T0008"));

		panel.closeButton.Press();
		EngineHost.RunFrames(2);
		Assert.Null(Object.FindObjectOfType<StoreSearchToolPanel>());
		Assert.True(Utility.WindowStackIsEmpty);
	}

	[Fact]
	public void ATapOnEachToolsBuyButtonInThePopupBuysItOnSdAndHd()
	{
		try
		{
			foreach (string screen in new[] { "SD", "HD" })
			{
				// Each pass selects the SD or HD screen variant, and finally clears the override
				// so later tests see the default device.
				DeviceManager.Override = "GOOGLE,ANDROID," + screen + ",free";
				TestWorld.Fresh();
				Application.LoadLevel(screen == "HD" ? "MainRoomHD" : "MainRoom");
				EngineHost.RunFrames(2);
				Game.getMonetaryManager().AddGold(100);
				Game.getMonetaryManager().AddSilver(100000);
				StoreInventoryController.Instance.ShowToolSearchPanel();
				EngineHost.RunFrames(2);
				StoreSearchToolPanel panel = Object.FindObjectOfType<StoreSearchToolPanel>();
				string[] tools = { "T0001", "T0008", "T0009" };
				StoreSearchToolView[] slots = { panel.m_s00, panel.m_s01, panel.m_s02 };
				for (int i = 0; i < slots.Length; i++)
				{
					// A real tap on each buy button, followed by a confirmation, buys exactly one
					// of each tool.
					TestWorld.TapOn(Button(slots[i]));
					Ok();
					Assert.Equal(1, GS.Player.GetItemsCount(tools[i]));
				}
			}
		}
		finally
		{
			DeviceManager.Override = null;
		}
	}

	[Fact]
	public void ShortOfMoneyTheStoreClosesAndTheBankOpens()
	{
		StoreInventoryController c = MainRoom(true);
		Game.getMonetaryManager().AddSilver(999);
		c.storeButton.Press();
		EngineHost.RunFrames(3);
		StoreEnergyView energy = c.store.GetComponent<MStore>().energyTab.panel.GetComponent<StoreEnergyTab>().views[0];

		// 999 silver is not enough for the first energy pack, and the dialog carries the silver
		// sprite.
		Button(energy).Press();
		Assert.Equal("NotEnoughGoldText".getText(), Dialog().dialogMessageText.Text);
		Assert.NotNull(Dialog().transform.Find("SILVER_SPRITE(Clone)"));
		BankController bank = Object.FindObjectOfType<BankController>();
		// Confirming closes the store and opens the bank without spending money or adding the
		// item.
		Dialog().positiveButton.Press();

		Assert.False(c.IsVisible);
		Assert.True(bank.IsVisible);
		Assert.Equal(999, Game.getMonetaryManager().TotalSilver);
		Assert.Equal(0, GS.Player.GetItemsCount("C00001"));
	}

	[Fact]
	public void TheInventoryTabsShowWhatIsHeldAndTheirHints()
	{
		StoreInventoryController c = MainRoom();
		GS.Player.AddInventoryItem("C00001");
		GS.Player.AddInventoryItem("B00002");
		GS.Player.AddInventoryItem("T0001");
		GS.Player.AddInventoryWeaponsItem("W0002", 10);
		PlayerChestAPI.addItem("ch001", 2);
		c.inventoryButton.Press();
		EngineHost.RunFrames(3);
		MInventory inventory = c.inventory.GetComponent<MInventory>();

		InventoryEnergyView energy = inventory.energyTab.panel.GetComponent<InventoryEnergyTab>().v00;
		Assert.Equal(new[] { "Cup of tea", "1" }, new[] { energy.itemName.Text, energy.itemCount.Text });
		Tap(energy);
		HintWindow hint = Object.FindObjectOfType<HintWindow>();
		Assert.Equal(new[] { "Cup of tea", "Gives 10 energy." }, new[] { hint.itemName.Text, hint.itemDescription.Text });

		// Pressing all four tabs in turn leaves only the last one, the chest tab, active.
		inventory.bonusesTab.Press();
		inventory.toolsTab.Press();
		inventory.weaponsTab.Press();
		inventory.chestTab.Press();
		EngineHost.RunFrames(2);
		Assert.Equal("1", inventory.bonusesTab.panel.GetComponent<InventoryBonusesTab>().v00.itemCount.Text);
		Assert.Equal("Magnifier", inventory.toolsTab.panel.GetComponent<InventoryItemsTab>().v00.itemName.Text);
		Assert.Equal("10", inventory.weaponsTab.panel.GetComponent<InventoryWeaponsPanel>().v00.countText.Text);
		InventoryChestView chest = inventory.chestTab.panel.GetComponent<InventoryChestTab>().views[0];
		Assert.Equal(new[] { "Wooden chest", "2" }, new[] { chest.itemName.Text, chest.itemCount.Text });
		Assert.True(inventory.chestTab.panel.gameObject.activeSelf);
		Assert.False(inventory.weaponsTab.panel.gameObject.activeSelf);
	}

	[Fact]
	public void NextOnTheLastInventoryPageWrapsToTheFirst()
	{
		StoreInventoryController c = MainRoom();
		GS.Player.AddInventoryItem("C00001");
		GS.Player.AddInventoryItem("B00002");
		c.inventoryButton.Press();
		EngineHost.RunFrames(3);
		MInventory inventory = c.inventory.GetComponent<MInventory>();
		InventoryEnergyTab energy = inventory.energyTab.panel.GetComponent<InventoryEnergyTab>();
		InventoryBonusesTab bonuses = inventory.bonusesTab.panel.GetComponent<InventoryBonusesTab>();

		// With one item per tab, next on the only page wraps back to page 0.
		energy.nextButton.Press();
		Assert.Equal(0, energy.currentPage);
		Assert.Equal("Cup of tea", energy.v00.itemName.Text);
		inventory.bonusesTab.Press();
		EngineHost.RunFrames(2);
		bonuses.nextButton.Press();
		Assert.Equal("Golden owl charm", bonuses.v00.itemName.Text);
	}

	[Fact]
	public void UsingAnItemSpendsOneAndDoesItsWork()
	{
		StoreInventoryController c = MainRoom();
		GS.Player.SetEnergy(20);
		GS.Player.AddInventoryItem("C00001");
		GS.Player.AddInventoryItem("B00002");
		GS.Player.AddInventoryItem("B00002");
		PlayerChestAPI.addItem("ch001", 1);
		c.inventoryButton.Press();
		EngineHost.RunFrames(3);
		MInventory inventory = c.inventory.GetComponent<MInventory>();

		InventoryEnergyView energy = inventory.energyTab.panel.GetComponent<InventoryEnergyTab>().v00;
		// Using the cup adds 10 energy (20 + 10 = 30) and, since it was the last cup, empties its
		// view.
		Button(energy).Press();
		EngineHost.RunFrames(1);
		Assert.Equal(30, GS.Player.GetEnergy());
		Assert.Equal(0, GS.Player.GetItemsCount("C00001"));
		Assert.Empty(energy.itemName.Text);

		inventory.bonusesTab.Press();
		EngineHost.RunFrames(2);
		InventoryBonusView bonus = inventory.bonusesTab.panel.GetComponent<InventoryBonusesTab>().v00;
		// One of the two held charms is used, activating the bonus and leaving a count of 1.
		Button(bonus).Press();
		EngineHost.RunFrames(1);
		Assert.True(PlayerBonusAPI.hasActiveBonus("B00002"));
		Assert.Equal("1", bonus.itemCount.Text);

		inventory.chestTab.Press();
		EngineHost.RunFrames(2);
		// Opening the chest shows the drop window and removes the chest from the chest manager.
		Button(inventory.chestTab.panel.GetComponent<InventoryChestTab>().views[0]).Press();
		EngineHost.RunFrames(1);
		ChestDropWindow drop = Object.FindObjectOfType<ChestDropWindow>();
		Assert.Equal("chestDropTitleTrue".getText(), drop.titleText.Text);
		Assert.Equal(0, GS.Player.getChestItemManager().getItemCount("ch001"));
	}

	[Fact]
	public void ActiveBonusesCountDownEachSecondAndLeaveAtZero()
	{
		MainRoom();
		// A three-second bonus is written straight into the player state.
		GS.Player.State.bonuses["B00009"] = 3;
		ActiveBonusesController bonuses = Object.FindObjectOfType<ActiveBonusesController>();
		SpriteText shown = null;
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		while (shown == null && clock.Elapsed.TotalSeconds < 10)
		{
			// The loop sleeps in real time between frames, so the countdown runs on wall-clock
			// time. The view gets up to 10 seconds to appear and must show between 0 and 3 seconds
			// left.
			Thread.Sleep(50);
			EngineHost.RunFrames(1);
			shown = bonuses.GetComponentInChildren<SpriteText>();
		}
		Assert.Matches("^00:00:0[0-3]$", shown.Text);
		Assert.Equal("Great energy charm", shown.GetComponentInParent<BonusHint>().mObjectInfo.getNameLoc());

		// Waits until 20 seconds from the start for the bonus to lapse; the extra frame after the
		// loop lets the view drop its hint.
		while (PlayerBonusAPI.hasActiveBonus("B00009") && clock.Elapsed.TotalSeconds < 20)
		{
			Thread.Sleep(50);
			EngineHost.RunFrames(1);
		}
		EngineHost.RunFrames(1);
		Assert.False(PlayerBonusAPI.hasActiveBonus("B00009"));
		Assert.Null(bonuses.GetComponentInChildren<BonusHint>());
	}

	[Fact]
	public void APortalKeyItemIsBoughtFromItsView()
	{
		MainRoom();
		Game.getMonetaryManager().AddGold(8);
		// A portal panel built by hand, with one key-item view and the buttons it uses.
		GameObject panel = new GameObject("PortalPanel");
		PortalPanel portal = panel.AddComponent<PortalPanel>();
		portal.openPortalButton = new GameObject("open").AddComponent<UIButton>();
		portal.openPortalButton.spriteText = portal.openPortalButton.gameObject.AddComponent<SpriteText>();
		portal.buyAllButton = new GameObject("buyAll").AddComponent<UIButton>();
		StuffView view = new GameObject("stuff").AddComponent<StuffView>();
		view.transform.parent = panel.transform;
		view.stuffId = "S00002712";
		view.buyStuffButton = new GameObject("buy").AddComponent<UIButton>();
		view.stuffCountText = new GameObject("count").AddComponent<SpriteText>();
		view.stuffNameText = new GameObject("name").AddComponent<SpriteText>();
		portal.stuffViews = new[] { view };
		EngineHost.RunFrames(1);
		// Before the purchase the count reads 0 of 1 inside tags that differ from those after it,
		// and the price reads 5 gold.
		Assert.Equal(new[] { "[#FF0000]0[#000000]/1", "5" }, new[] { view.stuffCountText.Text, view.buyStuffButton.Text });

		view.buyStuffButton.Press();
		Ok();

		Assert.Equal(1, PlayerStuffAPI.getItemCount("S00002712"));
		// 8 - 5 = 3 gold is left; with the one key held, the buy button hides and the open button
		// becomes enabled.
		Assert.Equal(3, Game.getMonetaryManager().TotalGold);
		Assert.Equal("[#000000]1[#000000]/1", view.stuffCountText.Text);
		Assert.False(view.buyStuffButton.gameObject.activeSelf);
		Assert.True(portal.openPortalButton.controlIsEnabled);
	}

	[Fact]
	public void ADroppedKeyItemCountsAtOnceAndFliesOffOnce()
	{
		MainRoom();
		MonsterGenerator.Instance.ReleaseMonsters();
		Transform silver = new GameObject("HUDv2").AddComponent<HUDv2>().silverView = new GameObject("silver").transform;
		silver.position = new Vector3(300, 300, 0);
		StuffObject drop = new GameObject("CR003").AddComponent<StuffObject>();
		drop.gameObject.AddComponent<BoxCollider>().size = new Vector3(50, 50, 1);
		StuffObject late = new GameObject("CR004").AddComponent<StuffObject>();

		drop.startObject(GS.resourceParser.getStuffData("CR003"), 2);
		late.startObject(GS.resourceParser.getStuffData("CR004"), 1);
		// A drop adds its count to the player's stuff as soon as it starts, before any tap.
		Assert.Equal(2, PlayerStuffAPI.getItemCount("CR003"));
		// The tapped and collected drop still exists right after and is gone within 0.6 s. The
		// untapped one goes on its own within five more seconds, and neither adds to the counts a
		// second time.
		Tap(drop);
		drop.CollectLoot();
		Assert.True(drop != null);
		EngineHost.RunSeconds(0.6f);
		Assert.True(drop == null);
		Assert.True(late != null);
		EngineHost.RunSeconds(5f);
		Assert.True(late == null);
		Assert.Equal(new[] { 2, 1 }, new[] { PlayerStuffAPI.getItemCount("CR003"), PlayerStuffAPI.getItemCount("CR004") });
	}

	[Fact]
	public void TheChargerStoreBuysUntilEnoughAreHeld()
	{
		MainRoom();
		Game.getMonetaryManager().AddSilver(5000);
		GameObject go = (GameObject)Object.Instantiate(PrefabsHolder.getChangersStorePrefab(), new Vector3(0, 0, -50), Quaternion.identity);
		ChargersStore store = go.GetComponent<ChargersStore>();
		store.Init(GS.resourceParser.ChargersCollections[1]);
		ChargersStoreA a = store.chargerA.GetComponentInChildren<ChargersStoreA>();
		UIButton buy = a.GetComponentInChildren<UIButton>();
		Assert.Equal(new[] { "0/2", "1500" }, new[] { a.chargerCount.Text, buy.Text });
		Assert.Equal("0/1", store.chargerB.GetComponentInChildren<ChargersStoreB>().chargerCount.Text);

		// Three presses buy only two: A needs 2 at 1500 silver each, so 5000 - 3000 = 2000, and
		// the third press does nothing once the button is disabled.
		buy.Press();
		buy.Press();
		buy.Press();

		Assert.Equal(2, PlayerStuffAPI.getItemCount("CH103"));
		Assert.Equal(2000, Game.getMonetaryManager().TotalSilver);
		Assert.Equal(new[] { "2/2", "You_have_chargers".getText() }, new[] { a.chargerCount.Text, buy.Text });
		Assert.False(buy.controlIsEnabled);
	}
}

/*
 * Runs the full game through the test engine to check localisation, opening chests from the
 * inventory, the bank tabs, the not-enough-money dialog and server banners. The Press helper is
 * the common step: it presses a button, runs two frames so the window it opens can be built, then
 * finds that window. Dispose puts back the device override and English text, so tests that change
 * either leave no trace for the next one.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Brimeno;
using Brimeno.Promo;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class FixesTests : IDisposable
{
	public void Dispose()
	{
		DeviceManager.Override = null;
		Localizator.readLangFile(GameLanguage.English);
	}

	/// <summary>
	/// Returns null if no component of type T exists after the two frames.
	/// </summary>
	static T Press<T>(UIButton button) where T : Component
	{
		button.Press();
		EngineHost.RunFrames(2);
		return Object.FindObjectOfType<T>();
	}

	[Fact]
	public void EveryNameTheDataListsHasItsTextInBothLanguages()
	{
		// Only these attributes hold text keys; any value that Localizator returns unchanged
		// counts as having no text in that language.
		string[] attributes = { "name", "desc", "speech", "task", "start", "end", "key", "icon" };
		foreach (GameLanguage language in new[] { GameLanguage.English, GameLanguage.Russian })
		{
			Localizator.readLangFile(language);
			foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", "Data"), "*.xml"))
				foreach (XAttribute key in XDocument.Load(file).Descendants().Attributes().Where(a => attributes.Contains(a.Name.LocalName)))
					Assert.True(Localizator.getText(key.Value) != key.Value, language + " lacks " + key.Value);
		}
	}

	[Fact]
	public void EveryChestOpensFromTheInventoryAndItsStuffGoesToTheStuffOnly()
	{
		TestWorld.Fresh();
		TestWorld.MainRoom();
		StoreInventoryController c = StoreInventoryController.Instance;
		string[] chests = { "ch001", "ch002", "ch003" };
		foreach (string id in chests)
		{
			ChestEffect effect = GS.resourceParser.getChestEffect(id);
			// Every drop probability is set to 1, so each chest drops all of its items and the
			// counts checked below are fixed.
			for (int i = 0; i < effect.ItemsCount(); i++)
				effect.getDropProb()[i] = 1f;
			PlayerChestAPI.addItem(id, 1);
		}
		c.inventoryButton.Press();
		EngineHost.RunFrames(3);
		MInventory inventory = c.inventory.GetComponent<MInventory>();
		inventory.chestTab.Press();
		EngineHost.RunFrames(2);

		foreach (string id in chests)
		{
			InventoryChestView view = inventory.chestTab.panel.GetComponent<InventoryChestTab>().views.First(v => v.data != null && v.data.getChestId() == id);
			ChestDropWindow drop = Press<ChestDropWindow>(view.GetComponentsInChildren<UIButton>().Single());
			Assert.Equal(GS.resourceParser.getChestEffect(id).ItemsCount(), drop.dropList.Count);
			// A leftover "_name" in the first drop's label would mean the text key was shown
			// instead of its text.
			Assert.DoesNotContain("_name", ((Component)drop.dropList.GetItem(0)).GetComponent<ChestDropName>().dropNeme.text);
			drop.okButton.Press();
			EngineHost.RunFrames(2);
		}

		// Each of these stuff ids must end up at a count of exactly 1 after all three chests are
		// opened.
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, new[] { "CH101", "CH102", "CH103", "CH104", "CR005", "S00002714" }.Select(PlayerStuffAPI.getItemCount));
		// Items that are not stuff must land in the player's inventory; the ordinal sort makes the
		// comparison independent of the order they were added in.
		Assert.Equal(new[] { "B00001", "C00001", "C00002", "C00006", "I0101", "T0001", "T0008", "T0009" }, GS.Player.InventoryItems.Select(i => i.PrefabId).OrderBy(i => i, StringComparer.Ordinal));
		inventory.bonusesTab.Press();
		EngineHost.RunFrames(2);
		Assert.Equal("Owl charm", inventory.bonusesTab.panel.GetComponent<InventoryBonusesTab>().v00.itemName.Text);
		inventory.toolsTab.Press();
		EngineHost.RunFrames(2);
		Assert.Equal("Magnifier", inventory.toolsTab.panel.GetComponent<InventoryItemsTab>().v00.itemName.Text);
	}

	[Fact]
	public void TheNookBankOpensOnItsGoldTabAndSwitchesTabs()
	{
		// The device override is set before the world is built, so the main room is created for
		// that device; Dispose clears it.
		DeviceManager.Override = "NOOK";
		TestWorld.Fresh();
		TestWorld.MainRoom(true);
		// Half a second passes before the bank button is pressed.
		EngineHost.RunSeconds(0.5f);
		ActionBankWindow window = Press<ActionBankWindow>(Object.FindObjectOfType<ActionBankButton>().startbutton);
		MBank bank = Press<MBank>(window.startbutton);
		GameObject gold = bank.goldTab.panel.gameObject, silver = bank.silverTab.panel.gameObject;
		Assert.Equal(new[] { true, false }, new[] { gold.activeSelf, silver.activeSelf });

		bank.silverTab.Press();
		EngineHost.RunFrames(2);
		Assert.Equal(new[] { false, true }, new[] { gold.activeSelf, silver.activeSelf });
		bank.goldTab.Press();
		EngineHost.RunFrames(2);
		Assert.Equal(new[] { true, false }, new[] { gold.activeSelf, silver.activeSelf });
	}

	[Fact]
	public void TheNotEnoughMoneyDialogsBankButtonOpensTheBank()
	{
		TestWorld.Fresh();
		TestWorld.MainRoom(true);
		EngineHost.RunFrames(1);
		Utility.ShowNotEnoughMoneyDialog();

		Assert.NotNull(Press<BankPanel>(Object.FindObjectOfType<NotEnoughMoneyDialog>().bankButton));
		Assert.True(Singleton<BankController>.GetSingleton().IsVisible);
	}

	[Fact]
	public void TheStartWindowAndLaterTheMainRoomShowTheServersBanners()
	{
		// The server URL is saved here and put back in the finally block, so later tests reach the
		// normal server again.
		string url = HelperWWW.ServerUrl;
		using (GameServer.Server server = new GameServer.Server())
		{
			HelperWWW.ServerUrl = server.Url;
			try
			{
				// The server's own banners are cleared first, so only the five added here can be
				// shown.
				server.Banners.Clear();
				for (int i = 1; i <= 5; i++)
					server.AddBanner("other" + i, "Other game " + i, "3,1,5");
				TestWorld.Fresh();
				Application.LoadLevel("Loader");
				PromoBannerController promo = Object.FindObjectOfType<PromoBannerController>();
				StartedWindowCarusel start = promo.startWindow.GetComponent<StartedWindowCarusel>();
				// The start window's banner text is polled for up to two seconds until it shows
				// the third game.
				Assert.True(EngineHost.RunUntil(() => start.promoGameText.Text == "Other game 3", 2f));

				start.playButton.Press();
				// FirstTime is set to 0 once play is pressed.
				GS.Player.FirstTime = 0;
				Assert.True(EngineHost.RunUntil(() => GameObject.Find("AnimationManager") != null, 2f));
				BannerAnimationManager slider = GameObject.Find("AnimationManager").GetComponent<BannerAnimationManager>();
				Assert.True(EngineHost.RunUntil(() => slider.SmallBanner != null, 3f));
				Assert.StartsWith("other", slider.SmallBanner.GetComponent<BannerObject>().bannerID);
			}
			finally
			{
				HelperWWW.ServerUrl = url;
			}
		}
	}
}

/*
 * Drives the game's bank and related purchase screens end to end through the test engine host.
 * Each test rebuilds the world with TestWorld.Fresh, walks to the main room and then presses
 * buttons, runs frames and checks panel texts, balances, PlayerPrefs keys and what the game wrote
 * to the console. The device and language come from environment variables, and store payment
 * answers come from static test hooks (OnePF.OpenIAB.AnswerPaid, mp.MpUtils.AnswerPaidCredit). All
 * of these outlive a single test, so Dispose puts them back and restores the console.
 */
using System;
using System.IO;
using System.Reflection;
using Brimeno;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class BankTests : IDisposable
{
	/// <summary>
	/// The real console is kept so Dispose can restore it; log collects everything the game prints,
	/// and the tests search it for event names such as purchaseFailedEvent.
	/// </summary>
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();

	public BankTests()
	{
		// xUnit builds a new instance for each test, so each test starts with an empty log.
		Console.SetOut(log);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		// Environment variables and the static payment hooks persist across tests, so they are
		// cleared here or the next test would inherit a device, a language or a store that pays.
		Environment.SetEnvironmentVariable("GAME_DEVICE", null);
		Environment.SetEnvironmentVariable("GAME_LANG", null);
		OnePF.OpenIAB.AnswerPaid = false;
		mp.MpUtils.AnswerPaidCredit = 0;
	}

	/// <summary>
	/// Loads the Loader scene and runs the engine until a level whose name starts with MainRoom is
	/// loaded, failing the test if that takes longer than the 30f limit; a TutorialController is
	/// then added and half a second is run before returning.
	/// </summary>
	static void ToMainRoom()
	{
		Application.LoadLevel("Loader");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName.StartsWith("MainRoom"), 30f));
		new GameObject("TutorialController").AddComponent<TutorialController>();
		EngineHost.RunSeconds(0.5f);
	}

	/// <summary>
	/// GAME_DEVICE is set before the world is rebuilt, so a device string such as
	/// "AMAZON,ANDROID,SD,free" is already in place when the game starts; null removes the variable
	/// and gives the default (offer-wall) bank.
	/// </summary>
	static BankController MainRoom(string device = null)
	{
		Environment.SetEnvironmentVariable("GAME_DEVICE", device);
		TestWorld.Fresh();
		ToMainRoom();
		return Singleton<BankController>.GetSingleton();
	}

	/// <summary>
	/// Two frames let the panel appear; the result is null if ShowBank opened nothing.
	/// </summary>
	static BankPanel OpenBank(BankController bank)
	{
		bank.ShowBank();
		EngineHost.RunFrames(2);
		return Object.FindObjectOfType<BankPanel>();
	}

	static MonetaryManager Money
	{
		get { return Game.getMonetaryManager(); }
	}

	[Fact]
	public void TheBankOpensWithTheCataloguePacksAndCloses()
	{
		BankController bank = MainRoom();
		// The 7 gold is added before opening, so the panel must show it on its first draw.
		Money.AddGold(7, true);

		BankPanel panel = OpenBank(bank);
		// A second ShowBank on an open bank must not create a second panel, which the Single check
		// below proves.
		bank.ShowBank();
		EngineHost.RunFrames(2);

		Assert.Single(Object.FindObjectsOfType<BankPanel>());
		Assert.True(bank.IsVisible);
		Assert.Equal("7", panel.playerGoldCount.Text);
		Assert.Equal(Money.TotalSilver.ToString(), panel.playerSilverCount.Text);
		// Pack order: index 0 is the 10000 silver pack and index 4 the 1200 gold pack, matching
		// the coin prefabs found under them.
		Assert.Equal(new[] { "10000", "35", "80", "500", "1200" }, Array.ConvertAll(panel.mBankViews, v => v.countText.Text));
		Assert.NotNull(panel.mBankViews[0].transform.Find("SilverCoins(Clone)"));
		Assert.NotNull(panel.mBankViews[4].transform.Find("GoldCoins(Clone)"));
		Assert.NotNull(panel.transform.Find("DarkTexture(Clone)"));

		panel.closeButton.Press();
		EngineHost.RunFrames(2);
		// Uses UnityEngine.Object's == to see a destroyed panel as null; Assert.Null would not
		// treat a destroyed object as null.
		Assert.True(panel == null);
		Assert.False(bank.IsVisible);

		// While a modal dialog is flagged, ShowBank opens no panel.
		Utility.SetModalDialog();
		bank.ShowBank();
		EngineHost.RunFrames(2);
		Assert.Null(Object.FindObjectOfType<BankPanel>());
	}

	[Fact]
	public void TheOpenBankFollowsTheBalance()
	{
		BankPanel panel = OpenBank(MainRoom());

		// The panel is already open, so these checks prove that it follows balance changes; gold
		// starts at 0, so 12 is the whole balance.
		Money.AddGold(12, true);
		Money.AddSilver(300, true, false);

		Assert.Equal(Money.TotalGold.ToString(), panel.playerGoldCount.Text);
		Assert.Equal("12", panel.playerGoldCount.Text);
		Assert.Equal(Money.TotalSilver.ToString(), panel.playerSilverCount.Text);
	}

	[Fact]
	public void APackIsCreditedOnlyWhenTheStoreAnswersPaid()
	{
		BankPanel panel = OpenBank(MainRoom());
		// With PLAYER_ACTION_BANK at 1, the first credit is paid at face value (35, not 35 * 3).
		// The back-key test leaves the key unset and expects the tripled amount.
		PlayerPrefs.SetInt("PLAYER_ACTION_BANK", 1);
		int silver = Money.TotalSilver;

		// Without AnswerPaid the store answers unpaid: no gold, and a purchaseFailedEvent in the
		// log.
		panel.mBankViews[1].buyButton.Press();
		Assert.Equal(0, Money.TotalGold);
		Assert.Contains("purchaseFailedEvent", log.ToString());

		OnePF.OpenIAB.AnswerPaid = true;
		panel.mBankViews[1].buyButton.Press();
		panel.mBankViews[0].buyButton.Press();

		// Index 1 is the 35 gold pack and index 0 is the 10000 silver pack, so silver rises by
		// exactly 10000.
		Assert.Contains("SucceededPurchase gold_35", log.ToString());
		Assert.Equal(35, Money.TotalGold);
		Assert.Equal(silver + 10000, Money.TotalSilver);
		Assert.Equal("35", panel.playerGoldCount.Text);
	}

	[Fact]
	public void BoughtGoldStaysAfterAQuitByTheBackKey()
	{
		// The save folder is kept so that Fresh(folder) below reloads the same save instead of a
		// new one.
		string folder = TestWorld.Fresh();
		TestWorld.MainRoom(true);
		EngineHost.RunFrames(1);
		TestWorld.TapOn(GameObject.Find("GUIController").transform.Find("bankButton"));
		EngineHost.RunFrames(2);
		BankPanel panel = Object.FindObjectOfType<BankPanel>();
		OnePF.OpenIAB.AnswerPaid = true;
		panel.mBankViews[1].buyButton.Press();
		TestWorld.TapOn(panel.closeButton);
		// Escape opens the QuitWindowPanel. Its quit button must leave the bought gold in the
		// save.
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.RunFrames(2);
		TestWorld.TapOn(Object.FindObjectOfType<QuitWindowPanel>().quitButton);
		Assert.True(EngineHost.QuitRequested);

		TestWorld.Fresh(folder);
		TestWorld.MainRoom(true);
		// PLAYER_ACTION_BANK was never set in this test, so the 35 gold pack was tripled: 35 * 3 =
		// 105.
		Assert.Equal(35 * 3, Money.TotalGold);
	}

	[Fact]
	public void TheActionButtonOpensTheBankAndTheNextCreditIsTripledOnce()
	{
		MainRoom();
		ActionBankButton button = Object.FindObjectOfType<ActionBankButton>();
		Assert.True(button.startbutton.gameObject.activeSelf);

		button.startbutton.Press();
		ActionBankWindow window = button.GetComponentInChildren<ActionBankWindow>();
		EngineHost.RunFrames(1);
		// One frame after the press, the action window is checked at a scale of 0.54.
		Assert.Equal(0.54f, window.transform.localScale.x);
		window.startbutton.Press();
		EngineHost.RunFrames(2);
		BankPanel panel = Object.FindObjectOfType<BankPanel>();
		window.closeButton.Press();
		EngineHost.RunFrames(1);
		Assert.True(window == null);

		OnePF.OpenIAB.AnswerPaid = true;
		// The 80 gold pack (index 2) is bought first and tripled to 240. The following 35 pack is
		// credited plain, giving 240 + 35 = 275. The flag is now 1 and the action button has been
		// destroyed.
		panel.mBankViews[2].buyButton.Press();
		EngineHost.RunFrames(1);
		panel.mBankViews[1].buyButton.Press();

		Assert.Equal(240 + 35, Money.TotalGold);
		Assert.Equal(1, PlayerPrefs.GetInt("PLAYER_ACTION_BANK"));
		Assert.True(button == null);
	}

	[Fact]
	public void OnWP8TheOfferSlotsSellBySms()
	{
		// A WP8 device string replaces the offer walls with SMS-sold offer slots.
		BankPanel panel = OpenBank(MainRoom("WIN8_DIKOBRAZ,WP8,SD,free"));
		PlayerPrefs.SetInt("PLAYER_ACTION_BANK", 1);
		BankViewOffer silverOffer = panel.mBankViewOffers[1];
		int silver = Money.TotalSilver;

		Assert.Equal("Fortumo gold coins", panel.mBankViewOffers[0].offerText.Text);
		Assert.Equal("Buy by SMS", silverOffer.offerButton.Text);
		Assert.NotNull(silverOffer.transform.Find("SilverCoins(Clone)"));

		// With AnswerPaidCredit at 0 the SMS purchase credits nothing. Setting it to 500 credits
		// exactly 500 silver.
		silverOffer.offerButton.Press();
		EngineHost.RunFrames(2);
		Assert.Equal(silver, Money.TotalSilver);

		mp.MpUtils.AnswerPaidCredit = 500;
		silverOffer.offerButton.Press();
		EngineHost.RunFrames(2);
		Assert.Equal(silver + 500, Money.TotalSilver);
	}

	[Fact]
	public void OnGoogleTheOfferSlotsOpenTheOfferWalls()
	{
		BankPanel panel = OpenBank(MainRoom());

		Assert.Equal("Free gold for offers", panel.mBankViewOffers[0].offerText.Text);
		Assert.Equal("Free gold for videos", panel.mBankViewOffers[1].offerText.Text);
		Assert.Equal("Free", panel.mBankViewOffers[1].offerButton.Text);

		// Pressing both offer walls only leaves failure lines in the log in this setup.
		panel.mBankViewOffers[0].offerButton.Press();
		panel.mBankViewOffers[1].offerButton.Press();

		Assert.Contains("actionFailed:MAINMENU", log.ToString());
		Assert.Contains("onOWShowFailEvent", log.ToString());

		Brimeno.Commerce.SuperSonicSystem superSonic = Object.FindObjectOfType<Brimeno.Commerce.SuperSonicSystem>();
		// The balance is checked right after StartCoroutine with no frames run, so the 20 gold
		// must be added before the coroutine's first yield.
		superSonic.StartCoroutine(superSonic.addMoney(20));
		Assert.Equal(20, Money.TotalGold);
	}

	[Fact]
	public void TheSaleWindowShowsTheBundlesAndGrantsWhatItShows()
	{
		MainRoom();
		GameObject go = (GameObject)Object.Instantiate(PrefabsHolder.getSaleWindowPrefab());
		SaleWindow sale = go.GetComponent<SaleWindow>();
		sale.init();
		sale.show();
		EngineHost.RunFrames(2);

		Assert.True(Utility.ExistActiveDialog);
		// Three bundles at 1500, 80 and 5 gold. The middle one shows two frames of "x 5" and an
		// empty third frame.
		Assert.Equal(new[] { "1500", "80", "5" }, Array.ConvertAll(sale.productViews, v => v.goldCountText.Text));
		DealProductView gift999 = sale.productViews[1];
		Assert.Equal(new[] { "x 5", "x 5", "" }, Array.ConvertAll(gift999.frames, f => f.countText.Text));
		Assert.NotNull(gift999.frames[0].transform.Find("T0008(Clone)"));
		Assert.Equal("$ Buy", gift999.buyButton.Text);

		// The first press is unpaid and credits nothing. After AnswerPaid, the 80 and 5 bundles
		// give 85 gold in total. PLAYER_ACTION_BANK stays 0, so sale bundles are not tripled.
		gift999.buyButton.Press();
		Assert.Equal(0, Money.TotalGold);
		OnePF.OpenIAB.AnswerPaid = true;
		gift999.buyButton.Press();
		sale.productViews[2].buyButton.Press();

		Assert.Equal(85, Money.TotalGold);
		Assert.Equal(5, GS.Player.GetItemsCount("T0008"));
		Assert.Equal(5, GS.Player.GetItemsCount("C00002"));
		Assert.Equal(3, GS.Player.GetItemsCount("T0001"));
		Assert.Equal(0, PlayerPrefs.GetInt("PLAYER_ACTION_BANK"));

		sale.closeButton.Press();
		EngineHost.RunFrames(2);
		Assert.True(go == null);
		Assert.False(Utility.ExistActiveDialog);
	}

	[Fact]
	public void TheNotEnoughMoneyDialogClosesByEitherButton()
	{
		MainRoom();
		// The same dialog is opened twice. Each of the two buttons must close it and clear the
		// modal flag.
		foreach (string button in new[] { "bankButton", "cancelButton" })
		{
			Utility.ShowNotEnoughMoneyDialog();
			NotEnoughMoneyDialog dialog = Object.FindObjectOfType<NotEnoughMoneyDialog>();
			Assert.True(Utility.ExistModalDialog);
			dialog.transform.Find(button).GetComponent<UIButton>().Press();
			EngineHost.RunFrames(1);
			Assert.True(dialog == null);
			Assert.False(Utility.ExistModalDialog);
		}
	}

	[Fact]
	public void TheTrialPromptSpeaksTheSystemLanguageAndStays()
	{
		MainRoom();
		GameObject prefab = (GameObject)Resources.Load("Dialogs/TrialWindow", typeof(GameObject));
		// GAME_LANG is changed between the two instantiations, so each window takes the language
		// that was current when it was created.
		Environment.SetEnvironmentVariable("GAME_LANG", "ru");
		TrialWindow ru = ((GameObject)Object.Instantiate(prefab)).GetComponent<TrialWindow>();
		Environment.SetEnvironmentVariable("GAME_LANG", "en");
		TrialWindow en = ((GameObject)Object.Instantiate(prefab)).GetComponent<TrialWindow>();

		Assert.Equal("Купить", ru.buttonText.Text);
		Assert.Equal("Purchase Now", en.buttonText.Text);
		Assert.StartsWith("Trial version expired", en.mainText.Text);

		// The purchase button only logs that buying is unavailable. The window stays open.
		en.button.Press();
		EngineHost.RunFrames(2);
		Assert.Contains("Buy full version is not available", log.ToString());
		Assert.False(en == null);
	}

	[Fact]
	public void OnAmazonTheOldTabbedBankOpens()
	{
		// An Amazon device string gives the older tabbed MBank on the same BankPanel.
		BankController bank = MainRoom("AMAZON,ANDROID,SD,free");
		BankPanel panel = OpenBank(bank);
		MBank old = panel.GetComponent<MBank>();

		Assert.NotNull(old);
		Assert.Equal("10000", panel.mBankViews[0].countText.Text);
		// Switching to the gold tab and then to the silver tab must leave the gold tab off and its
		// panel hidden.
		old.ActivateTab(BankTabType.GoldTab);
		old.ActivateTab(BankTabType.SilverTab);
		EngineHost.RunFrames(2);
		Assert.False(old.goldTab.Value);
		Assert.False(panel.transform.Find("goldPanel").gameObject.activeSelf);

		old.closeButton.Press();
		EngineHost.RunFrames(2);
		Assert.True(panel == null);
		Assert.False(bank.IsVisible);
	}

	[Fact]
	public void TheNativeBridgeAddsStoredEnergyAndCountsSessions()
	{
		string folder = TestWorld.Fresh();
		ToMainRoom();
		// Energy 10 and an energy_interval of 560 are saved, then the same folder is reloaded. The
		// start-up path must add 3 energy (13) and count a second session.
		GS.Player.SetEnergy(10);
		LocalSaver.save();
		PlayerPrefs.SetFloat("energy_interval", 560f);
		PlayerPrefs.Save();

		TestWorld.Fresh(folder);
		ToMainRoom();

		Assert.Equal(13, GS.Player.GetEnergy());
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerSession"));
	}

	[Fact]
	public void InASearchRoomTheBankPausesTheTimerAndLeavesTheWindowStack()
	{
		BankController bank = MainRoom();
		// The window stack is emptied first, so the later emptiness check only sees what the bank
		// adds and removes.
		while (!Utility.WindowStackIsEmpty)
			Utility.RemoveFromStack();
		Application.LoadLevel("SearchRoom");
		SearchRoomTimer timer = new GameObject("SearchRoomTimer").AddComponent<SearchRoomTimer>();
		timer.timeLeft = 60f;
		// Search mode is restored to Common in the finally block, so a failed assertion cannot
		// leave later tests in search mode.
		Utility.sm(GameMode.Search);
		try
		{
			BankPanel panel = OpenBank(bank);
			EngineHost.RunSeconds(1f);
			// The timer must hold at 60 while the bank is open and run again once it closes.
			Assert.Equal(60f, timer.timeLeft);
			Assert.False(Utility.WindowStackIsEmpty);

			panel.closeButton.Press();
			EngineHost.RunSeconds(1f);
			Assert.True(timer.timeLeft < 60f);
			Assert.True(Utility.WindowStackIsEmpty);
		}
		finally
		{
			Utility.sm(GameMode.Common);
		}
	}

	[Fact]
	public void TheBankThatTheTreeOpensInTheWoodLeavesTheWindowStackAsItWas()
	{
		TestWorld.Fresh();
		TestWorld.MainRoom(true);
		EngineHost.RunFrames(1);
		Application.LoadLevel("EnergyWood");
		EngineHost.RunFrames(2);
		// The bank here is opened from the energy tree's upgrade button, not from the main room
		// GUI.
		TestWorld.TapOn(Object.FindObjectOfType<ClickOnTree>());
		Object.FindObjectOfType<EnergyTreeWindow>().UpgradeBtn.Press();
		EngineHost.RunFrames(2);
		BankPanel panel = Object.FindObjectOfType<BankPanel>();
		Assert.True(Singleton<BankController>.GetSingleton().IsVisible);

		panel.closeButton.Press();
		EngineHost.RunFrames(2);
		Assert.True(panel == null);
		Assert.True(Utility.WindowStackIsEmpty);
	}

	[Fact]
	public void ABuyIsIgnoredWhileAModalDialogIsUpAndTheCloseToo()
	{
		BankController bank = MainRoom();
		BankPanel panel = OpenBank(bank);
		OnePF.OpenIAB.AnswerPaid = true;

		// The modal flag is set after the panel is open. Both the buy and the close presses must
		// then be ignored: no gold is added and the panel stays.
		Utility.SetModalDialog();
		panel.mBankViews[1].buyButton.Press();
		panel.closeButton.Press();
		EngineHost.RunFrames(2);

		Assert.Equal(0, Money.TotalGold);
		Assert.True(bank.IsVisible);
		Assert.False(panel == null);
	}
}

/*
 * Runs the loader against a local game server to test the commerce settings, the ad networks and
 * the promotion banners. The constructor and Dispose bracket each test. The constructor makes a
 * fresh world and points the server address at the local server; Dispose restores the address,
 * device override and platform and closes the server. Banner tests either fetch banners from the
 * server or use the local list with the loader's onward chain removed. They then drive the start
 * window carousel, the sliding small banner and the full-screen banner, and check counts, clicks
 * and opened links.
 */
using System;
using System.IO;
using Brimeno;
using Brimeno.Commerce;
using Brimeno.Promo;
using UnityEngine;
using Xunit;
using static TestWorld;
using Object = UnityEngine.Object;

public class PromoTests : IDisposable
{
	/// <summary>
	/// One server per test instance. xUnit makes a new instance for each test, so no banner or
	/// click state carries over.
	/// </summary>
	readonly GameServer.Server server = new GameServer.Server();
	/// <summary>
	/// The address in place before the test, captured at construction and put back in Dispose.
	/// </summary>
	readonly string serverUrl = HelperWWW.ServerUrl;

	public PromoTests()
	{
		TestWorld.Fresh();
		HelperWWW.ServerUrl = server.Url;
	}

	public void Dispose()
	{
		HelperWWW.ServerUrl = serverUrl;
		DeviceManager.Override = null;
		Application.platform = RuntimePlatform.LinuxPlayer;
		server.Dispose();
	}

	/// <summary>The Loader with its promo controller on the local banner list and the loader chain held.</summary>
	static PromoBannerController LocalPromo(bool inMemory = false)
	{
		// The controller is switched to the local list before its first frame runs. The loader
		// object is destroyed so nothing moves on to the main room until play is pressed.
		Application.LoadLevel("Loader");
		PromoBannerController promo = Object.FindObjectOfType<PromoBannerController>();
		promo.isSaveLocalInMemory = inMemory;
		promo.isServer = false;
		Object.Destroy(Object.FindObjectOfType<MainRoomLoader>().gameObject);
		EngineHost.RunFrames(1);
		return promo;
	}

	static StartedWindowCarusel Window(PromoBannerController promo)
	{
		return promo.startWindow.GetComponent<StartedWindowCarusel>();
	}

	static BannerObject Front(StartedWindowCarusel window)
	{
		// The front banner is the one whose description equals the window's promo text.
		return Array.Find(Object.FindObjectsOfType<BannerObject>(), b => b.getDescription() == window.promoGameText.Text);
	}

	static BannerObject Big()
	{
		// The full-screen banner is picked as the one that has a close button.
		return Array.Find(Object.FindObjectsOfType<BannerObject>(), b => b.closeButton != null);
	}

	static CommerceController Commerce()
	{
		Application.LoadLevel("Loader");
		// The controller counts as ready once it exists and its step is no longer -1, with five
		// seconds allowed.
		Assert.True(EngineHost.RunUntil(() => CommerceController.getInstance() != null && CommerceController.getInstance().getStepShow() != -1, 5f));
		return CommerceController.getInstance();
	}

	[Fact]
	public void CommerceSetupTakesTheServerSettings()
	{
		server.Commerce["ad_applovin"] = new[] { 3, 2 };
		server.Commerce["ad_chartboost"] = new[] { 1, 5 };
		CommerceController commerce = Commerce();

		GooglePlayManager manager = commerce.GetComponent<GooglePlayManager>();
		// Each network's order is the second number of its entry, and the asserted step is 3.
		Assert.Equal(new[] { 2, 5 }, new[] { manager.orderAppLovin, manager.orderChartBoost });
		Assert.Equal(3, commerce.getStepShow());
	}

	[Fact]
	public void AFailedCommerceListKeepsTheDefaults()
	{
		// The request to an unreachable path fails, so both orders and the step stay at 1.
		HelperWWW.ServerUrl = server.Url + "/gone";
		CommerceController commerce = Commerce();

		GooglePlayManager manager = commerce.GetComponent<GooglePlayManager>();
		Assert.Equal(new[] { 1, 1 }, new[] { manager.orderAppLovin, manager.orderChartBoost });
		Assert.Equal(1, commerce.getStepShow());
	}

	[Fact]
	public void WindowAdsShowEveryStepShowScenesOnTheWeightedNetwork()
	{
		// On an Amazon Android device the Amazon network serves. Each interstitial attempt here
		// raises the failed-to-load event, which the test counts.
		DeviceManager.Override = "AMAZON";
		Application.platform = RuntimePlatform.Android;
		server.Commerce["ad_amazon"] = new[] { 2, 1 };
		server.Commerce["ad_chartboost"] = new[] { 2, 0 };
		int noAd = 0;
		Action<string> count = m => noAd++;
		AmazonAdListener.InterstitialFailedToLoadAd += count;
		try
		{
			Application.LoadLevel("Loader");
			Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainRoom", 30f));
			int before = noAd;
			int[] shown = new int[4];
			for (int i = 0; i < 4; i++)
			{
				Application.LoadLevel("MainRoom");
				// Counts are cumulative from before the loop. The sequence 1,1,2,2 means an ad on
				// the first and third of the four loads, one for every two scenes.
				shown[i] = noAd - before;
			}

			Assert.Equal(new[] { 1, 1, 2, 2 }, shown);
		}
		finally
		{
			// The handler is removed in finally so a failed assert does not leave it counting in
			// later tests.
			AmazonAdListener.InterstitialFailedToLoadAd -= count;
		}
	}

	[Fact]
	public void TheStaticBannerShowsOnlyInTheBannerLevels()
	{
		DeviceManager.Override = "WINDOWS,WP8";
		Windows_Ad_Plugin.Helper ad = Windows_Ad_Plugin.Helper.Instance;
		Application.LoadLevel("Loader");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainRoom", 30f));
		// The banner is built in the main room and gone on entering the wood, where two more
		// seconds do not rebuild it.
		Assert.True(EngineHost.RunUntil(() => ad.IsBuilt(), 2f));

		Application.LoadLevel("EnergyWood");
		Assert.False(ad.IsBuilt());
		EngineHost.RunSeconds(2f);
		Assert.False(ad.IsBuilt());
	}

	[Fact]
	public void AWindowAdOnWindows81ComesWithItsCloseContainer()
	{
		DeviceManager.Override = "WINDOWS,WIN8";
		// The helper's earlier ad is torn down first so the container found below comes from this
		// run.
		Windows_Ad_Plugin.Helper.Instance.HandleDestruction();
		Application.LoadLevel("Loader");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainRoom", 30f));
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("container(Clone)") != null, 2f));
	}

	[Fact]
	public void PromoDataTakesTheServerBannersWithTheirImages()
	{
		// Removing one image makes its banner drop out after the download: five banners arrive and
		// four remain.
		server.Images.Remove("game2@1x.png");
		Application.LoadLevel("Loader");
		PromoBannerController promo = Object.FindObjectOfType<PromoBannerController>();
		promo.isServer = true;
		EngineHost.RunFrames(1);
		Assert.Equal(5, promo.Data.getCountBanners());
		Assert.NotNull(promo.GetComponent<BannerDownloaderManager>());

		Window(promo).playButton.Press();
		// The download counts as finished once its downloader component is gone.
		Assert.True(EngineHost.RunUntil(() => promo.GetComponent<BannerDownloaderManager>() == null, 10f));
		Assert.Equal(new[] { "game1", "game3", "game4", "game5" }, promo.Data.BannerList.ConvertAll(b => b.getID()));
		foreach (IBannerItem banner in promo.Data.BannerList)
		{
			// Each banner's texture key maps to a server image URL built from its id, and every
			// loaded image is 40 pixels wide.
			Assert.Equal(server.Url + "/promo/image?name=" + banner.getID() + "@1x.png", banner.getTexture("@1x.png"));
			Assert.Equal(40, promo.Data.getTexture(banner.getTexture(".png")).width);
		}
	}

	[Fact]
	public void BannersWithoutImagesAreDroppedAndAnEmptyListRemovesTheController()
	{
		server.Images.Clear();
		Application.LoadLevel("Loader");
		PromoBannerController promo = Object.FindObjectOfType<PromoBannerController>();
		promo.isServer = true;
		EngineHost.RunFrames(1);
		Window(promo).playButton.Press();

		// With no images every banner is dropped and the controller is destroyed. Unity's
		// overloaded null check then sees promo as null, while its Data can still be read.
		Assert.True(EngineHost.RunUntil(() => promo == null, 10f));
		Assert.Empty(promo.Data.InternetBannerList);
	}

	[Fact]
	public void AStartWindowRefreshedWithNoBannersLetsPlayEndTheDownload()
	{
		server.Images.Clear();
		// Console output goes to a string so the log can be checked, and it is restored in
		// finally.
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try
		{
			Application.LoadLevel("Loader");
			PromoBannerController promo = Object.FindObjectOfType<PromoBannerController>();
			EngineHost.RunFrames(1);
			StartedWindowCarusel window = Window(promo);
			// Turning the carousel forces a refresh, and once the list is empty the window text is
			// cleared.
			TapOn(window.leftButton);
			Assert.True(EngineHost.RunUntil(() => promo.Data.BannerList.Count == 0, 5f));
			EngineHost.RunSeconds(1f);
			Assert.Equal("", window.promoGameText.Text);

			// Even with no banners, play must still end the download and remove the controller.
			TapOn(window.playButton);
			Assert.True(EngineHost.RunUntil(() => promo == null, 5f));
		}
		finally
		{
			Console.SetOut(console);
		}
		// No exception may appear in the log, and the completion line must.
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.Contains("ALL BANNER DOWNLOAD COMPLETE", log.ToString());
	}

	[Fact]
	public void LocalBannersKeptInMemoryShowTheirOwnImages()
	{
		BannerObject front = Front(Window(LocalPromo(true)));

		// With the in-memory option, the front banner's texture is the very object of the bundled
		// resource, and its file counts as cached.
		Assert.Same(Resources.Load("Cross/Promotion/local/images/game3@1x", typeof(Texture2D)), front.texture);
		Assert.True(SaveManager.isTextureFromCache("images/game3@1x.png"));
	}

	[Fact]
	public void TheStartWindowCarouselTurnsAndPlayGoesOn()
	{
		PromoBannerController promo = LocalPromo();
		StartedWindowCarusel window = Window(promo);
		Func<int, string> text = i => promo.Data.LocalBannerList[i].getDescription();
		Assert.Equal("Try our other games:", window.upperText.Text);
		Assert.Equal("Play Now", window.playButtonText.Text);
		// The window starts on the third local banner; left moves to the fourth and right moves
		// back.
		Assert.Equal(text(2), window.promoGameText.Text);

		TestWorld.TapOn(window.leftButton);
		EngineHost.RunSeconds(1f);
		Assert.Equal(text(3), window.promoGameText.Text);
		TestWorld.TapOn(window.rightButton);
		EngineHost.RunSeconds(1f);
		Assert.Equal(text(2), window.promoGameText.Text);
		// A 20-pixel drag followed by three seconds of run time leaves a different banner in
		// front.
		EngineHost.Drag(new Vector2(600, 500), new Vector2(20, 0));
		EngineHost.RunSeconds(3f);
		Assert.NotEqual(text(2), window.promoGameText.Text);

		TestWorld.TapOn(window.playButton);
		// Play moves on to the main room at once, with no frame run.
		Assert.Equal("MainRoom", Application.loadedLevelName);
	}

	[Fact]
	public void BannerLevelsGetTheSlidingAndTheFullScreenBanners()
	{
		PromoBannerController promo = LocalPromo();
		Window(promo).playButton.Press();
		GS.Player.FirstTime = 0;
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("AnimationManager") != null, 2f));
		BannerAnimationManager slider = GameObject.Find("AnimationManager").GetComponent<BannerAnimationManager>();
		Assert.True(EngineHost.RunUntil(() => slider.SmallBanner != null, 11f));
		// The small banner starts more than half the slide distance below its show position and
		// reaches that position within 1.5 seconds, compared to one decimal place.
		Assert.True(slider.SmallBanner.transform.position.y < promo.start_show_position.y - promo.start_distanse / 2);
		EngineHost.RunSeconds(1.5f);
		Assert.Equal(promo.start_show_position.y, slider.SmallBanner.transform.position.y, 1);

		Application.LoadLevel("MainRoom");
		BannerObject big = Array.Find(Object.FindObjectsOfType<BannerObject>(), b => b.closeButton != null);
		// Reloading the main room brings the full-screen banner. Its icon shows the whole texture,
		// and closing it destroys it and clears is_banner_big.
		Assert.True(promo.is_banner_big);
		Assert.Equal(new Rect(0, 0, 1, 1), big.icon.uvRect);
		big.closeButton.Press();
		EngineHost.RunFrames(1);
		Assert.True(big == null);
		Assert.False(promo.is_banner_big);
	}

	[Fact]
	public void AFullScreenBannerClickedOutsideTheBannerLevelsLeavesTheSlidingBannersGoing()
	{
		PromoBannerController promo = LocalPromo();
		Window(promo).playButton.Press();
		GS.Player.FirstTime = 0;
		// Up to 90 seconds are allowed for the small banners to cycle to id 4.
		Assert.True(EngineHost.RunUntil(() => promo.current_banner_small_id == 4, 90f));

		Application.LoadLevel("EnergyWood");
		// In the wood the full-screen banner is clicked rather than closed. That drops the count
		// to 4 and clears the big flag.
		Big().button.Press();
		EngineHost.RunFrames(1);
		Assert.Equal(4, promo.Data.getCountBanners());
		Assert.False(promo.is_banner_big);

		Application.LoadLevel("MainRoom");
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("AnimationManager") != null, 2f));
		BannerAnimationManager slider = GameObject.Find("AnimationManager").GetComponent<BannerAnimationManager>();
		// Back in the main room, the small banners must still arrive.
		Assert.True(EngineHost.RunUntil(() => slider.SmallBanner != null, 15f));
	}

	[Fact]
	public void TheFullScreenBannersGoOnAfterASlidingBannerClickShortensTheList()
	{
		PromoBannerController promo = LocalPromo();
		Window(promo).playButton.Press();
		GS.Player.FirstTime = 0;
		EngineHost.RunSeconds(2f);
		// Eight main room loads, each closing any full-screen banner that appears, move the
		// full-screen rotation on before the small banner is clicked.
		for (int i = 0; i < 8; i++)
		{
			Application.LoadLevel("MainRoom");
			if (Big() != null)
				Big().closeButton.Press();
			EngineHost.RunFrames(1);
		}
		BannerAnimationManager slider = GameObject.Find("AnimationManager").GetComponent<BannerAnimationManager>();
		Assert.True(EngineHost.RunUntil(() => slider.SmallBanner != null, 15f));
		EngineHost.RunSeconds(1.5f);
		slider.SmallBanner.GetComponent<BannerObject>().button.Press();
		// The sliding banner click removes its banner and leaves 4, yet the next load still shows
		// a full-screen banner.
		Assert.Equal(4, promo.Data.getCountBanners());

		Application.LoadLevel("MainRoom");
		Assert.NotNull(Big());
	}

	[Fact]
	public void ABannerClickIsCountedOpensTheStoreAndRemovesTheBanner()
	{
		PromoBannerController promo = LocalPromo();
		BannerObject front = Front(Window(promo));
		int clicks = 0;

		TestWorld.TapOn(front.button);
		// The click is reported to the server once for that banner's id, and the banner's link is
		// the only URL opened.
		Assert.True(EngineHost.RunUntil(() => server.Clicks.TryGetValue(front.bannerID, out clicks), 5f));
		Assert.Equal(1, clicks);
		Assert.Equal(new[] { front.bannerURL }, EngineHost.OpenedUrls);
		Assert.Equal(4, promo.Data.getCountBanners());
		Assert.Null(promo.Data.getBanner(front.bannerID));
	}

	[Fact]
	public void TheFrontBannerPressedTwiceRemovesOneBanner()
	{
		PromoBannerController promo = LocalPromo();
		BannerObject front = Front(Window(promo));

		TapOn(front.button);
		// A second tap on the same object removes nothing more, so the count stays at 4.
		TapOn(front.button);
		Assert.Equal(4, promo.Data.getCountBanners());
		Assert.Null(promo.Data.getBanner(front.bannerID));
	}

	[Fact]
	public void WithoutPlayTheChainGoesOnWithTheDownloadAndTheSmallBanners()
	{
		string folder = TestWorld.Fresh();
		TestWorld.MainRoom();
		// A first session is saved, and a fresh world on the same folder then loads it, so the
		// loader starts from saved data.
		LocalSaver.save();
		TestWorld.Fresh(folder);
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try
		{
			Application.LoadLevel("Loader");
			Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainRoom", 30f));
			Assert.True(EngineHost.RunUntil(() => GameObject.Find("AnimationManager") != null, 5f));
			BannerAnimationManager slider = GameObject.Find("AnimationManager").GetComponent<BannerAnimationManager>();
			Assert.True(EngineHost.RunUntil(() => slider.SmallBanner != null, 20f));
			// Left to run without a press on play, the chain reaches the main room and starts the
			// small banners. It must still finish the download without logging an exception.
			EngineHost.RunSeconds(5f);
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.Contains("ALL BANNER DOWNLOAD COMPLETE", log.ToString());
	}

	[Fact]
	public void PlayGivesTheFirstLessonInTheDevicesLanguage()
	{
		try
		{
			// Each language runs from a fresh world, with GAME_LANG set before the loader starts.
			foreach ((string lang, string text) in new[] { ("ru", "Добро пожаловать в замок!"), ("en", "Welcome to the castle!") })
			{
				TestWorld.Fresh();
				Environment.SetEnvironmentVariable("GAME_LANG", lang);
				Application.LoadLevel("Loader");
				EngineHost.RunFrames(1);
				TapOn(Window(Object.FindObjectOfType<PromoBannerController>()).playButton);
				EngineHost.RunSeconds(0.6f);
				Assert.Equal(text, Object.FindObjectOfType<TutorialWindow>().tutorialText.Text);
			}
		}
		finally
		{
			// The variable is cleared and English is reloaded so later tests read English texts.
			Environment.SetEnvironmentVariable("GAME_LANG", null);
			Localizator.readLangFile(GameLanguage.English);
		}
	}
}

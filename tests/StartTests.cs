/*
 * Checks that the loader scene runs through to the main room, with its progress bar advancing in
 * sevenths on the way, and that an unready controller keeps the chain waiting.
 */
using System.Collections.Generic;
using Brimeno;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void LoaderChainReachesTheMainRoom()
	{
		TestWorld.Fresh();
		Application.LoadLevel("Loader");
		UIProgressBar bar = Object.FindObjectOfType<MainRoomLoader>().progressBar;
		List<float> values = new List<float>();
		EngineHost.RunUntil(() =>
		{
			// Records each distinct bar value once, so the list holds the steps: 0, then 4/7, 5/7
			// and 6/7 before the main room loads.
			if (values.Count == 0 || values[values.Count - 1] != bar.Value)
				values.Add(bar.Value);
			return Application.loadedLevelName == "MainRoom";
		}, 30f);

		Assert.Equal("MainRoom", Application.loadedLevelName);
		Assert.Equal(new[] { 0f, 4 / 7f, 5 / 7f, 6 / 7f }, values);
		Assert.True(PlayerPrefs.HasKey("LOG_MC"));
		Assert.NotNull(StoreController.getInstance().getProductInfo("gold_35"));
	}

	[Fact]
	public void AnUnreadyControllerHoldsTheChainBack()
	{
		TestWorld.Fresh();
		Application.LoadLevel("Loader");
		EngineHost.RunFrames(1);
		SocialNetworkingController social = SocialNetworkingController.getInstance();
		// With isInit false the loader stays put for ten seconds; setting it back lets the chain
		// finish.
		social.isInit = false;
		EngineHost.RunSeconds(10f);
		Assert.Equal("Loader", Application.loadedLevelName);

		social.isInit = true;
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainRoom", 5f));
	}
}

using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the engine's part (scenes and frames), loads the "Loader" scene and lets the game run
/// into the main room for a few seconds of game time.
/// </summary>
public static class Program
{
	public static void Main()
	{
		string data = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(Path.GetTempPath(), "game-example");
		EngineHost.Reset(data);
		EngineHost.SceneBuilder = Scenes.Build;
		new GameServer.Server(new Uri(HelperWWW.ServerUrl).Port);
		Application.LoadLevel("Loader");
		UIProgressBar bar = UnityEngine.Object.FindObjectOfType<MainRoomLoader>().progressBar;
		float shown = 0f;
		if (!EngineHost.RunUntil(() =>
		{
			if (bar.Value != shown)
				Console.WriteLine("Loading bar: " + (shown = bar.Value).ToString("0.00"));
			return Application.loadedLevelName.StartsWith("MainRoom");
		}, 60f))
		{
			Console.WriteLine("The main room was not reached");
			Environment.Exit(1);
		}
		EngineHost.RunSeconds(5f);
		Console.WriteLine("Scene: " + Application.loadedLevelName + ", LOG_MC kept: " + PlayerPrefs.HasKey("LOG_MC"));
		Console.WriteLine("Promo banners: " + Brimeno.PromoBannerController.getInstance().Data.getCountBanners());
		Console.WriteLine("Gold: " + Game.getMonetaryManager().TotalGold + ", silver: " + Game.getMonetaryManager().TotalSilver);
	}
}

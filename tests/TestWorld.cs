using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine world in its own persistent folder, with the start's scenes, as a new run of the game:
/// the game's once-per-run flags and dialog state are clear again.
/// </summary>
public static class TestWorld
{
	static readonly (Type, string)[] runFlags =
	{
		(typeof(TutorialController), "created"), (typeof(BankController), "mStarted"), (typeof(XCODE), "started"),
		(typeof(EnergyCounter), "mStarted"), (typeof(TimeMachineController), "_started"),
		(typeof(SocialController), "mStarted"), (typeof(RemoteNotificationHandler), "mStarted"),
		(typeof(Brimeno.Promo.BannerUtility), "downloaderNext"),
	};

	public static string Fresh(string folder = null)
	{
		folder = folder ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		EngineHost.Reset(folder);
		EngineHost.SceneBuilder = Scenes.Build;
		foreach ((Type type, string name) in runFlags)
			type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		GS.Player = null;
		TutorialController.ForceSkipTutorial = false;
		Utility.DisableModalDialog();
		Utility.DisableActiveDialog();
		Utility.DisableActiveDialogWithoutDark();
		Utility.sm(GameMode.Common);
		while (!Utility.WindowStackIsEmpty)
			Utility.RemoveFromStack();
		return folder;
	}

	/// <summary>
	/// The main room of a player who has been through the tutorial, straight or through the loader chain
	/// (which brings the persistent controllers of the Loader scene).
	/// </summary>
	public static void MainRoom(bool throughLoader = false)
	{
		Application.LoadLevel(throughLoader ? "Loader" : "MainRoom");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainRoom", 30f));
		GS.Player.FirstTime = 0;
	}

	public static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	/// <summary>
	/// A tap at the screen point of the component's collider (or of its position, without one), run until the tap has
	/// gone up.
	/// </summary>
	public static void TapOn(Component target)
	{
		BoxCollider box = target.GetComponent<BoxCollider>();
		Vector3 p = Camera.main.WorldToScreenPoint(box ? box.transform.TransformPoint(box.center) : target.transform.position);
		EngineHost.Tap(new Vector2(p.x, p.y));
		EngineHost.RunFrames(3);
	}
}

using UnityEngine;

/// <summary>
/// The host's part of the scenes: the root objects that each scene holds in the game's editor.
/// </summary>
public static class Scenes
{
	public static void Build(string name)
	{
		switch (name)
		{
			case "Loader":
				BuildLoader();
				break;
			case "MainRoom":
			case "MainRoomHD":
				BuildMainRoom();
				break;
		}
	}

	private static void BuildLoader()
	{
		new GameObject("CrossCore").AddComponent<CrossCore>();
		new GameObject("CommerceController").AddComponent<Brimeno.CommerceController>();
		new GameObject("SocialNetworkingController").AddComponent<Brimeno.SocialNetworkingController>();
		new GameObject("StoreController").AddComponent<Brimeno.StoreController>();
		GameObject loader = new GameObject("MainRoomLoader");
		GameObject bar = new GameObject("progressBar");
		bar.transform.parent = loader.transform;
		loader.AddComponent<MainRoomLoader>().progressBar = bar.AddComponent<UIProgressBar>();

		// bank
		new GameObject("XCODE").AddComponent<XCODE>();

		// ads and promo
	}

	private static void BuildMainRoom()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -1000f);
		camera.AddComponent<Camera>().orthographic = true;
		new GameObject("GS").AddComponent<GS>();
		new GameObject("SoundController").AddComponent<SoundController>();

		// bank
		new GameObject("BankController").AddComponent<BankController>();
		new GameObject("EffectsController").AddComponent<EffectsController>();
		Object.Instantiate(Resources.Load("Scenes/ActionBankButton", typeof(GameObject))).name = "ActionBankButton";

		// store and inventory
		Object.Instantiate(Resources.Load("Scenes/StoreInventoryController")).name = "StoreInventoryController";
		new GameObject("ActiveBonusesController").AddComponent<ActiveBonusesController>();

		// collections, chests, roulette

		// map

		// energy, quests, tutorial

		// social
		new GameObject("DbHandler").AddComponent<DbHandler>();
		new GameObject("SocialController").AddComponent<SocialController>();
		new GameObject("RemoteNotificationHandler").AddComponent<RemoteNotificationHandler>();
		new GameObject("MusicController").AddComponent<MusicController>();
		new GameObject("Console").AddComponent<ConsoleGui>().enabled = false;
		Object.Instantiate(Resources.Load("Scenes/HUDv2")).name = "HUDv2";
		GameObject social = new GameObject("SocialControllerActivator");
		social.transform.position = new Vector3(420f, -250f, 0f);
		social.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
		social.AddComponent<SocialControllerActivator>();
	}
}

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
			case "MainRoom_OldGame":
			case "MainRoomHD_OldGame":
				BuildMainRoom();
				break;
			case "SorceressRoom":
			case "SorceressRoomHD":
				BuildSearchRoom("r8");
				break;
			case "Cript":
			case "CriptHD":
				BuildSearchRoom("r9");
				break;
			case "NorthPole":
			case "NorthPoleHD":
				BuildSearchRoom("r19");
				break;
			case "EnergyWood":
			case "EnergyWoodHD":
				BuildEnergyWood();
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

		// map
		new GameObject("SystemButtonController").AddComponent<SystemButtonController>();

		// ads and promo
		Brimeno.PromoBannerController promo = new GameObject("PromoBannerController").AddComponent<Brimeno.PromoBannerController>();
		promo.next_room_name = DeviceManager.isScreenHD() ? "MainRoomHD" : "MainRoom";
		// The server's banners wait for the start window's Play, which the loader chain does not wait for.
		promo.isServer = false;
		promo.startWindow = (GameObject)Object.Instantiate(Resources.Load("Scenes/StartWindow", typeof(GameObject)));
	}

	private static void BuildMainRoom()
	{
		AddCamera();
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
		Object.Instantiate(Resources.Load("Scenes/CollectionsPanelController")).name = "CollectionsPanelController";
		Object.Instantiate(Resources.Load("Scenes/MonsterChestController")).name = "MonsterChestController";
		Object.Instantiate(Resources.Load("Scenes/RouletteButton")).name = "RouletteButton";

		// map
		Object.Instantiate(Resources.Load("Scenes/Map"));
		new GameObject("PortalRoomController").AddComponent<PortalRoomController>();
		new GameObject("CriptEnter").AddComponent<CriptEnter>();
		new GameObject("SnowballEnter").AddComponent<SnowballEnter>();
		Object.Instantiate(Resources.Load("Scenes/WoodGate"));
		Object.Instantiate(Resources.Load("Scenes/TimeMachine"));
		new GameObject("TimeMachineController").AddComponent<TimeMachineController>();
		new GameObject("CoroutineController").AddComponent<CoroutineController>();

		// energy, quests, tutorial
		new GameObject("EnergyCounter").AddComponent<EnergyCounter>();
		GameObject[] lines = { (GameObject)Resources.Load("NPC/Line1", typeof(GameObject)) };
		new GameObject("MonsterGenerator").AddComponent<MonsterGenerator>().linePrefabs = lines;
		new GameObject("TutorialMonsterGenerator").AddComponent<TutorialMonsterGenerator>().linePrefabs = lines;
		Object.Instantiate(Resources.Load("Scenes/GUIController")).name = "GUIController";
		Object.Instantiate(Resources.Load("Scenes/QuestController")).name = "QuestController";
		Object.Instantiate(Resources.Load("Scenes/TutorialController")).name = "TutorialController";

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
		UIButton socialPanel = new GameObject("SocialPanelButton").AddComponent<UIButton>();
		socialPanel.scriptWithMethodToInvoke = Singleton<SocialController>.GetSingleton();
		socialPanel.methodToInvoke = "Show";
	}

	private static void AddCamera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -1000f);
		camera.AddComponent<Camera>().orthographic = true;
	}

	/// <summary>
	/// A search room: the search itself is not in the game's code, only what runs beside it.
	/// </summary>
	private static void BuildSearchRoom(string roomId)
	{
		AddCamera();
		new GameObject("SoundController").AddComponent<SoundController>();
		new GameObject("SearchRoomInfo").AddComponent<SearchRoomInfo>().id = roomId;
		new GameObject("LastLevelWriter").AddComponent<LastLevelWriter>();
		new GameObject("SearchRoomTimer").AddComponent<SearchRoomTimer>().timeLeft = 300f;
		new GameObject("SearchController").AddComponent<SearchController>();
		GameObject pause = new GameObject("PauseButton");
		pause.AddComponent<UIButton>();
		pause.AddComponent<PauseButton>();
		GameObject quit = new GameObject("QuitRoomButton");
		quit.AddComponent<UIButton>();
		quit.AddComponent<QuitRoomButton>();
	}

	private static void BuildEnergyWood()
	{
		AddCamera();
		new GameObject("LastLevelWriter").AddComponent<LastLevelWriter>();
		Object.Instantiate(Resources.Load("Scenes/EnergyWood")).name = "EnergyWood";
	}
}

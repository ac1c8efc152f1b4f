/*
 * Builds the root objects of a scene from its name; Program hands Build to the engine host as its
 * scene builder. Build maps each name to a builder: the loader, the four main room variants, the
 * search rooms and the energy wood. HD and plain variants of a room build the same objects. Every
 * builder first calls AddCamera, so each scene has a tagged main camera and a UIManager. In the
 * main room, creation order matters: objects that later lines look up by name or singleton must
 * already exist.
 */
using UnityEngine;

/// <summary>
/// The host's part of the scenes: the root objects that each scene holds in the game's editor.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The switch has no default, so an unknown scene name adds nothing and the scene stays empty.
	/// </summary>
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
			// The HD variant shares its room's data: "r3HD" becomes "r3" through Replace, so both
			// load the data and art of r3.
			case "r1": case "r1HD": case "r2": case "r2HD": case "r3": case "r3HD": case "r4": case "r4HD":
			case "r5": case "r5HD": case "r6": case "r6HD": case "r7": case "r7HD":
				BuildSearchRoom(name.Replace("HD", ""));
				break;
			// Named rooms use fixed ids for their data and art: SorceressRoom is r8, Cript is r9
			// and NorthPole is r19.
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

	/// <summary>
	/// The progress bar is a child of MainRoomLoader and goes into its progressBar field; Program
	/// reads the bar back through FindObjectOfType&lt;MainRoomLoader&gt;().progressBar to print the
	/// loading progress.
	/// </summary>
	private static void BuildLoader()
	{
		AddCamera();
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
		// After the loader, the promo controller moves to the HD main room on HD screens and to
		// the plain one otherwise.
		promo.next_room_name = DeviceManager.isScreenHD() ? "MainRoomHD" : "MainRoom";
		// The StartWindow prefab is loaded as a GameObject, instantiated and handed to the promo
		// controller.
		promo.startWindow = (GameObject)Object.Instantiate(Resources.Load("Scenes/StartWindow", typeof(GameObject)));
	}

	/// <summary>
	/// All four main room names build the same objects. The only difference is the map prefab:
	/// MapOldGame when the loaded level name ends in "_OldGame", Map otherwise.
	/// </summary>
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
		Object.Instantiate(Resources.Load(Application.loadedLevelName.EndsWith("_OldGame") ? "Scenes/MapOldGame" : "Scenes/Map"));
		new GameObject("PortalRoomController").AddComponent<PortalRoomController>();
		new GameObject("CriptEnter").AddComponent<CriptEnter>();
		new GameObject("SnowballEnter").AddComponent<SnowballEnter>();
		Object.Instantiate(Resources.Load("Scenes/WoodGate"));
		Object.Instantiate(Resources.Load("Scenes/TimeMachine"));
		new GameObject("TimeMachineController").AddComponent<TimeMachineController>();
		new GameObject("CoroutineController").AddComponent<CoroutineController>();

		// energy, quests, tutorial
		new GameObject("EnergyCounter").AddComponent<EnergyCounter>();
		// One array holding the Line1 prefab is given to both the monster generator and the
		// tutorial monster generator, so they share the same array instance.
		GameObject[] lines = { (GameObject)Resources.Load("NPC/Line1", typeof(GameObject)) };
		new GameObject("MonsterGenerator").AddComponent<MonsterGenerator>().linePrefabs = lines;
		new GameObject("TutorialMonsterGenerator").AddComponent<TutorialMonsterGenerator>().linePrefabs = lines;
		// Instantiate names a copy with a "(Clone)" suffix. Renaming it lets
		// GameObject.Find("GUIController") find it below, both for the store button wiring and for
		// the bank button.
		Object.Instantiate(Resources.Load("Scenes/GUIController")).name = "GUIController";
		// the tutorial's store button is the store's, wired before the tutorial controller, whose Awake may end a skip
		GameObject.Find("GUIController").GetComponent<GUIController>().storeButton = GameObject.Find("StoreInventoryController").GetComponent<StoreInventoryController>().storeButton;
		Object.Instantiate(Resources.Load("Scenes/QuestController")).name = "QuestController";
		Object.Instantiate(Resources.Load("Scenes/TutorialController")).name = "TutorialController";
		new GameObject("TreeUpdateController").AddComponent<TreeUpdateController>();

		// social
		new GameObject("DbHandler").AddComponent<DbHandler>();
		new GameObject("SocialController").AddComponent<SocialController>();
		new GameObject("RemoteNotificationHandler").AddComponent<RemoteNotificationHandler>();
		new GameObject("MusicController").AddComponent<MusicController>();
		// The console component is added disabled, so it does not show.
		new GameObject("Console").AddComponent<ConsoleGui>().enabled = false;
		Object.Instantiate(Resources.Load("Scenes/HUDv2")).name = "HUDv2";
		// The social activator's tap area is a 100 by 100 collider centred at (420, -250).
		GameObject social = new GameObject("SocialControllerActivator");
		social.transform.position = new Vector3(420f, -250f, 0f);
		social.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
		social.AddComponent<SocialControllerActivator>();
		UIButton socialPanel = new GameObject("SocialPanelButton").AddComponent<UIButton>();
		socialPanel.transform.position = new Vector3(-350f, -330f, -5f);
		socialPanel.gameObject.AddComponent<BoxCollider>().size = new Vector3(60f, 60f, 1f);
		// The social panel button invokes Show on the SocialController singleton, whose object was
		// added earlier in this method.
		socialPanel.scriptWithMethodToInvoke = Singleton<SocialController>.GetSingleton();
		socialPanel.methodToInvoke = "Show";

		// main room HUD: the bank button opens the run's bank
		GameObject gui = GameObject.Find("GUIController");
		// The HUD's bankButton child of GUIController is pointed at the BankController singleton,
		// added near the top of this method.
		gui.transform.Find("bankButton").GetComponent<UIButton>().scriptWithMethodToInvoke = Singleton<BankController>.GetSingleton();
	}

	/// <summary>
	/// Adds an orthographic camera at z = -1000 tagged MainCamera, plus a UIManager object.
	/// </summary>
	private static void AddCamera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -1000f);
		camera.AddComponent<Camera>().orthographic = true;
		new GameObject("UIManager").AddComponent<UIManager>();
	}

	/// <summary>
	/// A search room: its things to find (objects named by the text ids its data lists, with colliders and art), the list
	/// of them, the tools panel and what runs beside the search. The living room's bear and bottle and the first tool
	/// stand where the lesson's arrows point.
	/// </summary>
	private static void BuildSearchRoom(string roomId)
	{
		AddCamera();
		new GameObject("SoundController").AddComponent<SoundController>();
		new GameObject("SearchRoomInfo").AddComponent<SearchRoomInfo>().id = roomId;
		new GameObject("LastLevelWriter").AddComponent<LastLevelWriter>();
		// The search timer starts at 300 seconds.
		new GameObject("SearchRoomTimer").AddComponent<SearchRoomTimer>().timeLeft = 300f;
		// The text ids come from the room's XML description. Each id becomes the name of a thing's
		// object and part of its texture path.
		System.Collections.Generic.List<string> things = GS.resourceParser.GetRoomXmlDescription(roomId).getSearchTextIds();
		Vector3[] lesson = { new Vector3(-120f, -100f, 0f), new Vector3(0f, 275f, 0f) };
		for (int i = 0; i < things.Count; i++)
		{
			GameObject thing = new GameObject(things[i]);
			// In r1 only, the first two things stand at the lesson points. Every other thing goes
			// in a row at y = -200 starting at x = -300, 150 apart. Example in r1: i = 0 is at
			// (-120, -100), i = 1 at (0, 275) and i = 2 at (0, -200).
			thing.transform.position = roomId == "r1" && i < lesson.Length ? lesson[i] : new Vector3(-300f + 150f * i, -200f, 0f);
			thing.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
			// The art path is Rooms/<roomId>/<textId>, so CriptHD loads its textures from
			// Rooms/r9.
			thing.AddComponent<PackedSprite>().SetTexture((Texture2D)Resources.Load("Rooms/" + roomId + "/" + things[i], typeof(Texture2D)));
		}
		GameObject list = new GameObject("SearchList");
		list.transform.position = new Vector3(400f, 200f, -10f);
		list.AddComponent<SearchList>();
		GameObject tools = new GameObject("ToolsPanel");
		tools.transform.position = new Vector3(-500f, -185f, -10f);
		// The three tool buttons stack upward inside ToolsPanel, 100 apart: T0001 at local y 0,
		// T0008 at 100 and T0009 at 200.
		string[] toolIds = { "T0001", "T0008", "T0009" };
		UIButton[] toolButtons = new UIButton[toolIds.Length];
		for (int i = 0; i < toolIds.Length; i++)
		{
			toolButtons[i] = new GameObject(toolIds[i]).AddComponent<UIButton>();
			toolButtons[i].transform.parent = tools.transform;
			toolButtons[i].transform.localPosition = new Vector3(0f, 100f * i, 0f);
			toolButtons[i].gameObject.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
		}
		GameObject search = new GameObject("SearchController");
		search.AddComponent<StrikeLineCompletedHandler>();
		search.AddComponent<SearchTimerCompletedHandler>();
		// Both completion handlers sit on the same object as SearchController, which receives the
		// tool buttons built above.
		search.AddComponent<SearchController>().toolButtons = toolButtons;
		GameObject pause = new GameObject("PauseButton");
		pause.transform.position = new Vector3(-450f, 330f, -10f);
		pause.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
		pause.AddComponent<UIButton>();
		pause.AddComponent<PauseButton>();
		GameObject quit = new GameObject("QuitRoomButton");
		quit.AddComponent<UIButton>();
		quit.AddComponent<QuitRoomButton>();
	}

	/// <summary>
	/// The energy wood gets a camera and a LastLevelWriter; its content comes from the EnergyWood
	/// prefab, renamed to drop the clone suffix.
	/// </summary>
	private static void BuildEnergyWood()
	{
		AddCamera();
		new GameObject("LastLevelWriter").AddComponent<LastLevelWriter>();
		Object.Instantiate(Resources.Load("Scenes/EnergyWood")).name = "EnergyWood";
	}
}

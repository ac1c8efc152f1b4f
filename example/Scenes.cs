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

		// ads and promo
	}

	private static void BuildMainRoom()
	{
		MainCamera();
		new GameObject("GS").AddComponent<GS>();
		new GameObject("SoundController").AddComponent<SoundController>();

		// bank

		// store and inventory

		// collections, chests, roulette

		// map

		// energy, quests, tutorial
		new GameObject("EnergyCounter").AddComponent<EnergyCounter>();
		GameObject[] lines = { (GameObject)Resources.Load("NPC/Line1", typeof(GameObject)) };
		new GameObject("MonsterGenerator").AddComponent<MonsterGenerator>().linePrefabs = lines;
		new GameObject("TutorialMonsterGenerator").AddComponent<TutorialMonsterGenerator>().linePrefabs = lines;
		Object.Instantiate(Resources.Load("Scenes/GUIController")).name = "GUIController";
		Object.Instantiate(Resources.Load("Scenes/QuestController")).name = "QuestController";
		Object.Instantiate(Resources.Load("Scenes/TutorialController")).name = "TutorialController";

		// social
	}

	private static void MainCamera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -1000f);
		camera.AddComponent<Camera>().orthographic = true;
	}

	private static void BuildEnergyWood()
	{
		MainCamera();
		Object.Instantiate(Resources.Load("Scenes/EnergyWood")).name = "EnergyWood";
	}
}

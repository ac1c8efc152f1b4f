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

		// ads and promo
		Brimeno.PromoBannerController promo = new GameObject("PromoBannerController").AddComponent<Brimeno.PromoBannerController>();
		promo.next_room_name = DeviceManager.isScreenHD() ? "MainRoomHD" : "MainRoom";
		promo.startWindow = (GameObject)Object.Instantiate(Resources.Load("Scenes/StartWindow", typeof(GameObject)));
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

		// store and inventory

		// collections, chests, roulette

		// map

		// energy, quests, tutorial

		// social
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Persistent hub of the cross-promotion: the scenes where banners show, the banner managers (ads and
/// promo) and the tap area of the start window. Each scene load is a step; a manager shows a banner
/// every getStepShow() steps (none while its step is 0 or less).
/// </summary>
public class CrossCore : MonoBehaviour
{
	private static CrossCore instance;

	public List<string> BannerLevels = new List<string> { "MainRoom", "MainRoomHD" };

	private List<IBannerShowManager> bannerManagers = new List<IBannerShowManager>();
	private int steps;
	private TapManager tapManager;

	public static CrossCore getInstance()
	{
		return instance;
	}

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		tapManager = GetComponent<TapManager>() ?? gameObject.AddComponent<TapManager>();
	}

	void OnLevelWasLoaded()
	{
		steps++;
		bannerManagers.RemoveAll(x => x is Object && (Object)x == null);
		foreach (IBannerShowManager manager in bannerManagers.ToArray())
		{
			int step = manager.getStepShow();
			if (step > 0 && steps % step == 0)
				manager.showBanner();
		}
	}

	public void setBannerManager(IBannerShowManager manager)
	{
		if (!bannerManagers.Contains(manager))
			bannerManagers.Add(manager);
	}

	public TapManager getTapManager()
	{
		return tapManager;
	}

	/// <summary>
	/// No store of this build sells the full version, so the trial stays in force.
	/// </summary>
	public void buyFull()
	{
		Debug.Log("Buy full version is not available");
	}

	public int getStatus()
	{
		return 1;
	}

	public bool getTrial()
	{
		return true;
	}
}

using UnityEngine;

public class TreeUpdateController : MonoBehaviour {
	public static bool updTree = false; 
	public int mcupdatetree;
	
	void Awake()
	{
		// For players above level 1 with no MC_UPDATE_TREE key, the key is set to 1, which keeps
		// the tree migration from running, and the tree lesson starts.
		if (PlayerPrefs.GetInt("MC_PLAYER_LEVEL")>1)
		{
			if (!PlayerPrefs.HasKey("MC_UPDATE_TREE"))
			{
				PlayerPrefs.SetInt("MC_UPDATE_TREE",1);
				Debug.LogError("NEW ");
				Singleton<TutorialController>.GetSingleton().SetStage(TutorialStages.SHOW_TUTORIAL14_WINDOW);
			}
			else if (PlayerPrefs.GetInt("MC_UPDATE_TREE")==0)
			{
			}
		}
		mcupdatetree = PlayerPrefs.GetInt("MC_UPDATE_TREE");
	}
}

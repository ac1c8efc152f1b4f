using UnityEngine;

public class WoodGateScr : MonoBehaviour {
	public UIButton StartGateBtn;
	
	void Start()
	{
		StartGateBtn.SetValueChangedDelegate(GateBtn);
	}
	
	/// <summary>
	/// While the tutorial is on, the press only logs and no window opens, except at the tree lesson's
	/// SHOW_TUTORIAL14_WINDOW, whose arrow points here.
	/// </summary>
	void GateBtn(IUIObject btn){
		
		Debug.Log("base");
		if (TutorialController.TutorialEnabled() && Singleton<TutorialController>.GetSingleton().GetStage() != TutorialStages.SHOW_TUTORIAL14_WINDOW)
		{
			Debug.Log("first if");
			Debug.Log(Singleton<TutorialController>.GetSingleton().GetStage());
		}
		else
		{
			Utility.SetActiveDialog();
			
			GameObject windowPrefab = null;
			windowPrefab = (GameObject) Resources.Load("Addons/GateRichardWindow", typeof(GameObject));
			// The change is made to the loaded prefab asset, so it carries over to every instance
			// made after it.
			if (!DeviceManager.isScreenHD())
			{
				windowPrefab.transform.localScale = Vector3.one/2;
			}
			else
			{
				windowPrefab.transform.localScale = Vector3.one;
			}
			// z of -50 keeps the window in front of the scene.
			GameObject window = (GameObject)GameObject.Instantiate(windowPrefab, new Vector3(0.0f, 0.0f, -50.0f), Quaternion.identity);
			
			window.GetComponent<UIPanel>().StartTransition("Bring In Forward");
		}
	}
}

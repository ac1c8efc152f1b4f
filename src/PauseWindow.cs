/*
 * Closes the pause window when a tap lands on it, resuming through the pause button singleton if
 * one exists.
 */
using UnityEngine;

public class PauseWindow : MonoBehaviour {
	
	void OnEnable(){
		TapReceiver receiver = GetComponent<TapReceiver>();
		receiver.tapAction = Tap;
	}
	
	
	public void Tap(Vector2 pos){
		if(Utility.MCObjName(pos) == name){
			if(Utility.gm == GameMode.Search)
			{
				Utility.RemoveFromStack();
			}
			if(Singleton<PauseButton>.GetSingleton(false))
			{
				Singleton<PauseButton>.GetSingleton(false).Resume();
			}
			Destroy(gameObject);
		}
	}
}

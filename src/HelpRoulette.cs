/*
 * A help window that halves its scale on non-HD screens and destroys itself when the close button
 * fires. It also places a dark backdrop prefab as a child behind it.
 */
using UnityEngine;

public class HelpRoulette : MonoBehaviour {
	
	public UIButton CloseButton;
	
	private GameObject darkTexture;
	
	void Start () 
	{
		
		if(!DeviceManager.isScreenHD()) {
			gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		}
		
		CloseButton.SetValueChangedDelegate(OnCloseWindow);
		createDarkTexture();
	}
	
	void OnCloseWindow(IUIObject btn)
	{	
		Destroy(gameObject);
	}
	
	private void createDarkTexture()
	{
		GameObject blackTexturePrefab = PrefabsHolder.getDarkTexturePrefab();
		if (blackTexturePrefab)
		{
			darkTexture = (GameObject)Instantiate(blackTexturePrefab);
			darkTexture.transform.parent = transform;
			// Local z 0.2 puts the backdrop behind the window. As a child, it is destroyed
			// together with the window.
			darkTexture.transform.localPosition= new Vector3(0, 0, 0.2f);
		}
	}
}

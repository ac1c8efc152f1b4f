/*
 * A window that offers to open the bank or close itself; on start it binds both buttons and adds a
 * dark backdrop as a child.
 */
using UnityEngine;

public class ActionBankWindow : MonoBehaviour {

	public UIButton startbutton;
        public UIButton closeButton;
        private GameObject darkTexture;


	// Use this for initialization
	void Start () 
	{
            startbutton.SetValueChangedDelegate(OnStartButton);
            closeButton.SetValueChangedDelegate(OnCloseWindow);
            createDarkTexture();
        }

        private void OnStartButton(IUIObject btn)
        {
            Singleton<BankController>.GetSingleton(false).ShowBank();
        }
        private void OnCloseWindow(IUIObject btn)
        {
            Destroy(gameObject);
        }
        private void createDarkTexture()
        {
            GameObject darkTxPref = PrefabsHolder.getDarkTexturePrefab();
            // The backdrop is optional: with no prefab the window still works and darkTexture
            // stays null.
            if (darkTxPref)
            {
                darkTexture = (GameObject)Instantiate(darkTxPref);
                darkTexture.transform.parent = transform;
                // Pinned to the window's centre, offset 0.2 on local z.
                darkTexture.transform.localPosition = new Vector3(0.0f, 0.0f, 0.2f);
            }
        }
}

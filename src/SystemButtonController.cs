/*
 * A persistent listener for the Escape key: on the promo scene it quits immediately, and on either
 * main room scene it opens the quit panel once, until that panel is resumed.
 */
using UnityEngine;

public class SystemButtonController : MonoBehaviour
{
    private bool show;

    // Use this for initialization
    void Start()
    {
        show = false;
        DontDestroyOnLoad(gameObject);
    }

    public void Hide()
    {
        show = false;
    }
  
    public void onShow()
    {
    }

    public void createQuitWindow()
    {
        GameObject source = PrefabHolderAndroid.getAndroidPrefab("Addons/QuitWindowPanel",DeviceManager.isScreenHD());
        // Marks a dialog active before the panel appears; the resume button clears it.
        Utility.SetActiveDialog();
        GameObject quitWindow = Instantiate(source, new Vector3(10000,-10000,100), Quaternion.identity) as GameObject;
        quitWindow.GetComponent<QuitWindowPanel>().setupQuitPanel();
        quitWindow.GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame the key is held, so show blocks repeated panels until
        // QuitWindowPanel calls Hide; an active dialog also blocks it.
        if (Input.GetKey(KeyCode.Escape) && show == false && !Utility.ExistActiveDialog)
        {
            if (Application.loadedLevelName == "PromoScene")
            {
                Application.Quit();
            }
            else if (Application.loadedLevelName == "MainRoomHD" || Application.loadedLevelName == "MainRoom")
            {
                createQuitWindow();
                show = true;
                return;
            }
        }
    }
}

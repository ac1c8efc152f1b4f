/*
 * Drives the startup loading scene. Start makes sure a LOG_MC preference exists, preloads prefabs,
 * and begins a chain of coroutines. Each step waits one second, advances the bar, and polls one
 * Brimeno controller. A step restarts itself until its controller reports isInit, and moves on at
 * once when the controller is absent. The order is commerce, social, store, then loadMainRoom,
 * which picks the HD or standard main-room scene. Progress is counted in sevenths of the bar.
 */
using UnityEngine;
using System;
using System.Collections;

[AddComponentMenuAttribute("FC/Test/MainRoomLoader")]
public class MainRoomLoader : Singleton<MainRoomLoader>
{
    public const int IPAD = 2;
    public const int IPHONE = 1;
    private Rect mButtonRect;
    public UIProgressBar progressBar;
    void Start()
    {
        // The key is created only when missing, so an existing value is never overwritten here.
        if (!PlayerPrefs.HasKey("LOG_MC"))
        {
            PlayerPrefs.SetString("LOG_MC", string.Empty);
            Debug.LogError("sevkey");
        }

        PrefabsHolder.preLoadAllPrefabs();
        StartCoroutine(cor_Loading_Commerce());
    }

    private IEnumerator cor_Loading_Banner()
    {
        Debug.Log("Loading Banner");
        yield return new WaitForSeconds(1.0f);

        // While the banner controller exists and its state is not ANIMATION_NO_MAIN, the bar shows
        // the state's integer value plus one and this step repeats each second. Otherwise the
        // commerce step follows.
        if (Brimeno.PromoBannerController.getInstance() != null)
        {
            if (Brimeno.PromoBannerController.getInstance().state == Brimeno.PromoBannerController.STATE.ANIMATION_NO_MAIN)
            {
                StartCoroutine(cor_Loading_Commerce());
            }
            else
            {
                SetProgress((int)Brimeno.PromoBannerController.getInstance().state + 1);
                StartCoroutine(cor_Loading_Banner());
            }
        }

        else
        {
            StartCoroutine(cor_Loading_Commerce());
        }
    }

    private IEnumerator cor_Loading_Commerce()
    {
        Debug.Log("Loading Commerce");
        yield return new WaitForSeconds(1.0f);

        // Step 4 of 7 fills about 57% of the bar; a repeated step sets the same value again.
        SetProgress(4);

        if (Brimeno.CommerceController.getInstance() != null)
        {
            if (Brimeno.CommerceController.getInstance().isInit)
            {
                StartCoroutine(cor_Loading_Social());
            }
            else
            {
                // Not ready yet: a fresh coroutine repeats this step after another second, with no
                // retry count, so the chain waits as long as isInit stays false.
                StartCoroutine(cor_Loading_Commerce());
            }
        }

        else
        {
            StartCoroutine(cor_Loading_Social());
        }
    }

    private IEnumerator cor_Loading_Social()
    {
        Debug.Log("Loading Social");
        yield return new WaitForSeconds(1.0f);

        // Step 5 of 7, about 71% of the bar.
        SetProgress(5);

        if (Brimeno.SocialNetworkingController.getInstance() != null)
        {
            if (Brimeno.SocialNetworkingController.getInstance().isInit)
            {
                StartCoroutine(cor_Loading_Store());
            }
            else
            {
                StartCoroutine(cor_Loading_Social());
            }
        }

        else
        {
            StartCoroutine(cor_Loading_Store());
        }
    }

    private IEnumerator cor_Loading_Store()
    {
        Debug.Log("Loading Store");
        yield return new WaitForSeconds(1.0f);

        // Step 6 of 7, about 86% of the bar.
        SetProgress(6);

        if (Brimeno.StoreController.getInstance() != null)
        {
            if (Brimeno.StoreController.getInstance().isInit)
            {
                loadMainRoom();
            }
            else
            {
                StartCoroutine(cor_Loading_Store());
            }
        }

        else
        {
            // Without a store controller the loader goes straight on to the main room instead of
            // waiting.
            loadMainRoom();
        }
    }

    /// <summary>
    /// The device language for the game, on both ways into the main room: the loader chain and the start window's Play.
    /// </summary>
    public static void setLanguage()
    {
        string systemLanguage = LangSelector.getSystemLang();

        // Only "en" and "ru" are handled; any other code leaves the language and loaded text as
        // they were.
        if (systemLanguage == "en")
        {
            GameState.setGameLanguage(GameLanguage.English);
            Localizator.readLangFile(GameLanguage.English);
        }
        else if (systemLanguage == "ru")
        {
            GameState.setGameLanguage(GameLanguage.Russian);
            Localizator.readLangFile(GameLanguage.Russian);
        }
    }

    private void loadMainRoom()
    {
        setLanguage();
        // As Play does, the paused banner download goes on once the game scene loads.
        Brimeno.Promo.BannerUtility.setDownloaderNext();

        // The HD check decides which of the two main-room scenes is loaded.
        if (DeviceManager.isScreenHD())
        {
            Application.LoadLevel("MainRoomHD");
        }
        else
        {
            Application.LoadLevel("MainRoom");
        }
    }

    public void SetProgress(int step)
    {
        // Negative steps count as 0, and the bar value is step/7. For example, 5 gives about 0.71
        // and 7 fills the bar.
        if (step <= -1)
            step = 0;

        progressBar.Value = step / 7f;
    }

    /// <summary>
    /// Shows a text window at z -420 with the localized need-connection text. Its callback reloads
    /// the Loader scene, and the button label is set after initWithText.
    /// </summary>
    private void showFailWindow()
    {
        GameObject textInfoWindowPrefab = PrefabsHolder.GetTextInfoWindowPrefab();
        GameObject failWindow = (GameObject)UnityEngine.Object.Instantiate(textInfoWindowPrefab
                            , new Vector3(0f, 0f, -420f), Quaternion.identity);
        failWindow.GetComponent<TextInfoWindow>().initWithText(Localizator.getText("static_need_connection"), () =>
        {
            Application.LoadLevel("Loader");
        });
        failWindow.GetComponent<TextInfoWindow>().setButtonText("Try again");
    }
}

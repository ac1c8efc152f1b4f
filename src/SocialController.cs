/*
 * Persistent singleton for the social panel and for posting to social networks. The first instance
 * to run Start survives scene loads, and any later one destroys itself. Show opens the panel only
 * in main-room scenes with no other dialog: it loads the friends list, adds a dark backdrop and
 * brings the panel in. Hide reverses this and destroys the panel after its dismiss transition.
 * PostMessage fills the current-post fields, and PostData sends them according to socialAction and
 * then resets them.
 */
using UnityEngine;
using System.Collections;

public class SocialController : Singleton<SocialController>
{
    public enum SocialPlatform
    {
        FACEBOOK, TWITTER, GOOGLE_PLUS
    }

    public enum SocialAction
    {
        POST_MESSAGE, POST_IMAGE, NONE, SHARE_WISHLIST
    }

    /// <summary>
    /// This value picks the branch PostData takes; with NONE, PostData sends nothing.
    /// </summary>
    private SocialAction socialAction = SocialAction.NONE;

    private GameObject mPanelPrefab;    
    
    private bool mVisible = false;
    private GameObject mPanelInst;
    public SocialPlatform social_platform;
    
    System.Action<string, object> completeAction;
    private byte[] currentBytes;
    private Texture2D currentTexture;
    private string currentMessage = string.Empty;
    private string currentAction = string.Empty;

    /// <summary>
    /// This field is static, so every instance shares it and only the first Start sees false.
    /// </summary>
    private static bool mStarted = false;

    #region mono

    public void Start()
    {
        if (mStarted == false)
        {
            mStarted = true;
            DontDestroyOnLoad(gameObject);

            mPanelPrefab = PrefabsHolder.GetSocialPanelPrefab();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    #endregion

    #region public

    public void Show()
    {
        // Show returns early if the panel is already visible, if the loaded scene is not one of
        // the four main-room scenes, or if another dialog is active or modal.
        if (mVisible || 
            !(Application.loadedLevelName == "MainRoom" || 
			Application.loadedLevelName == "MainRoomHD" || 
			Application.loadedLevelName == "MainRoomHD_OldGame" ||
			Application.loadedLevelName == "MainRoom_OldGame"
			) ||
            Utility.ExistActiveDialog ||
            Utility.ExistModalDialog)
            return;
        Debug.Log("Facebook Module");

        // The flag is set before the coroutine starts, so a second Show during the friends request
        // returns early.
        mVisible = true;
        Utility.SetActiveDialogWithoutDark();
        StartCoroutine(ShowPanel());
    }

    /// <summary>
    /// The friends' rows come first, so that the top and the wish lists show them.
    /// </summary>
    IEnumerator ShowPanel()
    {
        yield return StartCoroutine(DbHandler.GetSingleton().getFriendsCor());
        CreateDarkTexture();
        mPanelInst = Instantiate(mPanelPrefab) as GameObject;
        mPanelInst.GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    public void Hide()
    {
        // Hide does nothing unless Show has finished creating the panel.
        if (!mVisible || !mPanelInst)
            return;

        Utility.DisableActiveDialogWithoutDark();

        DestroyDarkTexture();

        mVisible = false;

        // The panel is destroyed only after its dismiss transition completes, which is why the
        // temporary delegate is added before the transition starts.
        mPanelInst.GetComponent<UIPanel>().AddTempTransitionDelegate(
            delegate(UIPanelBase p2, EZTransition t2)
            {
                Destroy(mPanelInst);
            }
        );

        mPanelInst.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

    #endregion

    #region private

    void CreateDarkTexture()
    {
        // The prefab is loaded on first use and then reused; each instance is placed at z -21.5.
        Utility.LoadPrefabIfNeeded(ref mDarkTexturePrefab, "DarkTexture");

        mDarkTextureInstance = Instantiate(mDarkTexturePrefab, mDarkTexturePosition, Quaternion.identity) as GameObject;
    }

    void DestroyDarkTexture()
    {
        if (mDarkTextureInstance)
        {
            Destroy(mDarkTextureInstance);
            mDarkTextureInstance = null;
        }
    }
    private GameObject mDarkTexturePrefab;
    private GameObject mDarkTextureInstance;
    private Vector3 mDarkTexturePosition = new Vector3(0f, 0f, -21.5f);

    #endregion

    private void PostData()
    {

        if (socialAction == SocialAction.POST_MESSAGE)
        {
            // The platform enum is cast by its integer value, so the order of SocialPlatform
            // decides which network receives the post.
            Brimeno.SocialNetworkingController.getInstance()
                .PostMessage(currentMessage,
                                currentAction,
                                (Brimeno.SocialNetworkingController.SOCIAL_NETWORK)social_platform);
        }
        else if (socialAction == SocialAction.SHARE_WISHLIST)
        {
            // Sharing a wish list uses the same text-only call as posting a plain message.
            Brimeno.SocialNetworkingController.getInstance().PostMessage(currentMessage, currentAction, (Brimeno.SocialNetworkingController.SOCIAL_NETWORK)social_platform);
        }
        else if (socialAction == SocialAction.POST_IMAGE)
        {
            Brimeno.SocialNetworkingController.getInstance()
                .PostMessage(currentMessage,
                                currentAction,
                                currentTexture,
                                (Brimeno.SocialNetworkingController.SOCIAL_NETWORK)social_platform);
        }


        // Every call ends here, whichever branch ran, so the next post starts from empty fields
        // and NONE.
        ClearData();
    }

    private void ClearData()
    {
        currentMessage = string.Empty;
        currentAction = string.Empty;
        currentBytes = null;
        currentTexture = null;
        socialAction = SocialAction.NONE;
    }


    /// <summary>
    /// Stores the message and its action, then posts them at once.
    /// </summary>
    public void PostMessage(string msg, string action, SocialPlatform platform = SocialPlatform.FACEBOOK)
    {        
        this.currentMessage = msg;
        this.currentAction = action;
        // The platform is FACEBOOK when the caller omits it.
        social_platform = platform;
        this.socialAction = SocialAction.POST_MESSAGE;
        PostData();
    }
}

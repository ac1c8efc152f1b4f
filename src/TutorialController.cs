/*
 * Drives a first-run tutorial as a chain of stages, held in a singleton that survives scene loads.
 * SetStage stores the new stage and starts the coroutine tied to it. When the stage really
 * changed, it also notifies every TutorialStageChangedHandler it finds. Each coroutine waits
 * briefly and usually clears old arrows. It then either shows a text window whose OK handler moves
 * things on, or places an animated arrow and leaves the next step to a later SetStage call. Window
 * and arrow positions come from properties that pick a value by platform and screen class.
 * Skipping or reaching the final window ends in FinalAction, which grants the starting rewards,
 * saves the player and marks the tutorial complete.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Only the first instance stays; later copies, created when a scene holding one is loaded, either
/// finish a forced skip or destroy themselves, as decided in Awake.
/// </summary>
public class TutorialController : Singleton<TutorialController>
{
    /// <summary>
    /// Pinch gesture window prefab, set outside this code; on HD screens the pinch stage overwrites
    /// it with a prefab loaded from Resources.
    /// </summary>
    public GameObject fingerWindowPrefab;
    /// <summary>
    /// Filled from PrefabsHolder by the first instance in Awake; every CreateTutorialWindow call
    /// clones it.
    /// </summary>
    private GameObject tutorialPanelPrefab;
    private bool started;

    /// <summary>
    /// Each position property returns a fixed point per screen class. For many of them the non-HD
    /// value is half the HD one, as y 128 against 256 here, which fits arrows being drawn at half
    /// scale on non-HD screens.
    /// </summary>
    private Vector3 vClickCastlePosition
    {
        get
        {
            if (!DeviceManager.isScreenHD())
                return new Vector3(0f, 128f, -10f);
            else
                return new Vector3(0f, 256f, -10f);
        }
    }

    private Vector3 vLivingRoomMapPosition
    {
        get
        {
            if (!DeviceManager.isScreenHD())
                return new Vector3(-340f, 175f, -50f);
            else
                return new Vector3(-430, 350, -50f);
        }
    }

    /// <summary>
    /// Properties that test the platform first return the WP8 value even on an HD screen, so the
    /// order of checks matters: WP8, then non-HD, then HD.
    /// </summary>
    private Vector3 vVertArrowPositionOnEnterWindow
    {
        get
        {
            if ( DeviceManager.getCurrentPlatform() == "WP8")
                return new Vector3(340f, -300f, -210f);            
            else if (!DeviceManager.isScreenHD())
                return new Vector3(176f, -155f, -210f);         
            else
                return new Vector3(340f, -400f, -210f);
        }
    }

    private Vector3 vTutorialFingerWindowPosition
    {
        get
        {
            if (!DeviceManager.isScreenHD())
                return new Vector3(-70f, 46f, -300f);
            else
                return new Vector3(-17, 0f, -300f); 
        }
    }

    private Vector3 vLookHereArrowSearchListPosition
    {
        get
        {
            if (!DeviceManager.isScreenHD())
                return new Vector3(245f, 25f, -51f);
            else
                return new Vector3(515f, 50f, -51f);
        }
    }

    private Vector3 vTapOnBearArrowPosition
    {
        get
        {

            if ( !DeviceManager.isScreenHD())
                return new Vector3(-120f, -100f, -51f);
            else
                return new Vector3(-180f, -150f, -51f);

        }
    }

    private Vector3 vLookHereBottlePosition
    {
        get
        {
            if ( !DeviceManager.isScreenHD())
                return new Vector3(0f, 275f, -51f);
            else 
                return new Vector3(40f, 550f, -51f);
        }
    }

    private Vector3 vTapHereArrowToolPosition
    {
        get
        {
            if (!DeviceManager.isScreenHD())
                return new Vector3(-500f, -185f, -53f);
            else 
                return new Vector3(-870f, -370f, -53f);
        }
    }

    private Vector3 vTapOnStoreArrowPosition
    {
        get
        {
            if (DeviceManager.getCurrentPlatform() == "WP8")
                return new Vector3(600f, -150f, -51f);
            else if (!DeviceManager.isScreenHD())
                return new Vector3(350f, -220f, -51f);
            else
                return new Vector3(600f, -400f, -51f);

        }
    }

    /// <summary>
    /// Read twice, for the CLICK_ON_GLOVE arrow and again for the USE_ON_GLOVE arrow.
    /// </summary>
    private Vector3 vTapOnGloveArrowPosition
    {
        get
        {
            if (DeviceManager.getCurrentPlatform() == "WP8")
                return new Vector3(-420f, 120f, -51f);
            else if (!DeviceManager.isScreenHD())
                return new Vector3(-250f, 10f, -51f);
            else
                return new Vector3(-420f, 20f, -51f);

        }
    }

    private Vector3 vTapOnInventoryArrowPosition
    {
        get
        {
            if (DeviceManager.getCurrentPlatform() == "WP8")
                return new Vector3(0f, -325f, -51f);
            else if (!DeviceManager.isScreenHD())
                return new Vector3(0f, -250f, -51f);
            else
                return new Vector3(0f, -425f, -51f);
        }
    }

    private Vector3 vCloseInventoryArrowPosition
    {
        get
        {
            if (DeviceManager.getCurrentPlatform() == "WP8")
                return new Vector3(730f, 700f, -51f);
            else if (!DeviceManager.isScreenHD())
                return new Vector3(440f, 360f, -51f);
            else
                return new Vector3(730f, 600f, -51f);

        }
    }

    /// <summary>
    /// Public; used for the arrow created when the Tutorial9 window's OK handler runs.
    /// </summary>
    public Vector3 vKillMonsterArrowPosition
    {
        get
        {
            if(DeviceManager.getCurrentPlatform() == "WP8")
                return new Vector3(-420f, -150f, -51f);
            else if (!DeviceManager.isScreenHD())
                return new Vector3(-10f, -175f, -51f);
            else 
                return new Vector3(-20f, -350f, -51f);

        }
    }

    /// <summary>
    /// Public; used for the DownUp arrow placed after the Tutorial12 window is confirmed.
    /// </summary>
    public Vector3 vClickOnBankArrowPosition
    {
        get
        {
            if (!DeviceManager.isScreenHD())
                return new Vector3(20f, 240f, -51f);
            else
                return new Vector3(40f, 530f, -51f);
        }
    }

    /// <summary>
    /// Shared by the Tutorial11 OK handler and the SHOW_QUEST_COMPLETED_ICONS stage.
    /// </summary>
    private Vector3 vTapHereArrowQuestIconPosition
    {
        get
        {
            if (DeviceManager.getCurrentPlatform() == "WP8")
                return new Vector3(-550f, 320f, -210f);
            else if (!DeviceManager.isScreenHD())
                return new Vector3(-340f, 85f, -210f);
            else
                return new Vector3(-550f, 220f, -210f);
        }
    }

    private Vector3 vTapHereArrowOnQuestWindowPosition
    {
        get
        {
            if (DeviceManager.getCurrentPlatform() == "WP8")
                return new Vector3(0f, -375f, -210f);
            else if (!DeviceManager.isScreenHD())
                return new Vector3(0f, -180f, -210f);
            else 
                return new Vector3(0f, -475f, -210f);
        }
    }

    /// <summary>
    /// These getters expose private arrow positions for the enter, quest and quest-completed
    /// windows to callers outside this class.
    /// </summary>
    public Vector3 GetVertArrowPositionOnEnterWindow ()
    {
        return vVertArrowPositionOnEnterWindow;
    }

    public Vector3 GetVertArrowPositionOnQuestWindow()
    {
        return vTapHereArrowOnQuestWindowPosition;
    }

    public Vector3 GetVertArrowPositionOnQuestCompletedWindow()
    {
        return vTapHereArrowPositionQuestCompletedWindow;
    }

    /// <summary>
    /// x is 0 in every branch; WP8 uses y 450 where HD uses 350.
    /// </summary>
    private Vector3 vButlersRoomMapPosition
    {
        get
        {
            if (DeviceManager.getCurrentPlatform() == "WP8")
                return new Vector3(0f, 450f, -100f);
            else if (!DeviceManager.isScreenHD())
                return new Vector3(0f, 175f, -100f);
            else
                return new Vector3(0f, 350f, -100f);
        }
    }

    private Vector3 vTapHereArrowPositionQuestCompletedWindow
    {
        get
        {
            if (DeviceManager.getCurrentPlatform() == "WP8")
                return new Vector3(-60f, -170f, -210f);
            else if (!DeviceManager.isScreenHD())
                return new Vector3(-30f, -135f, -210f);
            else 
                return new Vector3(-60f, -270f, -210f);
            
        }
    }


    private Vector3 vTapHereArrowPositionTreePortal
    {
        get
        {
            if ( DeviceManager.getCurrentPlatform() == "WP8")
                return new Vector3(327f, 441f, -20f);
            else if (!DeviceManager.isScreenHD())
                return new Vector3(-297f, -267f, -20f);
            else
                return new Vector3(327f, 341f, -20f);                    
        }
    }

    private Vector3 vTapHereArrowPositionEnergyTree
    {
        get
        {
            if (DeviceManager.getCurrentPlatform() == "WP8")
                return new Vector3(-135f, 43f, -25f);
            else if (!DeviceManager.isScreenHD())
                return new Vector3(357f, 53f, -25f);
            else 
                return new Vector3(135f, -57f, -25f);
        }
    }

    private Vector3 vTapHereArrowPositionUpgradeBtn
    {
        get
        {
            if (DeviceManager.getCurrentPlatform() == "WP8")
                return new Vector3(-373f, -166f, -60f);
            else if (!DeviceManager.isScreenHD())
                return new Vector3(-181f, -133f, -60f);
            else 
                return new Vector3(-373f, -266f, -60f);
        }
    }

    /// <summary>
    /// The single tutorial window open at a time; CreateTutorialWindow and the OK handlers destroy
    /// it before anything replaces it.
    /// </summary>
    private GameObject currentTutorialWindow;
		
		/// <summary>
		/// Static, so it outlives the scene load started by skipAction; the controller copy made in
		/// the new scene reads it in Awake, and FinalAction sets it back to false.
		/// </summary>
		public static bool ForceSkipTutorial;
		
		/// <summary>
		/// Set when the Tutorial12 window appears. Once true, skipAction keeps the quest list
		/// instead of resetting it to G00-4. Being static, it lasts for the rest of the session.
		/// </summary>
		private static bool isRewardQuest;
		/// <summary>
		/// Delay in seconds that most stage coroutines wait before acting; a few use 0.3, 2 or 3
		/// seconds instead.
		/// </summary>
		private const float TIME_DELAY = 0.5f;

    /// <summary>
    /// Returns true if tutorial enabled.
    /// </summary>
    public static bool TutorialEnabled()
    {
        // Same test as IsTutorialMode: true until the stage is TUTORIAL_COMPLETED.
        return IsTutorialMode;
    }

		
		
    /// <summary>
    /// The static created flag marks the first controller as the lasting one. A later copy takes
    /// one of two paths. If ForceSkipTutorial is set, it completes the skip on the singleton,
    /// switches the game mode to Common and waits for a dialog before removing itself. Otherwise it
    /// is destroyed at once.
    /// </summary>
    void Awake()
    {
        if (created == false)
        {
            created = true;
            // Keeps this object, its stage and its running coroutines across scene loads.
            DontDestroyOnLoad(gameObject);
            if (!tutorialPanelPrefab)
                tutorialPanelPrefab = PrefabsHolder.GetTutorialWindowPrefab();
        }
        else if (ForceSkipTutorial == true)
        {
            // FinalAction is called on the object GetSingleton returns rather than on this copy,
            // since the stage and current window are held there.
            MonsterGenerator.Instance.onGenerate();
            Singleton<TutorialController>.GetSingleton().FinalAction();
            Utility.sm(GameMode.Common);
            StartCoroutine(cor_disableActiveDialog());
        }
        else
        {
            Destroy(gameObject);
        }
    }
		
		/// <summary>
		/// Polls every 0.3 seconds by starting a fresh copy of itself until Utility reports an
		/// active dialog, then disables that dialog and destroys this controller copy. If no dialog
		/// ever appears, the copy keeps polling.
		/// </summary>
		private IEnumerator cor_disableActiveDialog()
		{
			if ( Utility.ExistActiveDialog )
			{
				Utility.DisableActiveDialog();
				Object.Destroy(this.gameObject);
			}
			else
			{
				yield return new WaitForSeconds(0.3f);
				StartCoroutine(cor_disableActiveDialog());
			}
		}

    /// <summary>
    /// Static, so it stays true for the whole session after the first Awake; Awake uses it to tell
    /// the first instance from later ones.
    /// </summary>
    private static bool created = false;

    /// <summary>
    /// A player who has not had the tutorial (FirstTime 1, as a new player is made) starts it.
    /// </summary>
    void Start()
    {
        // Any other FirstTime value leaves currentStage at TUTORIAL_COMPLETED, so IsTutorialMode
        // is false and no stage coroutine runs.
        if (GS.Player.FirstTime == 1)
            SetStage(TutorialStages.SHOW_TUTORIAL1_WINDOW);
    }

    void OnLevelWasLoaded(int lvl)
    {
    }

    public static bool IsTutorialMode
    {
        get
        {
            // currentStage starts as TUTORIAL_COMPLETED, so this is false until Start or a caller
            // sets an earlier stage.
            return Singleton<TutorialController>.GetSingleton(false).GetStage() !=
                   TutorialStages.TUTORIAL_COMPLETED;
        }
    }

    #region TUTORIAL_FUNCTIONS

    /// <summary>
    /// Extra currency for devices DeviceManager reports as isPrem: HD screens get 8000 silver and
    /// 25 gold, others 5000 silver and 17 gold. It runs at the end of FinalAction, once per call.
    /// </summary>
    public void addPrem()
    {
        if(DeviceManager.isPrem())
        {
            if (DeviceManager.isScreenHD())
            {
                Game.getMonetaryManager().AddSilver(8000, false, false);
                Game.getMonetaryManager().AddGold(25, false);
            }
            else
            {
                Game.getMonetaryManager().AddSilver(5000, false, false) ;
                Game.getMonetaryManager().AddGold(17, false) ;
            }
        }     
        
    }

    /// <summary>
    /// The active stage; read by GetStage and IsTutorialMode and written only in SetStage.
    /// </summary>
    private TutorialStages currentStage = TutorialStages.TUTORIAL_COMPLETED;

    /// <summary>
    /// Skip handler passed to the tutorial windows. Outside the main room it marks the tutorial
    /// complete, sets ForceSkipTutorial and loads the main room, and the new controller's Awake
    /// finishes the work. In the main room it finishes here directly.
    /// </summary>
    public void skipAction()
    {
				// Runs on every skip, before the scene check, so both branches below start from
				// this silver value.
				Game.getMonetaryManager().setFalseSilver(5500,false);
				// Until the Tutorial12 window has appeared, the quest list is reset to just G00-4;
				// after that, the current quests are kept.
				if (!isRewardQuest)
				{
						Debug.Log("RESET!");
						PlayerQuestAPI.resetQuests();
						PlayerQuestAPI.addQuest("G00-4");
				}
				// Outside the main room, completion is split across the load. The stage is set to
				// TUTORIAL_COMPLETED here, and the controller copy in the loaded main room sees
				// ForceSkipTutorial in its Awake and calls FinalAction.
				if (Application.loadedLevelName != "MainRoomHD" && Application.loadedLevelName != "MainRoom") 
				{
						ForceSkipTutorial = true;
						SetStage(TutorialStages.TUTORIAL_COMPLETED);
						if (DeviceManager.isScreenHD())
								Application.LoadLevel("MainRoomHD");
						else
								Application.LoadLevel("MainRoom");
        }
        else
        {
            MonsterGenerator.Instance.onGenerate();
            FinalAction();
        }
    }

    /// <summary>
    /// Ends the tutorial. The stage is set first, so IsTutorialMode is already false and stage
    /// handlers have been notified before any reward is granted. FirstTime is cleared before the
    /// save, so the saved player does not start the tutorial again in Start. Each call adds the
    /// grants below.
    /// </summary>
    public void FinalAction()
    {
        if (currentTutorialWindow)
            Destroy(currentTutorialWindow);

        SetStage(TutorialStages.TUTORIAL_COMPLETED);
        GS.Player.FirstTime = 0;
        // Three T0001 items, two C00001 items and rooms r1 and r2, using the item and room ids as
        // given.
        GS.Player.AddInventoryItem("T0001");
        GS.Player.AddInventoryItem("T0001");
        GS.Player.AddInventoryItem("T0001");
        GS.Player.AddInventoryItem("C00001");
        GS.Player.AddInventoryItem("C00001");
        PlayerRoomsAPI.addRoom("r1");
        PlayerRoomsAPI.addRoom("r2");
        Game.getMonetaryManager().AddGold(10, false);
        Game.getMonetaryManager().AddSilver(1000, false, false) ;

        // Second energy grant of 200; the first tutorial window stage already gave 200.
        GS.Player.AddEnergy(200);

        GS.FindObj<GUIController>().SetToggles();
        // Saved after all grants and the FirstTime change so they are stored; the database write
        // happens only when a DbHandler singleton exists.
        LocalSaver.save();
        if (Singleton<DbHandler>.GetSingleton())
            Singleton<DbHandler>.GetSingleton().writePlayer(GS.Player.getPlayerData());
        MonsterGenerator.Instance.onGenerate();
        MonsterGenerator.Instance.GenerateMonsters();
        print("work");
        if (Singleton<BankStockController>.GetSingleton())
            Singleton<BankStockController>.GetSingleton().showStockView();
        // Cleared so a later controller copy's Awake takes the destroy branch again.
        ForceSkipTutorial = false;
        addPrem();
        // Removes any arrow left from the stage that was active when the tutorial ended.
        DestroyAllArrows();
    }

    /// <summary>
    /// Replaces any open tutorial window with a new one; only windows made with isSkip get the
    /// skipAction.
    /// </summary>
    private void CreateTutorialWindow(string text, System.Action okAction, bool isSkip)
    {
        // At most one tutorial window exists; the old one is destroyed before the new one is made.
        if (currentTutorialWindow)
            Destroy(currentTutorialWindow);
        // WP8 places the window 100 units higher than other platforms; both use z -300.
        if (DeviceManager.getCurrentPlatform() == "WP8")
            currentTutorialWindow = Instantiate(tutorialPanelPrefab, new Vector3(0f, 100f, -300f),
                                                    Quaternion.identity) as GameObject;
        else
            currentTutorialWindow = Instantiate(tutorialPanelPrefab, new Vector3(0f, 0f, -300f),
                                                    Quaternion.identity) as GameObject;
        // The window gets okAction and, only when isSkip is true, skipAction; otherwise its skip
        // handler is null.
        currentTutorialWindow.GetComponent<TutorialWindow>().SetupText(text, okAction, isSkip ? skipAction : null);
    }

    public TutorialStages GetStage()
    {
        return currentStage;
    }

    /// <summary>
    /// Starts the coroutine tied to the new stage, if it has one. Stages without a case here, such
    /// as CLICK_ON_BEAR, CLICK_ON_TOOL, SEARCH_IN_LIVINGROOM, KILL_MONSTER, CLICK_ON_QUEST_ICON and
    /// TUTORIAL_COMPLETED, only record the stage and notify handlers. Several stages with a case
    /// are never set by this class itself and are entered only through this public method.
    /// </summary>
    public void SetStage(TutorialStages stage)
    {
        TutorialStages previousStage = currentStage;
        currentStage = stage;
        switch (currentStage)
        {
            case TutorialStages.SHOW_TUTORIAL1_WINDOW:
                StartCoroutine(cor_SHOW_TUTORIAL1_WINDOW());
                break;
            case TutorialStages.SHOW_TUTORIAL2_WINDOW:
                StartCoroutine(cor_SHOW_TUTORIAL2_WINDOW());
                break;
            case TutorialStages.CLICK_ON_CASTLE_1:
                StartCoroutine(cor_CLICK_ON_CASTLE_1());
                break;
            case TutorialStages.WAIT_CLICK_ON_LIVING_ROOM:
                StartCoroutine(cor_WAIT_CLICK_ON_LIVING_ROOM());
                break;
            case TutorialStages.SHOW_PINCH_TUTORIAL_WINDOW:
                StartCoroutine(cor_SHOW_PINCH_TUTORIAL_WINDOW());
                break;
            case TutorialStages.SHOW_TUTORIAL4_WINDOW:
                StartCoroutine(cor_SHOW_TUTORIAL4_WINDOW());
                break;
            case TutorialStages.SHOW_TUTORIAL5_WINDOW:
                StartCoroutine(cor_SHOW_TUTORIAL5_WINDOW());
                break;
            case TutorialStages.SHOW_TUTORIAL6_WINDOW:
                StartCoroutine(cor_SHOW_TUTORIAL6_WINDOW());
                break;
            case TutorialStages.SHOW_TUTORIAL7_WINDOW:
                StartCoroutine(cor_SHOW_TUTORIAL7_WINDOW());
                break;
            case TutorialStages.CLICK_ON_GLOVE:
                StartCoroutine(cor_CLICK_ON_GLOVE());
                break;
            case TutorialStages.CLICK_ON_INVENTORY:
                StartCoroutine(cor_CLICK_ON_INVENTORY());
                break;
            case TutorialStages.USE_ON_GLOVE:
                StartCoroutine(cor_USE_ON_GLOVE());
                break;
            case TutorialStages.CLOSE_INVENTORY:
                StartCoroutine(cor_CLOSE_INVENTORY());
                break;
            case TutorialStages.SHOW_TUTORIAL8_WINDOW:
                StartCoroutine(cor_SHOW_TUTORIAL8_WINDOW());
                break;
            case TutorialStages.SHOW_TUTORIAL9_WINDOW:
                StartCoroutine(cor_SHOW_TUTORIAL9_WINDOW());
                break;
            case TutorialStages.CLICK_ON_CASTLE_2:
                StartCoroutine(cor_CLICK_ON_CASTLE_2());
                break;
            case TutorialStages.CLICK_ON_BUTLERS_ROOM:
                StartCoroutine(cor_CLICK_ON_BUTLERS_ROOM());
                break;
            case TutorialStages.SHOW_QUEST_COMPLETED_ICONS:
                StartCoroutine(cor_SHOW_QUEST_COMPLETED_ICONS());
                break;
            case TutorialStages.SHOW_TUTORIAL10_WINDOW:
                StartCoroutine(cor_SHOW_TUTORIAL10_WINDOW());
                break;
            case TutorialStages.SHOW_TUTORIAL11_WINDOW:
                StartCoroutine(cor_SHOW_TUTORIAL11_WINDOW());
                break;
            case TutorialStages.SHOW_TUTORIAL12_WINDOW:
                StartCoroutine(cor_SHOW_TUTORIAL12_WINDOW());
                break;
            case TutorialStages.SHOW_TUTORIAL13_WINDOW:
                StartCoroutine(cor_SHOW_TUTORIAL13_WINDOW());
                break;
            case TutorialStages.SHOW_TUTORIAL14_WINDOW:
                StartCoroutine(cor_SHOW_TUTORIAL14_WINDOW());
                break;
            case TutorialStages.CLICK_ON_TREE:
                StartCoroutine(cor_CLICK_ON_TREE());
                break;
            case TutorialStages.CLICK_ON_UPGRADE_BUTTON:
                StartCoroutine(cor_CLICK_ON_UPGRADE_BUTTON());
                break;
            case TutorialStages.SHOW_TUTORIAL15_WINDOW:
                StartCoroutine(cor_SHOW_TUTORIAL15_WINDOW());
                break;
        }
        // Handlers hear only real changes: SetStage(CLICK_ON_GLOVE) while already at
        // CLICK_ON_GLOVE reruns cor_CLICK_ON_GLOVE but calls no handler.
        if (previousStage != currentStage)
        {
            // Looked up anew on every change, so handlers added or removed since the last change
            // are taken into account.
            TutorialStageChangedHandler[] handlers = GS.FindObjs<TutorialStageChangedHandler>();
            for (int i = 0; i < handlers.Length; i++)
            {
                handlers[i].OnTutorialStageChanged(currentStage);
            }
        }
    }

    /// <summary>
    /// Collects every up-down and left-right arrow object before destroying them, so arrows created
    /// later in the same frame are not in the lists and survive. Only objects carrying one of these
    /// two components are removed.
    /// </summary>
    public void DestroyAllArrows()
    {
        UpDownAnimatedArrow[] arrows = GS.FindObjs<UpDownAnimatedArrow>();
        LeftRightAnimatedArrow[] horArrows = GS.FindObjs<LeftRightAnimatedArrow>();

        for (int i = 0; i < arrows.Length; i++)
        {
            Destroy(arrows[i].gameObject);
        }
        for (int i = 0; i < horArrows.Length; i++)
        {
            Destroy(horArrows[i].gameObject);
        }
    }

    /// <summary>
    /// Public helper. Unlike CreateArrow, it neither resets the pinch camera nor sets a layer. On
    /// non-HD screens the arrow is scaled to half size.
    /// </summary>
    public GameObject CreateHorzArrow(Vector3 position)
    {
        GameObject go = Utility.CreateObject("Tutorial/LeftRightArrow", position);
        go.GetComponent<LeftRightAnimatedArrow>().StartMoving();
        if ( !DeviceManager.isScreenHD())
        {
            go.transform.localScale = Vector3.one / 2f;
        }
        return go;
    }

    public GameObject CreateVertArrow(Vector3 position)
    {
        GameObject go = Utility.CreateObject("Tutorial/UpDownArrow", position);
        go.GetComponent<UpDownAnimatedArrow>().StartMoving();
        if (!DeviceManager.isScreenHD())
        {
            go.transform.localScale = Vector3.one / 2f;
        }
        return go;
    }

    /// <summary>
    /// Arrow at the world origin.
    /// </summary>
    public GameObject CreateVertArrow()
    {
        return CreateVertArrow(Vector3.zero);
    }

    /// <summary>
    /// Builds one of six arrow prefabs under Tutorial/, halves its scale on non-HD screens, puts it
    /// on the layer named after pCameraType and starts its animation.
    /// </summary>
    private void CreateArrow(TutorialArrowType pArrowType, Vector3 pArrowPosition, ObjectCameraType pCameraType)
    {
        // The pinch camera is reset before the arrow is placed, so PinchCamera arrow positions
        // refer to its reset view.
        if (PinchController.Instance)
            PinchController.Instance.ResetPinchCamera();
        GameObject arrow = null;
        switch ( pArrowType)
        {
            case TutorialArrowType.VerticalLookHere:
                arrow = Utility.CreateObject("Tutorial/LookHere", pArrowPosition);
                if (!DeviceManager.isScreenHD())
                {
                    arrow.transform.localScale = Vector3.one / 2f;
                }
                break;
            case TutorialArrowType.HorizontalLookHere:
                arrow = Utility.CreateObject("Tutorial/LookHereHorizontal", pArrowPosition);
                if (!DeviceManager.isScreenHD())
                {
                    arrow.transform.localScale = Vector3.one / 2f;
                }
                break;
            case TutorialArrowType.VerticalTapHere:
                arrow = Utility.CreateObject("Tutorial/UpDownArrow", pArrowPosition);
                if (!DeviceManager.isScreenHD())
                {
                    arrow.transform.localScale = Vector3.one / 2f;
                }
                break;
            case TutorialArrowType.VerticalTapHere1:
                arrow = Utility.CreateObject("Tutorial/DownUpArrow", pArrowPosition);
                if (!DeviceManager.isScreenHD())
                {
                    arrow.transform.localScale = Vector3.one / 2f;
                }
                break;
            case TutorialArrowType.HorizontalTapHere:
                arrow = Utility.CreateObject ("Tutorial/LeftRightArrow", pArrowPosition);
                if (!DeviceManager.isScreenHD())
                {
                    arrow.transform.localScale = Vector3.one / 2f;
                }
                break;
            case TutorialArrowType.HorizontalTapHere1:
                arrow = Utility.CreateObject("Tutorial/RightLeftArrow", pArrowPosition);
                if (!DeviceManager.isScreenHD())
                {
                    arrow.transform.localScale = Vector3.one / 2f;
                }
                break;
        }

        // arrow stays null only for a type with no case above; nothing else is done then.
        if (arrow)
        {
            switch (pCameraType)
            {
                case ObjectCameraType.PinchCamera:
                    arrow.layer = LayerMask.NameToLayer("PinchCamera");
                    break;
                case ObjectCameraType.Default:
                    arrow.layer = LayerMask.NameToLayer("Default");
                    break;
            }
            // The three horizontal types animate through LeftRightAnimatedArrow and all others
            // through UpDownAnimatedArrow, so each prefab must carry the matching component.
            if (pArrowType == TutorialArrowType.HorizontalLookHere || pArrowType == TutorialArrowType.HorizontalTapHere || pArrowType == TutorialArrowType.HorizontalTapHere1)
                arrow.GetComponent<LeftRightAnimatedArrow>().StartMoving();
            else
            {
                arrow.GetComponent<UpDownAnimatedArrow>().StartMoving();
            }
        }
    }

    /// <summary>
    /// The arrow becomes a child of parent, placed at the given local position.
    /// </summary>
    public void CreateVertArrowAsChildrenOfObject(Transform parent, Vector3 pArrowPosition)
    {
        // Created at pArrowPosition, then parented and given the same value as its local position,
        // so its final place is relative to parent.
        GameObject arrow = Utility.CreateObject("Tutorial/UpDownArrow", pArrowPosition);
        arrow.transform.parent = parent;
        arrow.transform.localPosition = pArrowPosition;
        if (!DeviceManager.isScreenHD())
        {
            arrow.transform.localScale = Vector3.one / 2f;
        }
        arrow.GetComponent<UpDownAnimatedArrow>().StartMoving();
    }

    //Wait after room appeared and show tutorial window
    private IEnumerator cor_SHOW_TUTORIAL1_WINDOW()
    {
        yield return new WaitForSeconds(TIME_DELAY);
        if (MonsterGenerator.Instance)
            MonsterGenerator.Instance.ReleaseMonsters();
        // Energy given once when the tutorial starts; FinalAction adds another 200.
        GS.Player.AddEnergy(200);
        // Skippable window; OK closes it and moves to SHOW_TUTORIAL2_WINDOW, whose coroutine shows
        // the next window after another TIME_DELAY.
        CreateTutorialWindow(Localizator.getText("Tutorial1"), () =>
        {
            if (currentTutorialWindow)
                Destroy(currentTutorialWindow);
            SetStage(TutorialStages.SHOW_TUTORIAL2_WINDOW);
        }, true);
    }

    private IEnumerator cor_SHOW_TUTORIAL2_WINDOW()
    {
        yield return new WaitForSeconds(TIME_DELAY);
        if (MonsterGenerator.Instance)
            MonsterGenerator.Instance.ReleaseMonsters();
        CreateTutorialWindow(Localizator.getText("Tutorial2"), () =>
        {
            if (currentTutorialWindow)
                Destroy(currentTutorialWindow);
            // Leads to CLICK_ON_CASTLE_1, which only places the castle arrow; this class never
            // sets the following stage, WAIT_CLICK_ON_LIVING_ROOM.
            SetStage(TutorialStages.CLICK_ON_CASTLE_1);
        }, true);
    }

    //Wait some time and create arrow
    private IEnumerator cor_CLICK_ON_CASTLE_1()
    {
        // Waits 0.3 seconds; old arrows are cleared so only the castle arrow remains.
        yield return new WaitForSeconds(0.3f);
        DestroyAllArrows();

        CreateArrow(TutorialArrowType.VerticalTapHere, vClickCastlePosition, ObjectCameraType.Default);
    }

    private IEnumerator cor_WAIT_CLICK_ON_LIVING_ROOM()
    {
        yield return new WaitForSeconds(0.3f);
        DestroyAllArrows();
        CreateArrow(TutorialArrowType.VerticalTapHere, vLivingRoomMapPosition, ObjectCameraType.Default);
    }

    /// <summary>
    /// On HD screens the HD finger window is loaded into fingerWindowPrefab, replacing the assigned
    /// prefab for the rest of the session; non-HD uses the field as set. The instance is not stored
    /// in currentTutorialWindow, so CreateTutorialWindow and FinalAction do not remove it.
    /// </summary>
    private IEnumerator cor_SHOW_PINCH_TUTORIAL_WINDOW()
    {
        yield return new WaitForSeconds(TIME_DELAY);
        if (DeviceManager.isScreenHD())
            fingerWindowPrefab = (GameObject)Resources.Load("Tutorial/FingersWindow_HD", typeof(GameObject));
        Instantiate(fingerWindowPrefab, vTutorialFingerWindowPosition, Quaternion.identity);
    }

    //Create tutorial window
    private IEnumerator cor_SHOW_TUTORIAL4_WINDOW()
    {
        yield return new WaitForSeconds(TIME_DELAY);
        // Not skippable. OK places two arrows and sets CLICK_ON_BEAR, which has no coroutine, so
        // these arrows stay until a later stage clears them.
        CreateTutorialWindow(Localizator.getText("Tutorial4"), () =>
        {
            if (currentTutorialWindow)
                Destroy(currentTutorialWindow);
            // Only the y of the search-list entry found with text 00003047 is used; x and z come
            // from vLookHereArrowSearchListPosition. For example, on non-HD with pos.y 80 the
            // arrow goes to (245, 80, -51).
            Vector3 pos = Singleton<SearchList>.GetSingleton(false).GetPositionOfSearchTextWithText("00003047");
            Debug.Log(pos);
            Vector3 horArrowPos = new Vector3(vLookHereArrowSearchListPosition.x, pos.y, vLookHereArrowSearchListPosition.z);
            CreateArrow(TutorialArrowType.HorizontalLookHere, horArrowPos, ObjectCameraType.Default);
            // This arrow goes on the PinchCamera layer, while the search-list arrow above goes on
            // Default.
            CreateArrow(TutorialArrowType.VerticalTapHere, vTapOnBearArrowPosition, ObjectCameraType.PinchCamera);
            SetStage(TutorialStages.CLICK_ON_BEAR);
						MonoBehaviour.print("stage to click on bear setted");
        }, false);
    }

    private IEnumerator cor_SHOW_TUTORIAL5_WINDOW()
    {
        // Waits 2 seconds instead of TIME_DELAY. The window cannot be skipped.
        yield return new WaitForSeconds(2);
        CreateTutorialWindow(Localizator.getText("Tutorial5"), () =>
        {
            if (currentTutorialWindow)
                Destroy(currentTutorialWindow);
            if (PinchController.Instance)
                PinchController.Instance.ResetPinchCamera();
            // CreateArrow resets the pinch camera again itself, so both arrows here are placed
            // against the reset view.
            CreateArrow(TutorialArrowType.VerticalLookHere, vLookHereBottlePosition, ObjectCameraType.PinchCamera);
            CreateArrow(TutorialArrowType.VerticalTapHere, vTapHereArrowToolPosition, ObjectCameraType.Default);
            SetStage(TutorialStages.CLICK_ON_TOOL);
        }, false);
    }

    private IEnumerator cor_SHOW_TUTORIAL6_WINDOW()
    {
        // Waits 3 seconds. OK sends tutorial statistic 6, resets the pinch camera and sets
        // SEARCH_IN_LIVINGROOM, a stage with no coroutine and no arrow.
        yield return new WaitForSeconds(3);
        CreateTutorialWindow(Localizator.getText("Tutorial6"), () =>
        {
            if (currentTutorialWindow)
                Destroy(currentTutorialWindow);

						Singleton<GS>.GetSingleton().SendStatisticTutorial("6");

            if (PinchController.Instance)
                PinchController.Instance.ResetPinchCamera();
            SetStage(TutorialStages.SEARCH_IN_LIVINGROOM);

        }, false);
    }

    private IEnumerator cor_SHOW_TUTORIAL7_WINDOW()
    {
        yield return new WaitForSeconds(TIME_DELAY);
        if (MonsterGenerator.Instance)
            MonsterGenerator.Instance.ReleaseMonsters();
        CreateTutorialWindow(Localizator.getText("Tutorial7"), () =>
                                                                   {
                                                                       if (currentTutorialWindow)
                                                                           Destroy(currentTutorialWindow);
                                                                       // The store button and its children are made active
                                                                       // before the arrow points at it. No stage is set
                                                                       // here, so the move to the next stage comes from a
                                                                       // later SetStage call.
                                                                       Singleton<GUIController>.GetSingleton(true).
                                                                           storeButton.gameObject.
                                                                           SetActiveRecursively(true);
                                                                       CreateArrow(TutorialArrowType.HorizontalTapHere1, vTapOnStoreArrowPosition, ObjectCameraType.Default);
                                                                   }
            , true);
    }

    private IEnumerator cor_CLICK_ON_GLOVE()
    {
        yield return new WaitForSeconds(TIME_DELAY);
        DestroyAllArrows();
				// Removes every B00001 item by adding the negative of the current count: with 3
				// held, the change is -3 and the count ends at 0.
				GS.Player.ModifyInventoryItemCount("B00001",-GS.Player.GetItemsCount("B00001"));
        CreateArrow(TutorialArrowType.VerticalTapHere, vTapOnGloveArrowPosition, ObjectCameraType.Default);
				Game.getMonetaryManager().setFalseSilver(6000,true); 
               
    }

    private IEnumerator cor_CLICK_ON_INVENTORY()
    {
        yield return new WaitForSeconds(TIME_DELAY);
        DestroyAllArrows();
        CreateArrow(TutorialArrowType.VerticalTapHere, vTapOnInventoryArrowPosition, ObjectCameraType.Default);
    }

    /// <summary>
    /// Same glove arrow position as CLICK_ON_GLOVE, used again for this step.
    /// </summary>
    private IEnumerator cor_USE_ON_GLOVE()
    {
        yield return new WaitForSeconds(TIME_DELAY);
        DestroyAllArrows();
        CreateArrow(TutorialArrowType.VerticalTapHere, vTapOnGloveArrowPosition, ObjectCameraType.Default);
    }

    private IEnumerator cor_CLOSE_INVENTORY()
    {
			// Sent before the wait, so the statistic goes out in the frame SetStage runs, even if
			// the stage changes during the delay.
			Singleton<GS>.GetSingleton().SendStatisticTutorial("11");
        yield return new WaitForSeconds(TIME_DELAY);
        DestroyAllArrows();
        CreateArrow(TutorialArrowType.VerticalTapHere, vCloseInventoryArrowPosition, ObjectCameraType.Default);
    }

    private IEnumerator cor_SHOW_TUTORIAL8_WINDOW()
    {
        yield return new WaitForSeconds(TIME_DELAY);
        if (MonsterGenerator.Instance)
            MonsterGenerator.Instance.ReleaseMonsters();
        DestroyAllArrows();

        // Skippable; OK moves to SHOW_TUTORIAL9_WINDOW.
        CreateTutorialWindow(Localizator.getText("Tutorial8"), () =>
                                                                   {
                                                                       if (currentTutorialWindow)
                                                                           Destroy(currentTutorialWindow);
                                                                       SetStage(TutorialStages.SHOW_TUTORIAL9_WINDOW);
                                                                   }
            , true);
    }

    private IEnumerator cor_SHOW_TUTORIAL9_WINDOW()
    {
        yield return new WaitForSeconds(TIME_DELAY);
        if (MonsterGenerator.Instance)
            MonsterGenerator.Instance.ReleaseMonsters();

        DestroyAllArrows();
        CreateTutorialWindow(Localizator.getText("Tutorial9"), () =>
                                                                   {
                                                                       if (currentTutorialWindow)
                                                                           Destroy(currentTutorialWindow);
                                                                       // OK starts the TutorialMonsterGenerator monsters,
                                                                       // stops the NPC, points at vKillMonsterArrowPosition
                                                                       // and sets KILL_MONSTER, a stage with no coroutine.
                                                                       Singleton<TutorialMonsterGenerator>.
                                                                           GetSingleton().GenerateMonsters();

                                                                       Singleton<NPCCharacter>.GetSingleton(). 
                                                                           StopMoving();

                                                                       CreateArrow(TutorialArrowType.VerticalTapHere,
                                                                                   vKillMonsterArrowPosition,
                                                                                   ObjectCameraType.Default);
                                                                       SetStage(TutorialStages.KILL_MONSTER);
                                                                   }
            , true);
    }

    private IEnumerator cor_SHOW_TUTORIAL10_WINDOW()
    {
        yield return new WaitForSeconds(TIME_DELAY);
        if (MonsterGenerator.Instance)
            MonsterGenerator.Instance.ReleaseMonsters();
        DestroyAllArrows();

        // Skippable; OK moves straight on to SHOW_TUTORIAL11_WINDOW.
        CreateTutorialWindow(Localizator.getText("Tutorial10"), () =>
                                                                    {
                                                                        if (currentTutorialWindow)
                                                                            Destroy(currentTutorialWindow);
                                                                        SetStage(TutorialStages.SHOW_TUTORIAL11_WINDOW);
                                                                    }
            , true);
    }

    private IEnumerator cor_SHOW_TUTORIAL11_WINDOW()
    {
        yield return new WaitForSeconds(TIME_DELAY);
        if (MonsterGenerator.Instance)
            MonsterGenerator.Instance.ReleaseMonsters();
        DestroyAllArrows();

        CreateTutorialWindow(Localizator.getText("Tutorial11"), () =>
                                                                    {
                                                                        if (currentTutorialWindow)
                                                                            Destroy(currentTutorialWindow);
																																				Singleton<GS>.GetSingleton().SendStatisticTutorial("17");
                                                                        // The quest list is reset to only G00-4 and the
                                                                        // quest icons are refreshed at index 0 before the
                                                                        // arrow points at the quest icon.
                                                                        PlayerQuestAPI.resetQuests();
                                                                        PlayerQuestAPI.addQuest("G00-4");
                                                                        Singleton<QuestController>.GetSingleton(false).ForceUpdateIconsAndSetIndex(0);
                                                                        CreateArrow(TutorialArrowType.HorizontalTapHere, vTapHereArrowQuestIconPosition, ObjectCameraType.Default);
                                                                        SetStage(TutorialStages.CLICK_ON_QUEST_ICON);
                                                                    }
            , true);
    }

    /// <summary>
    /// Reuses the Tutorial11 quest icon arrow position but does not clear existing arrows first.
    /// </summary>
    private IEnumerator cor_SHOW_QUEST_COMPLETED_ICONS()
    {
        yield return new WaitForSeconds(TIME_DELAY);
        CreateArrow(TutorialArrowType.HorizontalTapHere, vTapHereArrowQuestIconPosition, ObjectCameraType.Default);
    }

    private IEnumerator cor_CLICK_ON_CASTLE_2()
    {
			// Statistic 18 is sent at once, before the wait; the castle arrow position from
			// CLICK_ON_CASTLE_1 is reused.
			Singleton<GS>.GetSingleton().SendStatisticTutorial("18");
        yield return new WaitForSeconds(0.3f);
        DestroyAllArrows();

        CreateArrow(TutorialArrowType.VerticalTapHere, vClickCastlePosition, ObjectCameraType.Default);
    }

    private IEnumerator cor_CLICK_ON_BUTLERS_ROOM()
    {
        yield return new WaitForSeconds(0.3f);
        DestroyAllArrows();
        // Room states are refreshed, when a RoomsController exists, before the arrow points at the
        // butler's room on the map.
        if (RoomsController.Instance)
            RoomsController.Instance.UpdateRoomsStates();

        CreateArrow(TutorialArrowType.VerticalTapHere, vButlersRoomMapPosition, ObjectCameraType.Default);
    }

    private IEnumerator cor_SHOW_TUTORIAL12_WINDOW()
    {
        yield return new WaitForSeconds(TIME_DELAY);
        DestroyAllArrows();
				
				// Set as soon as this stage runs, before the window is shown, so any skip from
				// here on keeps the quest list.
				isRewardQuest = true;

        CreateTutorialWindow(Localizator.getText("Tutorial12"), () =>
        {
            if (currentTutorialWindow)
                Destroy(currentTutorialWindow);
						Singleton<GS>.GetSingleton().SendStatisticTutorial("19");
            // OK points at the bank with the DownUp arrow; no stage is set here.
            CreateArrow(TutorialArrowType.VerticalTapHere1, vClickOnBankArrowPosition, ObjectCameraType.Default);
                        
        } 
        , true);
        
    }

    private IEnumerator cor_SHOW_TUTORIAL13_WINDOW()
    {
        // Arrows are cleared before the wait, unlike the other window stages. OK calls
        // FinalAction, which destroys the window itself, so the handler does not destroy it. This
        // window has no skip.
        DestroyAllArrows();
        yield return new WaitForSeconds(TIME_DELAY);

        CreateTutorialWindow(Localizator.getText("Tutorial13"), () =>
	                                                                {
	                                                                    FinalAction();
	                                                                } , false);
    }
	
	

    private IEnumerator cor_SHOW_TUTORIAL14_WINDOW()
    {
        yield return new WaitForSeconds(TIME_DELAY);
        DestroyAllArrows();

        CreateTutorialWindow(Localizator.getText("Tutorial14"), () =>
	                                                                {
	                                                                    if (currentTutorialWindow)
	                                                                        Destroy(currentTutorialWindow);
	                                                                    // OK only places the tree portal arrow; the stage
	                                                                    // stays SHOW_TUTORIAL14_WINDOW until another
	                                                                    // SetStage call.
	                                                                    CreateArrow(TutorialArrowType.VerticalTapHere1,
	                                                                                vTapHereArrowPositionTreePortal,
	                                                                                ObjectCameraType.Default);
	                                                                } , false);
    }

    private IEnumerator cor_CLICK_ON_TREE()
    {
        // Points at the energy tree; CLICK_ON_UPGRADE_BUTTON below follows the same pattern for
        // the upgrade button.
        yield return new WaitForSeconds(TIME_DELAY);
        DestroyAllArrows();
        CreateArrow(TutorialArrowType.VerticalTapHere1, vTapHereArrowPositionEnergyTree, ObjectCameraType.Default);
    }

    private IEnumerator cor_CLICK_ON_UPGRADE_BUTTON()
    {
        yield return new WaitForSeconds(TIME_DELAY);
        DestroyAllArrows();
        CreateArrow(TutorialArrowType.VerticalTapHere1, vTapHereArrowPositionUpgradeBtn, ObjectCameraType.Default);
    }

    private IEnumerator cor_SHOW_TUTORIAL15_WINDOW()
    {
        yield return new WaitForSeconds(TIME_DELAY);
        DestroyAllArrows();

        // Skippable. OK loads the main room for the screen class, then picks the next stage by
        // FirstTime: 1 leads to SHOW_TUTORIAL12_WINDOW and the bank arrow; any other value leads
        // to SHOW_TUTORIAL13_WINDOW and FinalAction.
        CreateTutorialWindow(Localizator.getText("Tutorial15"), () =>
	                                                                {
	                                                                    if (currentTutorialWindow)
	                                                                        Destroy(currentTutorialWindow);

	                                                                    if (!DeviceManager.isScreenHD())
	                                                                        Application.LoadLevel("MainRoom");

	                                                                    else
	                                                                        Application.LoadLevel("MainRoomHD");



	                                                                    // The stage coroutine runs on this DontDestroyOnLoad
	                                                                    // object, so it keeps running across the scene load
	                                                                    // and shows its window after TIME_DELAY.
	                                                                    if (GS.Player.FirstTime == 1)
	                                                                        SetStage(TutorialStages.
	                                                                                     SHOW_TUTORIAL12_WINDOW);
	                                                                    else
	                                                                    {
	                                                                        SetStage(TutorialStages.
	                                                                                     SHOW_TUTORIAL13_WINDOW);
	                                                                    }

	                                                                } , true);
    }

    #endregion
}

/*
 * Opens and closes the collections panel through UIPanel transitions. The animated flag rejects
 * new requests while a transition runs, and visible changes only when a transition completes. Show
 * marks the active dialog; Hide clears it on completion and then emits any collection effects
 * queued by AddCollectionEffect. Instance finds the controller in the scene lazily.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionsPanelController : MonoBehaviour, IPanelController
{
    #region public vars
    public UIPanel collectionsPanel;
    public UIButton collectionButton;
    public UIButton closeButton;
    public GameObject friendsPanelPrefab;          
    #endregion

    #region private vars
    bool visible = false;
    bool animated = false;
    #endregion 

    #region init

    /// <summary>
    /// Binds the open and close buttons and calls createTranz on the panel's transitions with 4.
    /// Init then runs the child CollectionsPanel's one-time FirstLoad.
    /// </summary>
    void Start()
    {
        collectionButton.SetValueChangedDelegate((btn) =>
                                                 {
            ShowCollectionPanel();
        });
        closeButton.SetValueChangedDelegate( (cb) =>
                                            {
            HideCollectionPanel();
        });

        PrefabsHolder.createTranz(collectionsPanel.GetComponent<UIPanel>().Transitions, 4);
        Init();

    }

    public void Init()
    {
        collectionsPanel.GetComponentInChildren<CollectionsPanel>().FirstLoad();
    }

    #endregion

    #region public methods

    /// <summary>
    /// Opens only when the panel is hidden and not animating, the game mode is Common and the tools
    /// dialog is hidden. There must also be no modal or active dialog. The wishlist is reloaded
    /// before the panel appears.
    /// </summary>
    public void ShowCollectionPanel()
    {
        if (!IsVisible && Utility.gm == GameMode.Common && !Utility.ToolsDialogVisible && !animated
            && !Utility.ExistModalDialog && !Utility.ExistActiveDialog)
        {
            Utility.SetActiveDialog();
            CollectionsUtils.InstanceOf<WishlistArea>().LoadPage();            
            Show(null);
        }
    }
	
    public void HideCollectionPanel()
    {
        if (IsVisible && !animated)
        {
            Hide(null);
            
            // Once hiding has started, a quest check runs as a coroutine on the QuestController
            // singleton, given 0.5.
            StartCoroutine(Singleton<QuestController>.GetSingleton().CheckPassedQuests(0.5f));
        }
    }
    
    public bool Animated
    {
        get
        {
            return animated;
        }
    }

    /// <summary>
    /// animated stays true until the "Bring In Forward" transition's delegate sets visible and runs
    /// the optional callback.
    /// </summary>
    public void Show(System.Action actionCompleted)
    {
        animated = true;
        Utility.SetActiveDialog();
        collectionsPanel.AddTempTransitionDelegate(
            (panel, trans) =>
            {
                animated = false;
                visible = true;
                if(actionCompleted != null)
                    actionCompleted();
            });
        collectionsPanel.StartTransition("Bring In Forward");
        
    }

    public void Hide(System.Action actionCompleted)
    {
        animated = true;
        collectionsPanel.AddTempTransitionDelegate(
            (panel, trans) =>
			{
                animated = false;
                visible = false;
				Utility.DisableActiveDialog();
				// Effects are emitted after the panel is fully hidden.
				EmitCollectionEffects();
                if(actionCompleted != null)
                {
                    actionCompleted();
                    // Unused assets are unloaded only when a callback was given.
                    Resources.UnloadUnusedAssets();
                }
			});
		collectionsPanel.StartTransition("Dismiss Forward");
    }

    public bool IsVisible
    {
        get
        {
            return visible;
        }
    }
    
    #endregion

	#region collection effect
    /// <summary>
    /// Effects queued by charges while the panel is open.
    /// </summary>
    private List<CollectionEffect> queuedEffects = new List<CollectionEffect>();
	
	public void AddCollectionEffect(CollectionEffect effect)
	{
		queuedEffects.Add(effect);
	}
	
	private void EmitCollectionEffects()
	{
		if( queuedEffects != null && Singleton<EffectsController>.GetSingleton())
        {
            foreach (var effect in queuedEffects)
            {
                Singleton<EffectsController>.GetSingleton().EmitEffect(effect);
            }
            // The queue is replaced only when the EffectsController singleton exists. Otherwise
            // queued effects wait for a later hide.
            queuedEffects = new List<CollectionEffect>();
        }
	}
	#endregion
    #region singleton

    static CollectionsPanelController _inst = null;

    public static CollectionsPanelController Instance
    {
        get
        {
            // Unity's null check also treats a destroyed controller as missing, so a new lookup
            // runs.
            if (!_inst)
                _inst = GS.FindObj<CollectionsPanelController>();

            return _inst;
        }
    }

    #endregion
}

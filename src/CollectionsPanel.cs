/*
 * Drives one page of the collections screen; page N reads entry N from both
 * GS.resourceParser.Collections and GS.resourceParser.ChargersCollections. LoadPage resets the
 * four item slots v0–v3, both charger displays and the collection slot c0, then fills them from
 * that page's data. The trade button charges the collection when the player holds all four items
 * and enough of both charger kinds; otherwise it opens the charger store. CheckMergeCollection
 * applies the same test to pick the button's label. Charging plays a particle effect through the
 * five slot markers, reloads the page after one second and opens the assembled-collection window
 * after 1.8 seconds, and inEffect blocks a second charge meanwhile.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;



public class CollectionsPanel: MonoBehaviour
{
    #region public vars
    public CollectableObject v0;
    public CollectableObject v1;
    public CollectableObject v2;
    public CollectableObject v3;
    public UIButton tradeButton;

    public ChargersObjectA ChargersA;

    public ChargersObjectB ChargersB;

    /// <summary>
    /// Static, so every instance shares it. Holds the clamped page index last loaded by LoadPage.
    /// </summary>
    public static int collectionNumberPage = 0;

	public CollectionSlotObject c0;
    public MovingParticlesInfo movingParticlesInfo;

    public UIButton nextButton;
    public UIButton prevButton;

    /// <summary>
    /// Page index that LoadNext and LoadPrev step through. LoadPage clamps its own copy but never
    /// writes the result back here.
    /// </summary>
    public int currentPage = 0;

    public GameObject ColcetionSlot;
    #endregion

    #region private vars

    

    /// <summary>
    /// Assembled-collection window prefab, loaded lazily by ShowAssembledCollection.
    /// </summary>
    GameObject collectionInfoWindowPrefab;
  
	 

    private bool firstLoaded = false;

    /// <summary>
    /// True from the start of the charge effect until the page reloads one second later. Both the
    /// trade test and the label test require it to be false.
    /// </summary>
    bool inEffect = false;
    #endregion

 

    /// <summary>
    /// Array position equals slot: CollectionPos values from the data index this array, so they
    /// must lie in 0..3.
    /// </summary>
    CollectableObject[] GetCollectableArray()
    {
        return new CollectableObject[] {v0, v1, v2, v3 };
    }

    private void ResetAll()
    {
        var cols = GetCollectableArray();
        for (int i = 0; i < cols.Length; i++)
        {
            cols[i].Reset();
        }

        ChargersA.Reset();
        ChargersB.Reset();
        c0.Reset();
    }

    /// <summary>
    /// Page count is the number of parsed collections, or 0 when nothing is parsed yet.
    /// </summary>
    private int NumberPages
    {
        get
        {
            if (GS.resourceParser == null)
                return 0;
            return GS.resourceParser.Collections.Count;
        }
            
    }

    /// <summary>
    /// Keeps a page inside 0..NumberPages-1. With 5 pages, 7 becomes 4 and -2 becomes 0. With 0
    /// pages, the first check gives -1 and the second turns it into 0.
    /// </summary>
    private int ClampPage(int val)
    {
        if (val >= NumberPages)
            val = NumberPages - 1;
        if (val < 0)
            val = 0;
        return val;
    }
    
	public void LoadPage(int page)
	{

		if (GS.resourceParser != null &&  GS.Player != null)
		{
            // Slots are cleared first, so positions that get no item on this page stay empty.
            ResetAll();
            page = ClampPage(page);
            Collection coll = GS.resourceParser.Collections[page];
            ChargersCollections chargers = GS.resourceParser.ChargersCollections[page];
			InventoryObjectInfo[] invens = CollectionsUtils.GetCollectableObjectsForCollection(coll);
			
			CollectableObject[] cols = GetCollectableArray();
			
            // Each load rebinds the trade handler to this panel's TradeCollection.
            tradeButton.SetValueChangedDelegate(TradeCollection);
            
            // Places at most four items, each into the slot its CollectionPos names rather than by
            // i. For example, an item with CollectionPos 2 always lands in v2.
            for (int i = 0; i < Math.Min(4, invens.Length); i++)
            {
                cols[invens[i].CollectionPos].Initialize(invens[i]);
            }
            ChargersA.Initialize(chargers);
            ChargersB.Initialize(chargers);
            c0.Initialize(coll);
			
            collectionNumberPage = page;
            
		}

        // Runs outside the guard; CheckMergeCollection itself waits for the player and the data.
        CheckMergeCollection();
	}

    public void LoadNext()
    {
        // Wraps forward: with 3 pages, page 2 goes to 3, which resets to 0.
        currentPage++;
        if( currentPage >= NumberPages)
        {
            currentPage = 0;
        }
        LoadPage(currentPage);
    }

	public void LoadPrev()
	{
		// Wraps backward: from page 0 it goes to -1, which becomes NumberPages - 1.
		currentPage--;
		if( currentPage < 0 )
        {
            currentPage = NumberPages - 1;
        }
		LoadPage(currentPage);
	}

    public void LoadCurrent()
    {
        LoadPage(currentPage);
    }
	
	
	/// <summary>
	/// Guarded by firstLoaded, so only the first call loads the current page.
	/// </summary>
	public void FirstLoad()
	{
        if (!firstLoaded)
        {
			firstLoaded = true;
            LoadCurrent();
            CheckMergeCollection();
        }
	}

    /// <summary>
    /// Rebinds both navigation buttons on every enable and registers the indexed-event callback.
    /// Navigation is ignored while a modal dialog exists.
    /// </summary>
    void OnEnable()
    {
		nextButton.SetValueChangedDelegate((nb) =>
		{
			if (!Utility.ExistModalDialog)
				LoadNext();

		});

        prevButton.SetValueChangedDelegate((pb) =>
        {
            if (!Utility.ExistModalDialog)
                LoadPrev();
        });
		
        GetComponent<IndexedEventHandler>().RegisterAction(OnIndexedEvent);
    }

    /// <summary>
    /// Index 0–3 pulses the icon of v0–v3 and index 4 pulses c0's icon. Each call passes the icon's
    /// current local scale, 2 × one and 0.4. Any other index, or a slot without an icon, does
    /// nothing.
    /// </summary>
    private void OnIndexedEvent(int ind)
    {
        if (ind == 0)
            if (v0.getViewObject())
                AnimationController.Instance.PulseObject(v0.getViewObject().transform, v0.getViewObject().transform.localScale, 2f * Vector3.one, 0.4f);
        
        if (ind == 1) 
            if (v1.getViewObject())
                AnimationController.Instance.PulseObject(v1.getViewObject().transform, v1.getViewObject().transform.localScale, 2f * Vector3.one, 0.4f);
        
        if (ind == 2) 
            if (v2.getViewObject())
                AnimationController.Instance.PulseObject(v2.getViewObject().transform, v2.getViewObject().transform.localScale, 2f * Vector3.one, 0.4f);
        
        if (ind == 3) 
            if (v3.getViewObject())
                AnimationController.Instance.PulseObject(v3.getViewObject().transform, v3.getViewObject().transform.localScale, 2f * Vector3.one, 0.4f);
        
        if (ind == 4) 
            if(c0.getViewObject())
                AnimationController.Instance.PulseObject(c0.getViewObject().transform, c0.getViewObject().transform.localScale, 2f * Vector3.one, 0.4f);
    }
    
    #region collection charged effect
    void StartCollectionEffect()
    {
        inEffect = true;
        StartCoroutine(CreateCollectionEffect());
    }
    
    /// <summary>
    /// Loads the MovingParticles prefab and takes each slot's MovingParticlesPosition child,
    /// shifted one unit along negative z. It spawns the particles at v0's point and passes all five
    /// points through movingParticlesInfo. After one second it reloads the page, which shows the
    /// new state, then clears inEffect.
    /// </summary>
    IEnumerator CreateCollectionEffect()
    {
        MovingParticles mpPrefab = Resources.Load("Effects/MovingParticles", typeof(MovingParticles)) as MovingParticles;

        Vector3 p1 = v0.GetComponentInChildren<MovingParticlesPosition>().transform.position - Vector3.forward;
        Vector3 p2 = v1.GetComponentInChildren<MovingParticlesPosition>().transform.position - Vector3.forward;
        Vector3 p3 = v2.GetComponentInChildren<MovingParticlesPosition>().transform.position - Vector3.forward;
        Vector3 p4 = v3.GetComponentInChildren<MovingParticlesPosition>().transform.position - Vector3.forward;
        Vector3 p5 = c0.GetComponentInChildren<MovingParticlesPosition>().transform.position - Vector3.forward;


        MovingParticles inst = Instantiate(mpPrefab, p1, Quaternion.identity) as MovingParticles;
        
        movingParticlesInfo.point1 = p1;
        movingParticlesInfo.point2 = p2;
        movingParticlesInfo.point3 = p3;
        movingParticlesInfo.point4 = p4;
        movingParticlesInfo.point5 = p5;
        
        inst.Setup(movingParticlesInfo);

        yield return new WaitForSeconds(1.0f);

        LoadCurrent();

        inEffect = false;
    }
    #endregion
    #region trade collection
    /// <summary>
    /// Charge path, in order: record the charged collection id and notify the handlers, then add
    /// the collection to the player. Next it removes both charger amounts, queues the collection's
    /// effect on the controller and starts the particle effect. Last come the achievements, the
    /// delayed assembled window and the statistics event. If any condition fails, including a
    /// running effect, the charger store opens instead.
    /// </summary>
    private void TradeCollection(IUIObject obj)
	{        
        if (GS.Player.ContainsInventoryItem(v0.GetObjectInfo().PrefabId)
            && GS.Player.ContainsInventoryItem(v1.GetObjectInfo().PrefabId)
            && GS.Player.ContainsInventoryItem(v2.GetObjectInfo().PrefabId)
            && GS.Player.ContainsInventoryItem(v3.GetObjectInfo().PrefabId)
            && PlayerStuffAPI.getItemCount(ChargersA.GetChargerInfo().ChargersA) >= ChargersA.GetChargerInfo().NeedChargersA
            && PlayerStuffAPI.getItemCount(ChargersB.GetChargerInfo().ChargersB) >= ChargersB.GetChargerInfo().NeedChargersB
	        && !inEffect)
		{            
            GameState.setLastChargedCollectionId(c0.GetCollection().Id);
            SendChargeMessage(c0.GetCollection());
            
            // The collection counts before and after AddCollection are both passed to
            // CollectionsAchivment.
            var oldUserCollectionCount = GS.Player.userCollections.Count;    

            GS.Player.AddCollection(c0.GetCollection().Id);

            PlayerStuffAPI.removeItem(ChargersA.GetChargerInfo().ChargersA, ChargersA.GetChargerInfo().NeedChargersA);
            PlayerStuffAPI.removeItem(ChargersB.GetChargerInfo().ChargersB, ChargersB.GetChargerInfo().NeedChargersB);
            CollectionsPanelController.Instance.AddCollectionEffect(c0.GetCollection().Effect);
            StartCollectionEffect();

            var newUserCollectionCount = GS.Player.userCollections.Count;
            GS.FirstCollectionAchievment();
            GS.CollectionsAchivment(oldUserCollectionCount, newUserCollectionCount);                        
            StartCoroutine(ShowAssembledCollection());

            // The statistics key is "charge_collection_" plus the id of the collection held by the
            // ColcetionSlot's CollectionSlotObject.
            Singleton<GS>.GetSingleton().SendStatisticInfo("charge_collection_"+ ColcetionSlot.GetComponent<CollectionSlotObject>().collection.Id);
		}
		else
		{
            ShowChargersStore();
		}
	}

    /// <summary>
    /// Calls OnCollectionCharged on every CollectionChargedHandler that GS.FindObjs returns, and
    /// prints each handler's name.
    /// </summary>
    void SendChargeMessage(Collection pCollection)
    {
        var collectionChargedHandlers = GS.FindObjs<CollectionChargedHandler>();
        for (int i = 0; i < collectionChargedHandlers.Length; ++i)
        {
            collectionChargedHandlers[i].OnCollectionCharged(pCollection);
            print("Founded collection charged handler: " + collectionChargedHandlers[i].name);
        }
    }
    #endregion

    /// <summary>
    /// Editor gizmos: a sphere of radius 3 at each of the five slots.
    /// </summary>
    public void OnDrawGizmos()
    {
        
        Gizmos.DrawSphere(v0.transform.position, 3);
        Gizmos.DrawSphere(v1.transform.position, 3);
        Gizmos.DrawSphere(v2.transform.position, 3);
        Gizmos.DrawSphere(v3.transform.position, 3);
        Gizmos.DrawSphere(c0.transform.position, 3);
    }

    /// <summary>
    /// Returns null on every path. It stops early when there is no player or ChargersB has no
    /// chargerInfo. Otherwise it spawns the charger store at (0, 0, -50) and initializes it with
    /// ChargersB's charger info.
    /// </summary>
    public GameObject ShowChargersStore()
    {
        if (GS.Player == null)
            return null;
        if (ChargersB.GetComponent<ChargersObjectB>().chargerInfo== null)
            return null;        
        GameObject changeStorePrefab = PrefabsHolder.getChangersStorePrefab();
        GameObject store =
            (GameObject)GameObject.Instantiate(changeStorePrefab, new Vector3(0, 0, -50), Quaternion.identity);


        store.GetComponent<ChargersStore>().Init(ChargersB.GetComponent<ChargersObjectB>().chargerInfo);
        
        return null;
    }

    /// <summary>
    /// Waits 1.8 seconds, then skips if a modal dialog exists. Otherwise it opens the
    /// assembled-collection window for the ColcetionSlot's collection, off at (5000, 5000, 10),
    /// with the "Bring In Forward" transition.
    /// </summary>
    IEnumerator ShowAssembledCollection()
    {
        yield return new WaitForSeconds(1.8f);
        if (!Utility.ExistModalDialog)
        {
            if (!collectionInfoWindowPrefab)
            {
                collectionInfoWindowPrefab = PrefabsHolder.GetAssembledCollectionWindowPrefab();
            }

            if (collectionInfoWindowPrefab != null)
            {                
                GameObject infoInst = Instantiate(collectionInfoWindowPrefab, new Vector3(5000, 5000, 10), Quaternion.identity) as GameObject;
                infoInst.GetComponent<CollectionInfoWindow>().Setup(ColcetionSlot.GetComponent<CollectionSlotObject>().collection);
                infoInst.GetComponent<UIPanel>().StartTransition("Bring In Forward");
            }
        }
    }

    /// <summary>
    /// Uses the same item and charger test as TradeCollection. The button's localization id becomes
    /// "charge_collection" when a charge is possible and "all_trade_button" otherwise, and
    /// localize() refreshes the label.
    /// </summary>
    private void CheckMergeCollection()
    {
        if (GS.resourceParser == null || GS.Player == null)
            return;
        if (GS.Player.ContainsInventoryItem(v0.GetObjectInfo().PrefabId)
            && GS.Player.ContainsInventoryItem(v1.GetObjectInfo().PrefabId)
            && GS.Player.ContainsInventoryItem(v2.GetObjectInfo().PrefabId) 
            && GS.Player.ContainsInventoryItem(v3.GetObjectInfo().PrefabId)
            && PlayerStuffAPI.getItemCount(ChargersA.GetChargerInfo().ChargersA) >= ChargersA.GetChargerInfo().NeedChargersA
            && PlayerStuffAPI.getItemCount(ChargersB.GetChargerInfo().ChargersB) >= ChargersB.GetChargerInfo().NeedChargersB
            && !inEffect)
        {
            tradeButton.GetComponent<LocalizedButton>().localizationId = "charge_collection";
            tradeButton.GetComponent<LocalizedButton>().localize();
        }
        else
        {
            tradeButton.GetComponent<LocalizedButton>().localizationId = "all_trade_button";
            tradeButton.GetComponent<LocalizedButton>().localize();
        }
    }
}

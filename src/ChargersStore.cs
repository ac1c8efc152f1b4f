/*
 * Builds a purchase window for the two charger kinds a collection needs and lets the player buy
 * them one at a time. ChargersStore.Init hands the same ChargersCollections to a ChargersStoreA
 * and a ChargersStoreB panel and adds a dark backdrop. Closing by either button reloads the
 * collections page and destroys the window. Each panel shows its charger's icon, name,
 * owned/needed count and a gold or silver buy button. A purchase takes the price, adds one
 * charger, saves, then re-runs Initialize on the same info to refresh the display.
 */
using UnityEngine;
using Framework;

public class ChargersStore : MonoBehaviour {

    public GameObject chargerA;
    public GameObject chargerB;
    public ChargersCollections chargerInfo;

    public UIButton closeButton;
    public UIButton okButton;

    private GameObject darkTexture;

    /// <summary>
    /// Sets the info that OnCloseButton later reads for the page to load, and adds one backdrop per
    /// call.
    /// </summary>
    public void Init(ChargersCollections chargersCollectionsInfo){

        this.chargerInfo = chargersCollectionsInfo;

        this.chargerA.GetComponentInChildren<ChargersStoreA>().Initialize(this.chargerInfo);
        this.chargerB.GetComponentInChildren<ChargersStoreB>().Initialize(this.chargerInfo);

        this.okButton.Text = "Ok";

        createDarkTexture();

    }
 
    /// <summary>
    /// Ok and close share one handler, so both return to the collections page.
    /// </summary>
    void OnEnable () {
        this.closeButton.SetValueChangedDelegate(OnCloseButton);
        this.okButton.SetValueChangedDelegate(OnCloseButton);
    }

    void OnCloseButton(IUIObject btn){
        CollectionsUtils.InstanceOf<CollectionsPanel>().LoadPage(this.chargerInfo.PageColl);
        close();
    }

    private void createDarkTexture()
    {
        // The backdrop is loaded from Resources by name and instantiated anew, then placed under
        // this window at local z 0.1.
        GameObject prefab = (GameObject)Resources.Load("DarkTexture", typeof(GameObject));
        GameObject instance = (GameObject)Instantiate(prefab);
        instance.transform.parent = this.transform;
        instance.transform.localPosition = new Vector3(0, 0, 0.1f);
        darkTexture = instance;
    }
    
    /// <summary>
    /// Destroys the backdrop if it is still present, then this window together with its child
    /// panels.
    /// </summary>
    public void close(){

        if (darkTexture){
            darkTexture.transform.parent = null;
        }

        if (darkTexture){
            Destroy(darkTexture);
        }

        Destroy(this.gameObject);

    }
	
}





public class ChargersStoreA : MonoBehaviour {

    public GameObject chargerStoreIcon;
    public SpriteText chargerName;
    public SpriteText chargerCount;

    private GameObject view;
    private ChargersCollections chargerInfo;
    private StuffData data;
    private StuffProduct product;
    /// <summary>
    /// Needed minus owned; zero or less means the charger is complete and the buy button is
    /// disabled.
    /// </summary>
    private int needBuyChargers;
    private string charger;
    /// <summary>
    /// Price of one charger, taken from the product; the currency depends on product.isGold().
    /// </summary>
    private int needRemoveMoney;

    private UIButton buyButton;
    private GameObject prefab;
    /// <summary>
    /// The button instance, created once and then only relabelled.
    /// </summary>
    private GameObject instance;
    /// <summary>
    /// Button offset below the panel; it is replaced by y -250 on HD screens when the button is
    /// created.
    /// </summary>
    private Vector3 localPositionOfButton = new Vector3(0, -125, -0.2f);

    public GameObject getViewObject()
    {
        return this.view;
    }

    void OnBuyButton(IUIObject btn)
    {
        this.RemoveMoney();
    }

    /// <summary>
    /// Clears the panel before a refill: destroys the icon view and blanks the count, but leaves
    /// the buy button in place.
    /// </summary>
    public void Reset()
    {
        this.chargerInfo = null;

        if (view){
            Destroy(view);
            view = null;
        }

        this.chargerCount.Text = string.Empty;
    }

    /// <summary>
    /// Reset runs first, so a repeat call after a purchase replaces the icon instead of adding a
    /// second one.
    /// </summary>
    public void Initialize(ChargersCollections chargersCollectionsInfo) {

        Reset();

        this.chargerInfo = chargersCollectionsInfo;

        this.view = this.GetView();

        this.data = GS.resourceParser.getStuffData(chargerInfo.ChargersA);
        this.product = GS.resourceParser.getStuffProduct(chargerInfo.ChargersA, 1);
        this.charger = chargerInfo.ChargersA;

        // The owned count comes from the player's stuff, and the needed count from the collection.
        int currentChargersCount = PlayerStuffAPI.getItemCount(this.charger);
        int needChargersCount = this.chargerInfo.NeedChargersA;
        // The count is shown as owned/needed, e.g. 1/3, and the same numbers give needBuyChargers
        // 3 - 1 = 2.
        string chargersCount = currentChargersCount + "/"+ needChargersCount;
        this.chargerCount.Text = chargersCount;

        this.needBuyChargers = needChargersCount - currentChargersCount;

        int needMoney = product.getPrice();
        this.needRemoveMoney = needMoney;

        this.chargerName.Text = data.getName();

        createBuyButton();
    }

    /// <summary>
    /// Buys one charger for needRemoveMoney in the product's currency; if the balance is short, the
    /// bank opens and nothing changes.
    /// </summary>
    private void RemoveMoney(){

        if (product.isGold()){

            if (Game.getMonetaryManager().TotalGold >= needRemoveMoney ){

                int[] rmv = Game.getMonetaryManager().RemoveGold(needRemoveMoney);

                PlayerStuffAPI.addItem(charger, 1);
                
                Singleton<GS>.GetSingleton().SendStatisticInfo("buy_item_coll_" + charger.ToString());
                
                if(StatisticController.Instance)
                {
                    // Gold purchases report the price in the third argument and pass 0 for the
                    // second; silver purchases do the reverse.
                    StatisticController.Instance.PurchaseRequest(product.getStuffId(), 0, product.getPrice(), rmv);
                }

                LocalSaver.save();

                // this.chargerInfo is read as the argument before Reset clears the field, so the
                // same info comes back and the count and button refresh.
                Initialize(this.chargerInfo);

            } else{
                Singleton<BankController>.GetSingleton().ShowBank();
            }

        } else if (Game.getMonetaryManager().TotalSilver >= needRemoveMoney){

            int[] rmv = Game.getMonetaryManager().RemoveSilver(needRemoveMoney);

            PlayerStuffAPI.addItem(charger, 1);

            Singleton<GS>.GetSingleton().SendStatisticInfo("buy_item_coll_" + charger.ToString());
            
            if(StatisticController.Instance)
            {
                StatisticController.Instance.PurchaseRequest(product.getStuffId(), product.getPrice(), 0, rmv);
            }

            LocalSaver.save();

            Initialize(this.chargerInfo);

        } else{
            Singleton<BankController>.GetSingleton().ShowBank();
        }

      
    }



    private void createBuyButton(){


        // The prefab is loaded on the first call only, so its gold or silver look stays fixed for
        // this panel.
        if (prefab == null){
            if (product.isGold()){
                prefab = (GameObject)Resources.Load("Buttons/UniversalGoldButtonWithText", typeof(GameObject));
            } else {
                prefab = (GameObject)Resources.Load("Buttons/UniversalSilverButtonWithText", typeof(GameObject));
            }
        }

        // The first call creates the button; later calls take the else branch and only update its
        // label and state.
        if (prefab && instance == null){
            instance = (GameObject)Instantiate(prefab);
            instance.transform.parent = this.transform;

            // HD screens get twice the scale and twice the downward offset, -250 instead of -125.
            if(DeviceManager.isScreenHD())
                localPositionOfButton = new Vector3(0, -250, -0.2f);

            instance.transform.localPosition = localPositionOfButton;

            if(!DeviceManager.isScreenHD())
                instance.transform.localScale = Vector3.one;
            else
                instance.transform.localScale = Vector3.one*2;

            buyButton = instance.GetComponent<UIButton>();

            // With nothing left to buy, the button shows the localized You_have_chargers text, is
            // disabled and hides its currency icon; otherwise it shows the price and its icon.
            if(needBuyChargers <= 0){
                this.buyButton.Text = Localizator.getText("You_have_chargers");
                this.buyButton.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
                this.buyButton.GetComponent<RemoveIconButton>().HideIcon();
            }else{
                this.buyButton.Text = this.needRemoveMoney.ToString();
                this.buyButton.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.NORMAL);
                this.buyButton.GetComponent<RemoveIconButton>().ShowIcon();
            }

            buyButton.SetValueChangedDelegate(OnBuyButton);
        }
        else{
            if(needBuyChargers <= 0){
                this.buyButton.Text = Localizator.getText("You_have_chargers");
                this.buyButton.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
                this.buyButton.GetComponent<RemoveIconButton>().HideIcon();
            }else{
                this.buyButton.Text = this.needRemoveMoney.ToString();
                this.buyButton.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.NORMAL);
                this.buyButton.GetComponent<RemoveIconButton>().ShowIcon();
            }
            buyButton.SetValueChangedDelegate(OnBuyButton);
        }
    }

    /// <summary>
    /// Returns null when there is no player, no info or no A prefab. Otherwise the icon is placed
    /// under chargerStoreIcon, 0.2 along world -z, and sized 110 by 110.
    /// </summary>
    private GameObject GetView()
    {
        if (GS.Player == null)
            return null;

        if (chargerInfo == null)
            return null;
    
        GameObject prefab = this.chargerInfo.GetPrefabA();       

        GameObject instance = null;
        if (prefab)
        {
            instance = Instantiate(prefab) as GameObject;
            instance.transform.parent = this.chargerStoreIcon.transform;
            instance.transform.position = this.chargerStoreIcon.transform.position - Vector3.forward * 0.2f;
            instance.GetComponent<SpriteBase>().SetSize(110f,110f);
            return instance;
        }

        return null;
    }										

    public ChargersCollections GetChargerInfo()
    {
        return this.chargerInfo;
    }


    

}




/// <summary>
/// Same flow as ChargersStoreA, but its lookups use ChargersB, NeedChargersB and GetPrefabB.
/// </summary>
public class ChargersStoreB : MonoBehaviour {

    public GameObject chargerStoreIcon;
    public SpriteText chargerName;
    public SpriteText chargerCount;

    private GameObject view;
    private ChargersCollections chargerInfo;
    private StuffData data;
    private StuffProduct product;
    private int needBuyChargers;
    private string charger;
    private int needRemoveMoney;

    private UIButton buyButton;
    private GameObject prefab;
    private GameObject instance;
    private Vector3 localPositionOfButton = new Vector3(0, -125, -0.2f);

    public GameObject getViewObject()
    {
        return this.view;
    }

    void OnBuyButton(IUIObject btn)
    {
        this.RemoveMoney();
    }

    public void Reset()
    {
        this.chargerInfo = null;

        if (view){
            Destroy(view);
            view = null;
        }

        this.chargerCount.Text = string.Empty;
    }

    public void Initialize(ChargersCollections chargersCollectionsInfo) {

        Reset();

        this.chargerInfo = chargersCollectionsInfo;

        this.view = this.GetView();

        this.data = GS.resourceParser.getStuffData(chargerInfo.ChargersB);
        this.product = GS.resourceParser.getStuffProduct(chargerInfo.ChargersB, 1);
        this.charger = chargerInfo.ChargersB;

        int currentChargersCount = PlayerStuffAPI.getItemCount(this.charger);
        int needChargersCount = this.chargerInfo.NeedChargersB;
        string chargersCount = currentChargersCount + "/"+ needChargersCount;
        this.chargerCount.Text = chargersCount;

        // This is negative when the player owns more than needed, and the button treats that like
        // zero.
        this.needBuyChargers = needChargersCount - currentChargersCount;

        int needMoney = product.getPrice();
        this.needRemoveMoney = needMoney;

        this.chargerName.Text = data.getName();

        createBuyButton();
    }

    private void RemoveMoney(){

        // Gold-priced chargers check only the gold balance; silver is checked only in the else-if
        // below.
        if (product.isGold()){

            if (Game.getMonetaryManager().TotalGold >= needRemoveMoney ){

                int[] rmv = Game.getMonetaryManager().RemoveGold(needRemoveMoney);

                PlayerStuffAPI.addItem(charger, 1);
                
                Singleton<GS>.GetSingleton().SendStatisticInfo("buy_item_coll_" + charger.ToString());
                
                if(StatisticController.Instance)
                {
                    StatisticController.Instance.PurchaseRequest(product.getStuffId(), 0, product.getPrice(), rmv);
                }

                LocalSaver.save();

                // Re-initializes from the same info so the new count and button state show at
                // once.
                Initialize(this.chargerInfo);

            } else{
                Singleton<BankController>.GetSingleton().ShowBank();
            }

        } else if (Game.getMonetaryManager().TotalSilver >= needRemoveMoney){

            int[] rmv = Game.getMonetaryManager().RemoveSilver(needRemoveMoney);

            PlayerStuffAPI.addItem(charger, 1);

            Singleton<GS>.GetSingleton().SendStatisticInfo("buy_item_coll_" + charger.ToString());
            
            if(StatisticController.Instance)
            {
                StatisticController.Instance.PurchaseRequest(product.getStuffId(), product.getPrice(), 0, rmv);
            }

            LocalSaver.save();

            Initialize(this.chargerInfo);

        } else{
            Singleton<BankController>.GetSingleton().ShowBank();
        }

      
    }



    private void createBuyButton(){


        if (prefab == null){
            if (product.isGold()){
                prefab = (GameObject)Resources.Load("Buttons/UniversalGoldButtonWithText", typeof(GameObject));
            } else {
                prefab = (GameObject)Resources.Load("Buttons/UniversalSilverButtonWithText", typeof(GameObject));
            }
        }

        // Guarded by the instance field, so a refresh reuses the existing button.
        if (prefab && instance == null){
            instance = (GameObject)Instantiate(prefab);
            instance.transform.parent = this.transform;

            if(DeviceManager.isScreenHD())
                localPositionOfButton = new Vector3(0, -250, -0.2f);

            instance.transform.localPosition = localPositionOfButton;

            if(!DeviceManager.isScreenHD())
                instance.transform.localScale = Vector3.one;
            else
                instance.transform.localScale = Vector3.one*2;

            buyButton = instance.GetComponent<UIButton>();

            if(needBuyChargers <= 0){
                this.buyButton.Text = Localizator.getText("You_have_chargers");
                this.buyButton.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
                this.buyButton.GetComponent<RemoveIconButton>().HideIcon();
            }else{
                this.buyButton.Text = this.needRemoveMoney.ToString();
                this.buyButton.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.NORMAL);
                this.buyButton.GetComponent<RemoveIconButton>().ShowIcon();
            }

            buyButton.SetValueChangedDelegate(OnBuyButton);
        }
        else{
             // On the refresh path, the existing button is relabelled and its state set from the
             // latest counts.
             if(needBuyChargers <= 0){
                this.buyButton.Text = Localizator.getText("You_have_chargers");
                this.buyButton.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
                this.buyButton.GetComponent<RemoveIconButton>().HideIcon();
            }else{
                this.buyButton.Text = this.needRemoveMoney.ToString();
                this.buyButton.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.NORMAL);
                this.buyButton.GetComponent<RemoveIconButton>().ShowIcon();
            }
            buyButton.SetValueChangedDelegate(OnBuyButton);
        }
    }

    /// <summary>
    /// Builds the charger icon from the collection's B prefab; returns null when the player, the
    /// info or the prefab is missing.
    /// </summary>
    private GameObject GetView()
    {
        if (GS.Player == null)
            return null;

        if (chargerInfo == null)
            return null;
    
        GameObject prefab = this.chargerInfo.GetPrefabB();       

        GameObject instance = null;
        if (prefab)
        {
            instance = Instantiate(prefab) as GameObject;
            instance.transform.parent = this.chargerStoreIcon.transform;
            instance.transform.position = this.chargerStoreIcon.transform.position - Vector3.forward * 0.2f;
            instance.GetComponent<SpriteBase>().SetSize(110f,110f);
            return instance;
        }

        return null;
    }										

    public ChargersCollections GetChargerInfo()
    {
        return this.chargerInfo;
    }


    

}

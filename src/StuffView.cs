/*
 * Displays one required portal item: its icon, name, an owned/needed count and, when none is
 * owned, a buy button priced for one unit. Start() instantiates the icon, while updateView() only
 * recolors it, so Start must have run first. A confirmed single purchase charges gold or silver
 * according to the product's money type, adds the item, refreshes this view and the PortalPanel
 * singleton, and saves.
 */
using UnityEngine;
using Framework;
	
[AddComponentMenu("FC/Portal/Portal View")]
public class StuffView : MonoBehaviour {
	
	public string stuffId;
	public UIButton buyStuffButton;
	public SpriteText stuffCountText;
	public SpriteText stuffNameText;

	private GameObject stuffInstance;

	/// <summary>
	/// Any owned unit counts as valid, even if the player has fewer than the portal needs.
	/// </summary>
	public bool isValidStuff(){
		return (PlayerStuffAPI.getItemCount(stuffId) > 0);
	}

	void Start () {
		if(PlayerStuffAPI.getItemCount(stuffId) > 0){
			buyStuffButton.gameObject.SetActiveRecursively(false);
			createStuffView(true);
		}else{
			buyStuffButton.gameObject.SetActiveRecursively(true);
			buyStuffButton.SetValueChangedDelegate(onBuyItem);
			StuffProduct product = GS.resourceParser.getStuffProduct(stuffId,1);
			buyStuffButton.Text = product.getPrice().ToString();
			createStuffView(false);
		}
		setCountText();
		StuffData data = GS.resourceParser.getStuffData(stuffId);
		stuffNameText.Text = data.getName();
	}
	
	/// <summary>
	/// Repeats Start's logic but recolors the existing icon instead of instantiating a new one.
	/// </summary>
	public void updateView(){
		if(PlayerStuffAPI.getItemCount(stuffId) > 0){
			buyStuffButton.gameObject.SetActiveRecursively(false);
			updateStuffView(true);
		}else{
			buyStuffButton.gameObject.SetActiveRecursively(true);
			buyStuffButton.SetValueChangedDelegate(onBuyItem);
			StuffProduct product = GS.resourceParser.getStuffProduct(stuffId,1);
			buyStuffButton.Text = product.getPrice().ToString();
			updateStuffView(false);
		}
		setCountText();
		StuffData data = GS.resourceParser.getStuffData(stuffId);
		stuffNameText.Text = data.getName();
	}

	private void setCountText(){
		int has = PlayerStuffAPI.getItemCount(stuffId);
		int need = GamePlay.getNeededStuffCountToOpenPortal(stuffId);
		string color = string.Empty;
		string defaultColor = "[#000000]";
		if(has < need){
			color = "[#FF0000]";
		}else{
			color = defaultColor;
		}
		// Color-tagged text with the owned count in red when short; e.g. has 1, need 3 gives
		// "[#FF0000]1[#000000]/3".
		string countText = color + has.ToString() + defaultColor + "/"  + need.ToString();
		stuffCountText.Text = countText;
	}

	/// <summary>
	/// Same grey tint either way; only alpha differs: opaque when owned, 0.6 when not.
	/// </summary>
	private void updateStuffView(System.Boolean has){
		if(has){
			stuffInstance.renderer.material.SetColor("_Color", new Color(0.59f,0.59f,0.59f,1.0f));
		}else{
			stuffInstance.renderer.material.SetColor("_Color", new Color(0.59f,0.59f,0.59f,0.6f));
		}
	}

	private void createStuffView(System.Boolean has){
		StuffData data = GS.resourceParser.getStuffData(stuffId);
		GameObject prefab = data.getIconPrefab();
		stuffInstance = (GameObject)Instantiate(prefab);
		stuffInstance.transform.parent = transform;
		stuffInstance.transform.localPosition = new Vector3(0, 0, -0.2f);
		stuffInstance.transform.localScale = Vector3.one;
		updateStuffView(has);
		// HD screens get a larger icon size cap, 170 instead of 90.
		if(DeviceManager.isScreenHD()){
			stuffInstance.GetComponent<SpriteBase>().setMaxSize(170);
		}else{
			stuffInstance.GetComponent<SpriteBase>().setMaxSize(90);
		}
	}

	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.position, 3);
	}

	private void onBuyItem(IUIObject btn){
		StuffData data = GS.resourceParser.getStuffData(stuffId);
		GameObject itemPrefab = data.getIconPrefab();
		GameObject drawn = Utility.CreateObject(itemPrefab);
		drawn.GetComponent<SpriteBase>().setMaxSize(170);
		// Granting, charging and refreshing happen only in the confirm callback; cancelling does
		// nothing.
		Utility.ShowUniversalDialog(string.Empty, Localizator.getText("BuyAgree"), drawn, delegate () {
			StuffProduct product = GS.resourceParser.getStuffProfuctForIdAndCount(data.getId(), 1);
			// A product with any other money type falls through both branches, so confirming buys
			// nothing.
			if(product.getMoneyType() == ProductMoneyType.gold){
				if(Game.getMonetaryManager().TotalGold >= product.getPrice()){
					// The item is added before the currency is removed, and the remainder array
					// from RemoveGold is passed on to the statistics call.
					PlayerStuffAPI.addItem(data.getId(), 1);
					int[] remainder = Game.getMonetaryManager().RemoveGold(product.getPrice());
					if(StatisticController.Instance)
					{
						StatisticController.Instance.PurchaseRequest(data.getId(),0,product.getPrice(),remainder);
					}
					this.updateView();
					Singleton<PortalPanel>.GetSingleton().updatePortalPanelView();
					LocalSaver.save();
				}else{
					Singleton<BankController>.GetSingleton().ShowBank();
				}
			}else if(product.getMoneyType() == ProductMoneyType.silver){
				if(Game.getMonetaryManager().TotalSilver >= product.getPrice()){
					PlayerStuffAPI.addItem(data.getId(), 1);
					int[] remainder = Game.getMonetaryManager().RemoveSilver(product.getPrice());
					if(StatisticController.Instance)
					{
						StatisticController.Instance.PurchaseRequest(data.getId(),product.getPrice(),0,remainder);
					}
					this.updateView();
					Singleton<PortalPanel>.GetSingleton().updatePortalPanelView();
					LocalSaver.save();
				}else{
					Singleton<BankController>.GetSingleton().ShowBank();
				}
			}
		}, delegate () {
			//do nothing
		});
	}

	/// <summary>
	/// Needed minus owned; e.g. need 3, own 1 gives 2.
	/// </summary>
	public int getNotAvailableStuffsCount(){
		return (GamePlay.getNeededStuffCountToOpenPortal(stuffId) - PlayerStuffAPI.getItemCount(stuffId));
	}

	/// <summary>
	/// Looks up the product for the full needed quantity rather than a single unit.
	/// </summary>
	public StuffProduct getStuffProduct(){
		return GS.resourceParser.getStuffProduct(stuffId, GamePlay.getNeededStuffCountToOpenPortal(stuffId));
	}

	/// <summary>
	/// Same as getNotAvailableStuffsCount but against GamePlay.getNeededStuffCountToOpenCript.
	/// </summary>
	public int getNotAvailableStuffsCountCript(){
		return (GamePlay.getNeededStuffCountToOpenCript(stuffId) - PlayerStuffAPI.getItemCount(stuffId));
	}
	
	public StuffProduct getStuffProductCript(){
		return GS.resourceParser.getStuffProduct(stuffId, GamePlay.getNeededStuffCountToOpenCript(stuffId));
	}
}

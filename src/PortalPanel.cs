/*
 * Portal-opening panel. It checks every StuffView for owned items and enables the open button only
 * when all of them are owned; otherwise it offers to buy all missing items with gold. show()
 * starts the bring-in transition and adds the dark backdrop when it ends. Purchases and opening
 * the portal save state and refresh the views, and close() destroys the panel and backdrop after
 * the dismiss transition.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("FC/Portal/Portal Panel")]
public class PortalPanel : Singleton<PortalPanel> {

	public StuffView[] stuffViews;
	public UIButton openPortalButton;
	public UIButton closeButton;
	public UIButton buyAllButton;

	GameObject darkTexture;

	/// <summary>
	/// True only if each view owns at least one of its item, and true for an empty stuffViews
	/// array.
	/// </summary>
	private bool isValidStuffs(){
		System.Boolean valid = true;
		foreach(StuffView view in stuffViews){
			if(!view.isValidStuff()){
				valid = false;
				break;
			}
		}
		return valid;
	}

	public void show(){
		Utility.SetActiveDialogWithoutDark();
		GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => {
			this.createDarkTexture();
		});
		GetComponent<UIPanel>().StartTransition("Bring In Forward");
		updatePortalPanelView();
		closeButton.SetValueChangedDelegate(onClose);
	}
	
	/// <summary>
	/// Two states: when all items are owned, buy-all is hidden and the open button is enabled at
	/// full label alpha. Otherwise buy-all is shown and the open button is disabled with its label
	/// at half alpha, keeping the label's RGB.
	/// </summary>
	public void updatePortalPanelView(){
		if(isValidStuffs()){
			buyAllButton.gameObject.SetActiveRecursively(false);
			openPortalButton.controlIsEnabled = true;
			Color labelColor = openPortalButton.spriteText.Color;
			openPortalButton.spriteText.SetColor(new Color(labelColor.r, labelColor.g, labelColor.b, 1.0f));
			openPortalButton.SetValueChangedDelegate(onOpenPortal);
		}else{
			buyAllButton.gameObject.SetActiveRecursively(true);
			buyAllButton.SetValueChangedDelegate(onBuyAll);
			Color labelColor = openPortalButton.spriteText.Color;
			openPortalButton.spriteText.SetColor(new Color(labelColor.r ,labelColor.g ,labelColor.b ,0.5f));
			openPortalButton.controlIsEnabled = false;
		}
	}

	void createDarkTexture(){
		GameObject prefab = PrefabsHolder.getDarkTexturePrefab();
		GameObject obj = (GameObject)Instantiate(prefab);
		// Parented to the panel, so it follows the panel until close() detaches it.
		obj.transform.parent = transform;
		obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.1f);
		darkTexture = obj;
	}

	public void close(){
		// Detaching stops the backdrop from following the panel's transform during the dismiss
		// transition; it is destroyed once that transition ends.
		if(darkTexture)
			darkTexture.transform.parent = null;
		Utility.DisableActiveDialogWithoutDark();
		GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => {
			if(darkTexture)
				Destroy(darkTexture);
			Destroy(gameObject);
		});
		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}

	private void onOpenPortal(IUIObject btn){
		MapPortal portal = Singleton<MapPortal>.GetSingleton();
		portal.setPortalState(MapPortal.PortalState.opened);
		// Consumes one of each required item; the portal is set to opened before this, and the
		// ruby reward is added after it.
		foreach(StuffView view in stuffViews){
			PlayerStuffAPI.addItem(view.stuffId,-1);
		}
		PlayerStuffAPI.addItem(Singleton<PortalRoomController>.GetSingleton().getRubyStuffId(), Singleton<PortalRoomController>.GetSingleton().getEnterRubyCount());
		PlayerQuestAPI.setOpenPortalQuestsToComplete();
		GameState.setLastUnlockedRoomId("r8");
		PlayerQuestAPI.setOpenRoomQuestsToComplete();
		LocalSaver.save();
		
		Singleton<CoroutineController>.GetSingleton().showOpenPortalCongrDialog(new Vector3(0,0,-30), 0.5f);
	
		close();

		Singleton<GS>.GetSingleton().SendStatisticInfo("unlock_room_r8");
	}

	private void onBuyAll(IUIObject btn){
		List<StuffView> notValidStuffs = getNotValidStuffViewsList();
		List<GameObject> stuffsPrefabs = new List<GameObject>();
		foreach(StuffView view in notValidStuffs){
			GameObject prefab = (GameObject)Resources.Load("Items/" + view.stuffId, typeof(GameObject));
			stuffsPrefabs.Add(prefab);
		}
		// Each missing view's product price times its missing count, summed; e.g. prices 5 and 10
		// with 2 and 1 missing give 5*2+10*1 = 20.
		System.Int32 totalPrice = getTotalStuffPrice(notValidStuffs);
		string message = TextUtils.replaceVars(Localizator.getText("static_buy_all_stuffs"), "%count%", totalPrice.ToString());
		// Gold is checked only when the player confirms. Without enough gold the bank is shown and
		// nothing is granted.
		System.Action okAction = delegate () {
			if(Game.getMonetaryManager().TotalGold >= totalPrice)
			{
				int[] remainder = Game.getMonetaryManager().RemoveGold(totalPrice);
				if(StatisticController.Instance)
				{
					StatisticController.Instance.PurchaseRequest("Not_available_stuffs",0,totalPrice, remainder);
				}
				foreach(StuffView view in notValidStuffs){
					// Adds exactly the missing amount, so each count reaches the needed value
					// before updatePortalPanelView re-evaluates the buttons.
					PlayerStuffAPI.addItem(view.stuffId, view.getNotAvailableStuffsCount());
				}
				LocalSaver.save();
				this.updatePortalPanelView();
				foreach(StuffView view in stuffViews){
					view.updateView();
				}
			}
			else
			{
				Singleton<BankController>.GetSingleton().ShowBank();
			}

		};
		ActionDialog.show(new Vector3(0.0f, 0.0f, -40), message, stuffsPrefabs, okAction, null);
	}

	private List<StuffView> getNotValidStuffViewsList(){
		List<StuffView> notValidStuffs = new List<StuffView>();
		foreach(StuffView view in stuffViews){
			if(!view.isValidStuff()){
				notValidStuffs.Add(view);
			}
		}
		return notValidStuffs;
	}

	private System.Int32 getTotalStuffPrice(List<StuffView> notValidStuffs){
		System.Int32 totalPrice = 0;
		foreach(StuffView stuff in notValidStuffs){
			totalPrice += stuff.getStuffProduct().getPrice() * stuff.getNotAvailableStuffsCount();
		}
		return totalPrice;
	}

	private void onClose(IUIObject btn){
		close();
	}
}

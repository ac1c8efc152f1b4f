/*
 * Switches between an inventory panel and a store panel, only one of which is shown at a time. The
 * activeWindow and visible fields record which panel is open. The Show methods hide the other
 * panel and then play a "Bring In Forward" transition on the chosen one. A one-shot transition
 * delegate then activates that panel's tabs. HideAll plays "Dismiss Forward" and deactivates the
 * panel when the transition finishes. In Search game mode the store is also pushed onto and popped
 * from Utility's window stack. A static Instance property gives other classes, such as the store
 * item views, access to HidePanel.
 */
using System;
using UnityEngine;

public class StoreInventoryController : MonoBehaviour
{
	public enum ActiveWindow {
		Inventory,
		Store,
		None
	}

	public UIButton storeButton;
	public UIButton inventoryButton;
	public GameObject inventory;
	public GameObject store;
	private bool isCreateTranz;

	private bool visible;

	/// <summary>
	/// None means no panel is open. HideAll uses this value to choose which panel to dismiss with a
	/// transition.
	/// </summary>
	private ActiveWindow activeWindow = ActiveWindow.None;

	private Vector3 visiblePosition = new Vector3(44f, -26f, -25f);
	/// <summary>
	/// Panels are moved far outside the view as well as deactivated when hidden.
	/// </summary>
	private Vector3 invisiblePosition = new Vector3(5000f, 5000f, 100f);

	/// <summary>
	/// Hooks both tab buttons and passes each panel's UIPanel transitions to
	/// PrefabsHolder.createTranz.
	/// </summary>
	private void OnEnable ()
	{
		storeButton.SetValueChangedDelegate(OnStoreButton);
		PrefabsHolder.createTranz(this.inventory.GetComponent<UIPanel>().Transitions, 4);
		inventoryButton.SetValueChangedDelegate(OnInventoryButton);
		PrefabsHolder.createTranz(this.store.GetComponent<UIPanel>().Transitions, 4);
	}

	/// <summary>
	/// The store is hidden at once, while the inventory comes in with a transition. The delegate is
	/// added before StartTransition so that it belongs to this transition.
	/// </summary>
	public void ShowInventory()
	{
		store.transform.position = invisiblePosition;
		store.SetActiveRecursively(false);
		inventory.SetActiveRecursively(true);
		// Activates every tab in turn and then settles on Bonuses during the tutorial, otherwise
		// on Energy.
		inventory.GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => {
			inventory.GetComponent<MInventory>().ActivateTab(InventoryTabType.EnergyTab);
			inventory.GetComponent<MInventory>().ActivateTab(InventoryTabType.BonusesTab);
			inventory.GetComponent<MInventory>().ActivateTab(InventoryTabType.ToolsTab);
			inventory.GetComponent<MInventory>().ActivateTab(InventoryTabType.WeaponsTab);
			inventory.GetComponent<MInventory>().ActivateTab(InventoryTabType.StuffTab);
			inventory.GetComponent<MInventory>().ActivateTab(InventoryTabType.ChestTab);
			inventory.GetComponent<MInventory>().ActivateTab(InventoryTabType.EnergyTab);
			if (TutorialController.TutorialEnabled()) {
				inventory.GetComponent<MInventory>().ActivateTab(InventoryTabType.BonusesTab);
			} else {
				inventory.GetComponent<MInventory>().ActivateTab(InventoryTabType.EnergyTab);
			}
		});
		inventory.GetComponent<UIPanel>().StartTransition("Bring In Forward");
		visible = true;
		activeWindow = ActiveWindow.Inventory;
		// DontRequireReceiver lets the broadcast pass without error when no child handles
		// OnVisible.
		inventory.BroadcastMessage ("OnVisible", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Works like ShowInventory for the store. In Search mode it also pushes the store onto the
	/// window stack, which HideAll pops again.
	/// </summary>
	public void ShowStore()
	{
		inventory.transform.position = invisiblePosition;
		inventory.SetActiveRecursively(false);
		store.gameObject.SetActiveRecursively(true);
		store.GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => {
			store.GetComponent<MStore>().ActivateTab(StoreTabType.EnergyTab);
			store.GetComponent<MStore>().ActivateTab(StoreTabType.BonusesTab);
			store.GetComponent<MStore>().ActivateTab(StoreTabType.ToolsTab);
			store.GetComponent<MStore>().ActivateTab(StoreTabType.WeaponsTab);
			store.GetComponent<MStore>().ActivateTab(StoreTabType.StuffTab);
			store.GetComponent<MStore>().ActivateTab(StoreTabType.ChestTab);

			if (TutorialController.TutorialEnabled()) {
				store.GetComponent<MStore>().ActivateTab(StoreTabType.BonusesTab);
			} else {
				store.GetComponent<MStore>().ActivateTab(StoreTabType.EnergyTab);
			}


		});
		store.GetComponent<UIPanel>().StartTransition("Bring In Forward");
		visible = true;
		activeWindow = ActiveWindow.Store;

		if (Utility.gm == GameMode.Search) {
			Utility.AddToStack (store.gameObject);
		}
	}

	/// <summary>
	/// Works like ShowStore, but after cycling through the tabs it leaves pStoreTabType open,
	/// whatever the tutorial state.
	/// </summary>
	public void ShowStoreWithTab(StoreTabType pStoreTabType)
	{
		inventory.transform.position = invisiblePosition;
		inventory.SetActiveRecursively(false);
		store.SetActiveRecursively(true);
		store.GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => {
			store.GetComponent<MStore>().ActivateTab(StoreTabType.EnergyTab);
			store.GetComponent<MStore>().ActivateTab(StoreTabType.BonusesTab);
			store.GetComponent<MStore>().ActivateTab(StoreTabType.ToolsTab);
			store.GetComponent<MStore>().ActivateTab(StoreTabType.WeaponsTab);
			store.GetComponent<MStore>().ActivateTab(StoreTabType.StuffTab);
			store.GetComponent<MStore>().ActivateTab(StoreTabType.ChestTab);
			store.GetComponent<MStore>().ActivateTab(pStoreTabType);

		});
		store.GetComponent<UIPanel>().StartTransition("Bring In Forward");
		visible = true;
		activeWindow = ActiveWindow.Store;

		if (Utility.gm == GameMode.Search) {
			Utility.AddToStack (store.gameObject);
		}
	}

	private GameObject mToolSearchPanelPrefab;

	/// <summary>
	/// Only opens when no window is on the stack. The panel spawns off screen at (5000, 5000) and
	/// is pushed first; its transition then brings it into view.
	/// </summary>
	public void ShowToolSearchPanel(){
		if (Utility.WindowStackIsEmpty) {
			mToolSearchPanelPrefab = PrefabsHolder.GetStoreSearchToolPanelPrefab();
			GameObject panel = Instantiate (mToolSearchPanelPrefab, new Vector3 (5000f, 5000f, -25f), Quaternion.identity) as GameObject;
			Utility.AddToStack (panel);
			panel.GetComponent<UIPanel> ().StartTransition ("Bring In Forward");
			panel.GetComponent<StoreSearchToolPanel> ().SetupPanel ();
		}
	}
	
	/// <summary>
	/// The open panel is deactivated only after its dismiss transition ends, followed by unloading
	/// of unused assets, while the other panel is hidden at once. With no panel recorded, one stack
	/// entry is popped if any exists and both panels are hidden without a transition. Every branch
	/// ends with visible false and activeWindow None.
	/// </summary>
	public void HideAll()
	{
		if (activeWindow == ActiveWindow.Inventory) {
			store.transform.position = invisiblePosition;
			store.SetActiveRecursively(false);
			inventory.GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => {
				inventory.transform.position = invisiblePosition;
				inventory.SetActiveRecursively(false);
				Resources.UnloadUnusedAssets();
			});
			inventory.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
		} else if (activeWindow == ActiveWindow.Store) {
			inventory.transform.position = invisiblePosition;
			inventory.SetActiveRecursively(false);
			store.GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => {
				store.transform.position = invisiblePosition;
				store.SetActiveRecursively(false);
				Resources.UnloadUnusedAssets();
			});
			store.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
			if (Utility.gm == GameMode.Search) {
				Utility.RemoveFromStack ();
			}
		} else {
			if (!Utility.WindowStackIsEmpty) {
				Utility.RemoveFromStack ();
			}
			
			inventory.transform.position = invisiblePosition;
			inventory.SetActiveRecursively(false);
			store.transform.position = invisiblePosition;
			store.SetActiveRecursively(false);
		}

		visible = false;
		activeWindow = ActiveWindow.None;
	}

	/// <summary>
	/// Opens the store only when nothing else is showing: no panel, no active, modal or tools
	/// dialog. SetActiveDialog then marks a dialog as open.
	/// </summary>
	private void OnStoreButton(IUIObject btn)
	{
		if (!visible && !Utility.ExistActiveDialog && !Utility.ExistModalDialog && !Utility.ToolsDialogVisible) {
			Utility.SetActiveDialog ();
			store.GetComponent<MStore>().Fix ();
			ShowStore();

			// During the tutorial, opening the store clears the arrows and advances to the
			// CLICK_ON_GLOVE stage.
			if(TutorialController.TutorialEnabled()){
				Singleton<TutorialController>.GetSingleton().DestroyAllArrows();
				Singleton<TutorialController>.GetSingleton().SetStage(TutorialStages.CLICK_ON_GLOVE);
			}
		}
	}
	
	/// <summary>
	/// Uses the same guards as OnStoreButton and is also blocked in Search mode. It calls Fix on
	/// the store component, not the inventory.
	/// </summary>
	private void OnInventoryButton(IUIObject btn)
	{
		if (!visible && !Utility.ExistActiveDialog && !Utility.ExistModalDialog && !Utility.ToolsDialogVisible && Utility.gm != GameMode.Search)
		{
			Utility.SetActiveDialog ();
			store.GetComponent<MStore>().Fix ();
			ShowInventory();
		}
	}

	/// <summary>
	/// Has no effect while a modal or tools dialog is open, and in that case action is not run
	/// either. Otherwise it releases the active dialog unless a main window is found at y &lt;= 0,
	/// hides the panels, and then runs action, which the buy views use to open the bank.
	/// </summary>
	public void HidePanel(System.Action action) {
		if (!Utility.ExistModalDialog && !Utility.ToolsDialogVisible) {

			if (GameObject.Find ("MainWindowHD(Clone)") != null) {
				if (GameObject.Find ("MainWindowHD(Clone)").transform.position.y > 0) {
					Utility.DisableActiveDialog ();
				}
			} else if (GameObject.Find ("MainWindow(Clone)") != null) {
				if (GameObject.Find ("MainWindow(Clone)").transform.position.y > 0) {
					Utility.DisableActiveDialog ();
				}
			} else {
				Utility.DisableActiveDialog ();
			}

			HideAll ();
			if(action != null) {
				action();
			}

		}
	}

	public ActiveWindow GetActiveWindow() {
		return activeWindow;
	}

	/// <summary>
	/// Clears the recorded panel without hiding anything, so a later HideAll takes its branch for
	/// no recorded panel.
	/// </summary>
	public void SetNoActiveWindow() {
		activeWindow = ActiveWindow.None;
	}

	public bool IsNoActiveWindow() {
		return activeWindow == ActiveWindow.None;
	}

	public bool IsVisible
	{
		get
		{
			return visible;
		}
	}

	private static StoreInventoryController _inst;
	
	/// <summary>
	/// Found lazily and looked up again once the cached object has been destroyed, because a
	/// destroyed Unity object tests false.
	/// </summary>
	public static StoreInventoryController Instance
	{
		get
		{
			if (!_inst)
			{
				_inst = GS.FindObj<StoreInventoryController>();
			}
			
			return _inst;
		}
	}
}

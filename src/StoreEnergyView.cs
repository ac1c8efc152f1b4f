/*
 * Fills one energy slot in the store from an InventoryObjectInfo: a name label, an instantiated
 * item view and a buy button priced in silver or gold. Init clears the slot with ResetEnergy and
 * then builds these children. A tap on the slot shows a hint, and a press of the buy button runs
 * Buy. Buy checks the player's balance and then shows one of two dialogs. One offers the bank when
 * funds are short. The other confirms the purchase, and accepting it adds the item, takes the
 * money, reports the purchase and saves.
 */
using UnityEngine;
using System;

public class StoreEnergyView : MonoBehaviour
{
	public SpriteText itemName;
	[HideInInspector] public GameObject view;
	[HideInInspector] public UIButton buyButton;
	/// <summary>
	/// Null while the slot is empty; GetView, GetBuyButton and Tap all check it before use.
	/// </summary>
	private InventoryObjectInfo objectInfo;

	[HideInInspector] private Vector3 localBuyButtonPosition = new Vector3 (0f, -130f, -0.2f);
	[HideInInspector] private Vector3 localViewPosition = new Vector3 (0f, 0f, -0.2f);

	/// <summary>
	/// Destroys the view and button children this slot created and detaches the tap handler, so
	/// Init can run again without stacking duplicates.
	/// </summary>
	public void ResetEnergy ()
	{
		itemName.Text = string.Empty;
		if (view) {
			Destroy (view);
			view = null;
		}
		if (buyButton) {
			Destroy (buyButton.gameObject);
			buyButton = null;
		}
		objectInfo = null;
		GetComponent<TapReceiver> ().tapAction = null;
	}

	/// <summary>
	/// Returns null for an empty slot; otherwise a new copy of the item's prefab, parented here and
	/// capped to 128 units by setMaxSize.
	/// </summary>
	public GameObject GetView ()
	{
		if (objectInfo == null)
			return null;

		GameObject _view = Instantiate (objectInfo.GetGamePrefab ()) as GameObject;
		_view.transform.parent = transform;
		_view.GetComponent<SpriteBase> ().setMaxSize (128f);
		_view.transform.localPosition = localViewPosition;
		_view.transform.localScale = Vector3.one;
		return _view;
	}

	/// <summary>
	/// Loads the silver button prefab for Money1 items and the gold one for every other money type,
	/// then labels the button with GetPrice. Returns null if the slot is empty or the prefab fails
	/// to load.
	/// </summary>
	public UIButton GetBuyButton ()
	{
		if (objectInfo == null)
			return null;
		
		GameObject buttonPrefab = null;
		if (objectInfo.GetMoneyType () == InventoryObjectInfo.ConsumableMoneyType.Money1) {
			buttonPrefab = (GameObject)Resources.Load ("Buttons/UniversalSliverStoreButton", typeof(GameObject));
		} else {
			buttonPrefab = (GameObject)Resources.Load ("Buttons/UniversalGoldStoreButton", typeof(GameObject));
		}
		if (buttonPrefab) {
			GameObject buttonObject;
			buttonObject = Utility.CreateObject (buttonPrefab);
			buttonObject.transform.parent = transform;
			localBuyButtonPosition = new Vector3 (0f, -130f, -0.2f);
			buttonObject.transform.localPosition = localBuyButtonPosition;
			buttonObject.transform.localScale = Vector3.one;
			buttonObject.GetComponent<UIButton> ().Text = objectInfo.GetPrice ().ToString ();
			return buttonObject.GetComponent<UIButton> ();
		}
		return null;
	}

	/// <summary>
	/// oInfo must not be null, because its localized name is read straight away. ResetEnergy runs
	/// first so that reinitialising a slot drops the old view, button and tap handler.
	/// </summary>
	public void Init (InventoryObjectInfo oInfo) 
	{
		ResetEnergy ();
		objectInfo = oInfo;
		itemName.Text = objectInfo.getNameLoc ();
		view = GetView ();
		buyButton = GetBuyButton ();
		buyButton.SetValueChangedDelegate ((IUIObject bb) => {
			Buy ();
		});
		GetComponent<TapReceiver> ().tapAction = Tap;
	}

	/// <summary>
	/// Shows the hint only when the tapped object carries this GameObject's name and no modal
	/// dialog is open.
	/// </summary>
	private void Tap (Vector2 pos)
	{
		if (Utility.MCObjName (pos) == this.name) {
			if (objectInfo != null && !Utility.ExistModalDialog) {
				float hx = transform.position.x;
				// The hint sits above the slot: at y 0 with a sprite height of 200 it lands at 0 +
				// 100 + 89 = 189, with z -50 to draw in front.
				float hy = transform.position.y + GetComponent<SpriteBase> ().height * 0.5f + 89f;
				float hz = -50f;
				string hd = objectInfo.getConsumableDescriptionLoc ();
				Vector3 hp = new Vector3 (hx, hy, hz);
				HintWindow.Show (objectInfo.getNameLoc (), hd, hp);
			}
		}
	}

	/// <summary>
	/// Does nothing while a modal dialog is open. The buy sound plays before the balance check, so
	/// it is heard even when funds are short.
	/// </summary>
	public void Buy()
	{
		if (!Utility.ExistModalDialog) {
			if (SoundController.Instance) {
				SoundController.Instance.BuyItem ();
			}
			switch (objectInfo.GetMoneyType ()) {
			case InventoryObjectInfo.ConsumableMoneyType.Money1:
				{
					if (Game.getMonetaryManager ().TotalSilver < objectInfo.Price1) {
						// Accepting closes the store panel through HidePanel, which then opens the
						// bank. Cancel is null.
						System.Action ok = () => {
							StoreInventoryController.Instance.HidePanel(() => {
								Singleton<BankController>.GetSingleton().ShowBank();
							});
						};
						
						Action cancel = null;
						Utility.ShowUniversalDialog (string.Empty, Localizator.getText ("NotEnoughGoldText"), Utility.CreateObject ("Items/SILVER_SPRITE"), ok, cancel);


					} else if (Game.getMonetaryManager ().TotalSilver >= objectInfo.GetPrice ()) {
						// A fresh prefab copy is handed to the dialog as its picture.
						GameObject obj = Instantiate (objectInfo.GetGamePrefab ()) as GameObject;
						Utility.ShowUniversalDialog (string.Empty, Localizator.getText ("BuyAgree"), obj,
							() => {
								SoundController.Instance.PlayBuyEnergyClip ();
								GS.Player.AddInventoryItem (objectInfo.PrefabId);
								var arr = Game.getMonetaryManager().RemoveSilver(objectInfo.Price1);

								if (StatisticController.Instance) {
									StatisticController.Instance.PurchaseRequest (objectInfo.PrefabId, objectInfo.GetPrice (), 0, arr);
								}
								// Persists the new inventory and balance right after the purchase.
								LocalSaver.save ();
							}
						, () => {
							});
					}
					break;
				}
			// Mirrors the silver case, using gold totals, Price2, RemoveGold and the gold sprite.
			case InventoryObjectInfo.ConsumableMoneyType.Money2:
				{
					if (Game.getMonetaryManager ().TotalGold < objectInfo.Price2) {
						System.Action ok = () => {
							StoreInventoryController.Instance.HidePanel(() => {
								Singleton<BankController>.GetSingleton().ShowBank();
							});
						};
						Action cancel = null;
						Utility.ShowUniversalDialog (string.Empty, Localizator.getText ("NotEnoughGoldText"), Utility.CreateObject ("Items/GOLD4"), ok, cancel);


					} else if (Game.getMonetaryManager ().TotalGold >= objectInfo.GetPrice ()) {
						GameObject obj = Instantiate (objectInfo.GetGamePrefab ()) as GameObject;
						Utility.ShowUniversalDialog (string.Empty, Localizator.getText ("BuyAgree"), obj,
							() => {
								SoundController.Instance.PlayBuyEnergyClip ();
								GS.Player.AddInventoryItem (objectInfo.PrefabId);
								var arr = Game.getMonetaryManager().RemoveGold(objectInfo.Price2);

								if (StatisticController.Instance) {
									// The price goes in the gold argument here, while the silver
									// argument is 0.
									StatisticController.Instance.PurchaseRequest (objectInfo.PrefabId, 0, objectInfo.GetPrice (), arr);
								}
								LocalSaver.save ();
							}
						, () => {
							});
					}
					break;
				}
			}
		}
	}
}

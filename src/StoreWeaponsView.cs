/*
 * Shows one weapon pack in the store: a name, the weapon view, a discount star and a buy button
 * for qt units at a reduced price. Setup clears the slot through ResetWeapon and then computes the
 * price from GetPrice, qt and the discount. It builds the child objects and wires the buy button
 * and the tap hint. The buy handler checks the player's silver or gold against that price. It then
 * either confirms the purchase, adding qt weapons and deducting the money, or offers the bank
 * through StoreInventoryController.
 */
using UnityEngine;
using System;

public class StoreWeaponsView : MonoBehaviour {
	public SpriteText nameText;
	private GameObject view;
	private InventoryObjectInfo objectInfo;
	private UIButton buyButton;
	private GameObject instance;
	
	private Vector3 localViewPosition = new Vector3 (0f, 0f, -0.2f);
	private Vector3 localBuyButtonPosition = new Vector3 (0f, -68f, -0.2f);
	
	private GameObject GetView ()
	{
		if (objectInfo == null)
			return null;

		GameObject prefab = objectInfo.GetGamePrefab ();
		GameObject viewObject = Instantiate (prefab) as GameObject;
		viewObject.transform.parent = transform;
		viewObject.GetComponent<SpriteBase> ().setMaxSize (128f);
		viewObject.transform.localPosition = localViewPosition;
		viewObject.transform.localScale = Vector3.one;
		return viewObject;
	}
	
	/// <summary>
	/// Chooses the silver button prefab for Money1 and the gold one otherwise, and shows the given
	/// discounted price rather than the unit price.
	/// </summary>
	private UIButton GetBuyButton (int price)
	{
		if (objectInfo == null)
			return null;
		
		GameObject buttonPrefab = null;
		GameObject buttonObject = null;
		if (objectInfo.GetMoneyType () == InventoryObjectInfo.ConsumableMoneyType.Money1) {
			buttonPrefab = (GameObject)Resources.Load ("Buttons/UniversalSliverStoreButton", typeof(GameObject));
		} else {
			buttonPrefab = (GameObject)Resources.Load ("Buttons/UniversalGoldStoreButton", typeof(GameObject));
		}
		if (buttonPrefab) {
			buttonObject = Utility.CreateObject (buttonPrefab);
			buttonObject.transform.parent = transform;
			// This value is what actually places the button, 130 units below the slot centre.
			localBuyButtonPosition = new Vector3 (0f, -130f, -0.2f);
			buttonObject.transform.localPosition = localBuyButtonPosition;
			buttonObject.transform.localScale = Vector3.one;
			buttonObject.GetComponent<UIButton> ().Text = price.ToString ();
		}

		return buttonObject.GetComponent<UIButton> ();
	}
	
	/// <summary>
	/// Frees every child this view created, including the star, so that Setup can rebuild the slot.
	/// </summary>
	public void ResetWeapon ()
	{
		if(nameText) {
			nameText.Text = string.Empty;
		}
		if (view) {
			Destroy (view);
			view = null;
		}
		if (buyButton) {
			Destroy (buyButton.gameObject);
			buyButton = null;
		}
		if (instance != null) {
			Destroy (instance);
			instance = null;
		}
		GetComponent<TapReceiver> ().tapAction = null;
		objectInfo = null;
	}

	/// <summary>
	/// Creates the star only if none exists. It reads -10% for qt 10 and -25% for every other qt,
	/// and is placed left of the view and turned by -90 degrees.
	/// </summary>
	private void CreateStar (int qt) {
		if(instance == null) {
			instance = (GameObject)Instantiate((GameObject)Resources.Load("Star", typeof(GameObject)), new Vector3(0,0,0), Quaternion.identity);
			string text = null;
			if(qt == 10) {
				text = "-10%";
			} else {
				text = "-25%";
			}

			instance.GetComponent<StarText>().TextStar(text, qt.ToString());
			instance.transform.parent = transform;
			instance.transform.localScale = Vector3.one;
			instance.transform.localPosition = new Vector3(-150f, 0f, -5f);
			instance.transform.Rotate(0, 0, -90);

		}
	}
	
	/// <summary>
	/// info must not be null. Each press checks the balance against the captured discounted price
	/// and the item's money type.
	/// </summary>
	public void Setup (InventoryObjectInfo info, int qt)
	{
		ResetWeapon ();
		objectInfo = info;
		
		float f = 0f;
		if(qt == 10) {
			f = 0.1f;
		} else {
			f = 0.25f;
		}

		// Quantity times unit price minus the discount, truncated by the cast. At a unit price of
		// 33, qt 10 gives 330 - 33 = 297 and qt 100 gives 3300 - 825 = 2475.
		int price = (int)(objectInfo.GetPrice() * qt - (objectInfo.GetPrice() * qt * f));

		nameText.Text = objectInfo.getNameLoc ();
		view = GetView ();
		buyButton = GetBuyButton (price);
		CreateStar (qt);
		buyButton.SetValueChangedDelegate ((IUIObject bb) => {
			if (objectInfo != null && !Utility.ExistModalDialog) {
				
				if(SoundController.Instance) {
					SoundController.Instance.BuyItem();
				}

				if(objectInfo.GetMoneyType() == InventoryObjectInfo.ConsumableMoneyType.Money1) {
					if (Game.getMonetaryManager ().TotalSilver >= price) {
						GameObject obj = Instantiate (objectInfo.GetGamePrefab ()) as GameObject;
						Utility.ShowUniversalDialog (string.Empty, Localizator.getText ("BuyAgree"), obj,
						                             () => { GS.Player.AddInventoryWeaponsItem (objectInfo.PrefabId.Trim (), qt); 
									var arr = Game.getMonetaryManager().RemoveSilver(price);
									SoundController.Instance.PlayButtonSound1();

									if (StatisticController.Instance) {
										StatisticController.Instance.PurchaseRequest (objectInfo.PrefabId, price, 0, arr);
									}
						}, () => {
						});
					} else {
						SoundController.Instance.PlayButtonSound1();
						// Accepting closes the store and opens the bank; there is no cancel
						// action.
						Utility.ShowUniversalDialog(string.Empty, Localizator.getText("NotEnoughGoldText"), Utility.CreateObject("Items/SILVER_SPRITE"), () => {
							StoreInventoryController.Instance.HidePanel(()=> {
								Singleton<BankController>.GetSingleton().ShowBank();
							});
						}, null);
					}
				} else if(objectInfo.GetMoneyType() == InventoryObjectInfo.ConsumableMoneyType.Money2) {
					if (Game.getMonetaryManager ().TotalGold >= price) {
						GameObject obj = Instantiate (objectInfo.GetGamePrefab ()) as GameObject;
						Utility.ShowUniversalDialog (string.Empty, Localizator.getText ("BuyAgree"), obj,
						                             () => { GS.Player.AddInventoryWeaponsItem (objectInfo.PrefabId.Trim (), qt);
									var arr = Game.getMonetaryManager().RemoveGold(price);
									SoundController.Instance.PlayButtonSound1();

									if (StatisticController.Instance) {
										StatisticController.Instance.PurchaseRequest (objectInfo.PrefabId, 0, price, arr);
									}
						}, () => {
						});
					} else {
						SoundController.Instance.PlayButtonSound1();
						Utility.ShowUniversalDialog(string.Empty, Localizator.getText("NotEnoughGoldText"), Utility.CreateObject("Items/GOLD4"), () => {
							StoreInventoryController.Instance.HidePanel(()=> {
								Singleton<BankController>.GetSingleton().ShowBank();
							});
						}, null);
					}
				}
			}
		});
		// Shows the weapon description as a hint 89 units above the top edge of the slot, only for
		// taps on this object while no modal dialog is open.
		GetComponent<TapReceiver> ().tapAction = (Vector2 pos) => {
			if (Utility.MCObjName (pos) == this.name) {
				if (objectInfo != null && !Utility.ExistModalDialog) {
					float hx = transform.position.x;
					float hy = transform.position.y + GetComponent<SpriteBase> ().height * 0.5f + 89f;
					float hz = -50f;
					Vector3 hp = new Vector3 (hx, hy, hz);
					string hd = objectInfo.getWeaponDescriptionLoc ();
					HintWindow.Show (objectInfo.getNameLoc (), hd, hp);
				}
			}
		};
	}
}

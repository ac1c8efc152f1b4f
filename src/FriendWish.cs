/*
 * Shows up to five of a friend's wished items and lets the local player gift one of them. Setup
 * clears every slot through Reset and then fills each used slot with a dimmed copy of the item's
 * prefab, the player's own count and a gift button callback. GiftButton maps the pressed button's
 * name to a slot and starts SendGift only when the player owns at least one of that item. SendGift
 * posts a set_gift request with the stored friend id and the item; on success it removes one item
 * from the inventory, saves and refreshes the slot's count. The sendingGift flag lets only one
 * send run at a time.
 */
using UnityEngine;
using Framework;
using System.Collections;
using System.Collections.Generic;

public class FriendWish : MonoBehaviour
{
	/// <summary>
	/// One wish slot. Setup fills itemId and itemImage, and Reset or SetToDefault clears them.
	/// </summary>
	[System.Serializable]
	public class WishInfo
	{
		public SpriteText youHaveText;
		[HideInInspector]
		public GameObject itemImage	;
		public UIButton giftButton;
		[HideInInspector]
		public string itemId;
		
		public SingleWishView singleWishView;
		
		/// <summary>
		/// Reads the live inventory count, so after a successful gift the shown number has already
		/// dropped by one.
		/// </summary>
		public void UpdateYouHaveText()
		{
			int itemCount = GS.Player.GetItemsCount(itemId); 		
			youHaveText.Text = Localizator.getText("static_you_have_text") + " " + itemCount.ToString();
		}
	};
	/// <summary>
	/// Read only by OnDrawGizmos in this class, to mark the point in the scene view.
	/// </summary>
	public Vector3 localPositionOfFriendImage = new Vector3(0, 0, -0.6f);
	public WishInfo[] wishesInfo;
	
	public WishlistData friendWishes;
	private string friendSmall_id;
	
	/// <summary>
	/// Set at the start of SendGift and cleared either on success or when the fail popup's OK is
	/// pressed.
	/// </summary>
	public bool sendingGift = false;
	
	/// <summary>
	/// Destroys the images made by a previous Setup, detaches the button callbacks and blanks the
	/// texts and ids, so the component can be set up again for another friend without stale slots.
	/// </summary>
	public void Reset()
	{
		for(int i = 0; i < wishesInfo.Length; i++)
		{
			if(wishesInfo[i].youHaveText){
				wishesInfo[i].youHaveText.Text = string.Empty;
		    }
			if(wishesInfo[i].itemImage){
				Destroy(wishesInfo[i].itemImage.gameObject);
			}
			if(wishesInfo[i].giftButton){
				wishesInfo[i].giftButton.SetValueChangedDelegate(null);
			}
			wishesInfo[i].itemId = string.Empty;	
		}
	}
	
	public void Setup(WishlistData Wishes, string small_id)
	{
		friendWishes = Wishes;
		// Kept for SendGift, which sends it as the small_id of the receiving friend.
		friendSmall_id  = small_id;
		
		Reset();
		
		List<string> currentWish = friendWishes.getWishes();
		// The slot count is fixed at five, so wishesInfo needs at least five entries and any wish
		// past the fifth is ignored. For example, with three wishes slots 0–2 are filled and slots
		// 3–4 go through SetToDefault.
		for(int i = 0; i < 5; i++) {
			if(i < currentWish.Count) {
				InventoryObjectInfo invObjInfo = GS.resourceParser.GetObjectInfoForPrefabId(currentWish[i]);
				GameObject newItem = invObjInfo.GetGamePrefab();				
				wishesInfo[i].itemImage = Instantiate(newItem) as GameObject;
				wishesInfo[i].itemImage.transform.parent = wishesInfo[i].singleWishView.transform;
				wishesInfo[i].itemImage.transform.localScale = Vector3.one;		
				wishesInfo[i].itemImage.transform.localPosition = wishesInfo[i].singleWishView.localPositionOfWishImage;
				wishesInfo[i].itemImage.renderer.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1));
				
				wishesInfo[i].youHaveText.Text = Localizator.getText("static_you_have_text") + " " + GS.Player.GetItemsCount(currentWish[i]).ToString();
				wishesInfo[i].itemId = currentWish[i];
				wishesInfo[i].giftButton.SetValueChangedDelegate(GiftButton);
			}else {
				SetToDefault(ref wishesInfo[i]);
			}
		}
	}
	
	/// <summary>
	/// Leaves the slot with no callback and empty text, so its button does nothing.
	/// </summary>
	public void SetToDefault(ref WishInfo wi)
	{
		wi.giftButton.SetValueChangedDelegate(null);		
		wi.itemId = string.Empty;
		wi.youHaveText.Text = string.Empty;
	}
	
	//Callbacks
	void GiftButton(IUIObject btn)
	{
		Debug.Log("trololo");
		UIButton clickedButton = btn as UIButton;
		if(clickedButton)
		{
			Debug.Log("trololo");
			// The name is upper-cased and trimmed, so a button named "GiftButton3 " still matches.
			// Buttons 1–5 map to slots 0–4, and a slot whose item count is zero is left alone.
			switch(clickedButton.name.ToUpper().Trim())
			{
			case "GIFTBUTTON1" :
				Debug.Log("trololo");
				if(GS.Player.GetItemsCount(wishesInfo[0].itemId) > 0){
					Debug.Log("trololo");
					StartCoroutine(SendGift(wishesInfo[0]));
				}else{
				}
				break;
			case "GIFTBUTTON2" :
				if(GS.Player.GetItemsCount(wishesInfo[1].itemId) > 0){
					StartCoroutine(SendGift(wishesInfo[1]));
				}else{
				}
				break;
			case "GIFTBUTTON3" :
				if(GS.Player.GetItemsCount(wishesInfo[2].itemId) > 0){
					StartCoroutine(SendGift(wishesInfo[2]));
				}else{
				}
				break;
			case "GIFTBUTTON4" :
				if(GS.Player.GetItemsCount(wishesInfo[3].itemId) > 0){
					StartCoroutine(SendGift(wishesInfo[3]));
				}else{
				}
				break;
			case "GIFTBUTTON5" :
				if(GS.Player.GetItemsCount(wishesInfo[4].itemId) > 0){
					StartCoroutine(SendGift(wishesInfo[4]));
				}else{
				}
				break;
			default:
				break;
			}
		}
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.TransformPoint(localPositionOfFriendImage), 3);	
	}
	
	IEnumerator SendGift(WishInfo wi) 
	{
		// If a send is already running, this call ends at once without doing anything.
		if(sendingGift == false) 
		{
			Utility.CreateWaitTexture();
			sendingGift = true;					

			// The wait texture stays up for this one-second pause and for the whole request.
			yield return new WaitForSeconds(1);
			
			WWWForm form = new WWWForm();
			form.AddField("action", "set_gift");
			form.AddField("small_id", friendSmall_id);	
			form.AddField("item", wi.itemId);
			WWW www = new WWW(UrlPath.get_db_handler_path(), form);			
			yield return www;
			
			// On failure sendingGift stays true and the wait texture stays up until the player
			// presses OK on the fail popup. The inventory is left unchanged.
			if(www.error == null) {
				GS.Player.ModifyInventoryItemCount(wi.itemId.Trim(), -1);
				LocalSaver.save();	
				wi.UpdateYouHaveText();
				Utility.DestroyWaitTexture();
				sendingGift = false;
			} else {
				showFailWindow();				
			}		
		}
	}
	
	void showFailWindow() {
		// The popup's OK callback clears the wait texture and sendingGift, which allows another
		// send.
		GameObject popupPrefab = PrefabsHolder.GetTextInfoWindowPrefab();
		GameObject popup = (GameObject) Instantiate(popupPrefab, new Vector3(0, 0, -420), Quaternion.identity);
		popup.GetComponent<TextInfoWindow>().initWithText(Localizator.getText("static_need_connection"), delegate {			
			Utility.DestroyWaitTexture();
			sendingGift = false;
		});
		popup.GetComponent<TextInfoWindow>().setButtonText("Ok");	
	}
};

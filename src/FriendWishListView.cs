/*
 * Fills one friend slot of the wish-list panel with avatar, name, level and up to five wished
 * items, each with the count the player owns and a gift button. Setup always runs Reset first,
 * which destroys the spawned avatar and item objects and unhooks the gift buttons, so a slot can
 * be reused for another friend. A gift button sends one owned copy of its item to the stored
 * friend and refreshes that count. UpdateImage rebuilds the avatar when the matching friend's
 * picture changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[AddComponentMenu ("MM/Wishlist/Friend Wish List View")]
public class FriendWishListView : MonoBehaviour {

	//имя друга, список пожеланий которого сейчас отображается во фрейме
	public SpriteText friendName;

	//аватарка друга
	[HideInInspector]
	public GameObject friendImage;

	public Vector3 localPositionOfFriendImage = new Vector3(0f, 0f, -0.6f);
	
	//уровень друга
	public SpriteText friendLevel;
	
	//информация о пожелании друга
	public WishInfo[] wishesInfo;
	
	private Framework.FriendData friendData; 

	public void Reset()
	{
		if(friendImage)
		{
			// Destroy is deferred to the end of the frame, so Setup can spawn a new avatar right
			// after; the old reference tests false once the object is destroyed.
			Destroy(friendImage.gameObject);
		}
		
		if(friendName)
		{
			friendName.Text = string.Empty;
		}
		
		if(friendLevel)
		{
			friendLevel.Text = string.Empty;
		}
		
		for(int i = 0; i < wishesInfo.Length; i ++)
		{
			if(wishesInfo[i].youHaveText)
			{
				wishesInfo[i].youHaveText.Text = string.Empty;
			}
			
			if(wishesInfo[i].itemImage)
			{
				Destroy(wishesInfo[i].itemImage.gameObject);
			}
			
			if(wishesInfo[i].giftButton)
			{
				wishesInfo[i].giftButton.SetValueChangedDelegate(null);
			}
			
			wishesInfo[i].itemId = string.Empty;
		}
	}

	/// <summary>
	/// Setup the specified friend: копируем информацию о друге из friendData в текущий класс
	/// </summary>
	/// <param name="friendData">friend.</param>
	public void Setup(Framework.FriendData friendData)
	{
		this.friendData = friendData;
		
		Reset();
		
		friendName.Text = friendData.getName();
		friendLevel.Text = friendData.getLevel().ToString();
		
		// HD screens get twice the scale used on other screens, the same rule UpdateImage applies.
		friendImage = friendData.getAvatarSprite(GS.resourceParser.WishlistAvatarWidth, GS.resourceParser.WishlistAvatarHeight).gameObject;
		friendImage.transform.parent = transform;
		if(!DeviceManager.isScreenHD())
		{
			friendImage.transform.localScale = Vector3.one;
		}
		else
		{
			friendImage.transform.localScale = Vector3.one * 2;
		}
		friendImage.transform.localPosition = localPositionOfFriendImage;

		List<string> wishlist = friendData.getWishlist();

		// Loops over exactly five slots, so wishesInfo needs at least five entries. Wishlist items
		// past the fifth are not shown, and unused slots only lose their text and button handler.
		for(int i = 0; i < 5; i ++)
		{
			if(i < wishlist.Count)
			{
				InventoryObjectInfo objInfo = GS.resourceParser.GetObjectInfoForPrefabId(wishlist[i]);
				GameObject go = objInfo.GetGamePrefab();
				
				wishesInfo[i].itemImage = UnityEngine.Object.Instantiate(go) as GameObject;
				wishesInfo[i].itemImage.transform.parent = wishesInfo[i].singleWishView.transform;
				if(!DeviceManager.isScreenHD())
				{
					wishesInfo[i].itemImage.transform.localScale = Vector3.one * 0.5f;
				}
				else
				{
					wishesInfo[i].itemImage.transform.localScale = Vector3.one;
				}
				wishesInfo[i].itemImage.transform.localPosition = wishesInfo[i].singleWishView.localPositionOfWishImage;
				// Sets the item material's _Color to mid-gray with full alpha.
				wishesInfo[i].itemImage.renderer.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1f));
				// Localized prefix plus the number the player owns, the same string
				// UpdateYouHaveText rebuilds after a gift.
				wishesInfo[i].youHaveText.Text = Localizator.getText("static_you_have_text") + " " + GS.Player.GetItemsCount(wishlist[i]).ToString();
				wishesInfo[i].itemId = wishlist[i];
				wishesInfo[i].giftButton.SetValueChangedDelegate(GiftButton);
			}
			else
			{
				SetToDefault(ref wishesInfo[i]);
			}
		}
	}
	
	/// <summary>
	/// Sets to default.
	/// </summary>
	/// <param name="wi">Wish info.</param>
	public void SetToDefault(ref WishInfo wi)
	{		
		wi.giftButton.SetValueChangedDelegate(null);
		wi.itemId = string.Empty;
		wi.youHaveText.Text = string.Empty;
	}
	
	/// <summary>
	/// Gifts the button.
	/// </summary>
	/// <param name="btn">Button.</param>
	private void GiftButton(IUIObject btn)
	{
		if(!Utility.ExistModalDialog)
		{
			UIButton button = btn as UIButton;
			if(button)
			{
				// The slot is chosen by the button's GameObject name, upper-cased and trimmed:
				// GIFTBUTTON1 to GIFTBUTTON5 map to slots 0 to 4, and any other name does nothing.
				// A gift goes out only when the player owns at least one of that slot's item.
				switch(button.name.ToUpper().Trim())
				{
					case "GIFTBUTTON1":
					if(GS.Player.GetItemsCount(wishesInfo[0].itemId) > 0)
					{
						SendGift(wishesInfo[0]);
					}
					break;
					case "GIFTBUTTON2":
					if(GS.Player.GetItemsCount(wishesInfo[1].itemId) > 0)
					{
						SendGift(wishesInfo[1]);
					}
					break;
					case "GIFTBUTTON3":
					if(GS.Player.GetItemsCount(wishesInfo[2].itemId) > 0)
					{
						SendGift(wishesInfo[2]);
					}
					break;
					case "GIFTBUTTON4":
					if(GS.Player.GetItemsCount(wishesInfo[3].itemId) > 0)
					{
						SendGift(wishesInfo[3]);
					}
					break;
					case "GIFTBUTTON5":
					if(GS.Player.GetItemsCount(wishesInfo[4].itemId) > 0)
					{
						SendGift(wishesInfo[4]);
					}
					break;
				}
			}
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.TransformPoint(localPositionOfFriendImage), 3f);
	}

	/// <summary>
	/// Sends the item to the friend on the server, takes one from the inventory and saves right away,
	/// then refreshes the count shown.
	/// </summary>
	private void SendGift(WishInfo wi)
	{
		Singleton<DbHandler>.GetSingleton().setGift(friendData.getSmallId(), wi.itemId.Trim());
		GS.Player.ModifyInventoryItemCount(wi.itemId.Trim(), -1);
		LocalSaver.save();
		wi.UpdateYouHaveText();
	}
	
	/// <summary>
	/// Updates the image.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void UpdateImage(string id)
	{
		// Does nothing unless a friend is set and id, trimmed, equals that friend's getFbId(). The
		// old avatar is destroyed and a new sprite is built with the same size, scale and position
		// that Setup uses.
		if(friendData != null && friendData.getFbId() == id.Trim())
		{
			if(friendImage)
			{
				Destroy(friendImage);
			}
			
			friendImage = friendData.getAvatarSprite(GS.resourceParser.WishlistAvatarWidth, GS.resourceParser.WishlistAvatarHeight).gameObject;
			friendImage.transform.parent = transform;
			friendImage.transform.localScale = DeviceManager.isScreenHD() ? Vector3.one * 2 : Vector3.one;
			friendImage.transform.localPosition = localPositionOfFriendImage;
		}
	}
	
	/// <summary>
	/// Wish info.
	/// </summary>
	[Serializable]
	public class WishInfo
	{
		//Информация о том, сколько предметов есть у игрока (число справа под пожелание)
		public SpriteText youHaveText;
		
		//изображение пожелания
		[HideInInspector]
		public GameObject itemImage;
		
		//кнопка, отсылающая подарок
		public UIButton giftButton;
		
		//id пожелания
		[HideInInspector]
		public string itemId;
		
		public SingleWishView singleWishView;
		
		/// <summary>
		/// Re-reads the player's current count, so after SendGift it shows the value with one copy
		/// taken away.
		/// </summary>
		public void UpdateYouHaveText()
		{
			int count = GS.Player.GetItemsCount(itemId);
			youHaveText.Text = Localizator.getText("static_you_have_text") + " " + count.ToString();
		}
	}
}

/*
 * Holds the local offset where FriendWishListView places this slot's item image.
 */
using UnityEngine;

[AddComponentMenu ("MM/Wishlist/Single Wish View")]
public class SingleWishView : MonoBehaviour 
{
	public Vector3 localPositionOfWishImage = new Vector3(0f, 0f, -0.4f);
	
	[HideInInspector]
	public GameObject wishImage;
}

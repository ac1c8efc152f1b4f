/*
 * Fills the friends scroll list. The list is cleared first, then each friend id is resolved to
 * player data one at a time and added as an item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Framework;

public class FriendsListPanel : Singleton<FriendsListPanel> {
    public UIScrollList friendScroll;	
	
	public bool removeFriendFlag = false;
	
	private bool updateServer = true;
	
	public IEnumerator InitFriends() {
		StartCoroutine(ClearLists());
		Debug.Log("friend count = " + GS.Player.FriendsList.Count);
		// Iterates over a copy of FriendsList, so the list can change during the yields without
		// breaking the loop.
		foreach (string friend in new List<string>(GS.Player.FriendsList)) {
			Debug.Log("friend = " + friend);
			// Each lookup finishes before the next begins. DbHandler.player is read after the
			// lookup completes, and AddFriendToList skips a null result.
			yield return StartCoroutine(DbHandler.GetSingleton().getPlayerOnSmallIdCor(friend));
			AddFriendToList(DbHandler.GetSingleton().player);
		}
	}
	
	public IEnumerator ClearLists() {
		friendScroll.ClearList(true);
		yield return new WaitForSeconds(0.2f);		
	}
	
	public void AddFriendToList(PlayerData friendData) {
		if (friendData != null) {
			GameObject friendPrefab = (GameObject)Resources.Load ("Social/Friend");
			GameObject friendObject = (GameObject)Instantiate(friendPrefab);
			friendObject.GetComponent<FriendInit>().Setup(friendData);
			// On non-HD screens the item is shown at half scale.
			if(!DeviceManager.isScreenHD()){
				friendObject.transform.localScale = Vector3.one * 0.5f;
			}else{
				friendObject.transform.localScale = Vector3.one;
			}
			friendScroll.AddItem(friendObject);	
			friendScroll.PositionItems();
		}	
	}
	
	public void UpdateFriendsList()
	{
		StartCoroutine(InitFriends());
		// Runs before any friend is added, since the adds happen after yields. Each
		// AddFriendToList repositions the list again.
		friendScroll.PositionItems();
	}
	
	/// <summary>
	/// The index must match the item's position in the scroll list, because the list item is
	/// removed by index while the friend is removed by id.
	/// </summary>
	public void RemoveFriend(int index, string small_id)
	{
		GS.Player.RemoveFriend(small_id);
		friendScroll.RemoveItem(friendScroll.GetItem(index), true);	
	}
	
}

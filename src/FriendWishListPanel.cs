/*
 * Shows the player's friends two per page in FriendWishListView slots, paging forward and back
 * with wrap-around. Friends are read from PlayerFriendsAPI.getFriends on each call, so the page
 * count and page content follow the current list. OnEnable reloads the remembered page, hooks up
 * the buttons and registers for friend-list updates, which jump back to the first page.
 */
using UnityEngine;
using System.Collections.Generic;
using Framework;

[AddComponentMenu ("MM/Wishlist/Wish List Panel")]
public class FriendWishListPanel : MonoBehaviour {
	
	//бегунок текущей страницы
	private int currentPage = 0;

	//количество друзей на одной странице
	private const int NUMBER_FRIENDS_ON_PAGE = 2;
	
	//объекты отображения информации
	public FriendWishListView[] wishViews;
	
	//элементы управления на панели
	public UIButton nextButton;
	
	public UIButton prevButton;

	public UIButton closeSmallButton;

	/// <summary>
	/// Ceiling division of the friend count by the page size: 5 friends give 5 / 2 + 1 = 3 pages, 4
	/// friends give 2, and none or null give 0.
	/// </summary>
	public int NumberPages
	{
		get
		{
			List<FriendData> list = PlayerFriendsAPI.getFriends();
			if(list == null || list.Count == 0)
			{
				return 0;
			}
			if(list.Count % NUMBER_FRIENDS_ON_PAGE != 0)
			{
				return list.Count / NUMBER_FRIENDS_ON_PAGE + 1;
			}
			else
			{
				return list.Count / NUMBER_FRIENDS_ON_PAGE;
			}
		}
	}
	
	void OnEnable()
	{
		LoadPage(currentPage);
		if(nextButton)
		{
			nextButton.SetValueChangedDelegate(NextButton);
		}
		if(prevButton)
		{
			prevButton.SetValueChangedDelegate(PrevButton);
		}
		if(closeSmallButton)
		{
			closeSmallButton.SetValueChangedDelegate(CloseButton);
		}

		// Needs a PlayerGameFriendsListUpdatedHandler on the same GameObject; without one
		// GetComponent returns null and this line throws.
		GetComponent<PlayerGameFriendsListUpdatedHandler>().RegisterAction(OnFriendListUpdated);
	}

	private void OnFriendListUpdated(List<UserInfo> pFriendsList)
	{
		currentPage = 0;
		LoadPage(currentPage);
	}
	
	public void LoadPage(int page)
	{		
		if(GS.Player != null)
		{	
			List<FriendData> friends = PlayerFriendsAPI.getFriends();
			
			//если нет друзей из приложения
			if(friends == null)
			{
				SetViewsToDefault();
				return;
			}
			else
			{
				if(friends.Count > 0)
				{
					// Slot i shows friend page * 2 + i. For page 2 of 5 friends, last = min(6, 5)
					// = 5, so friend 4 fills slot 0 and the loop below resets slots from 1 up.
					int last = System.Math.Min((page + 1) * NUMBER_FRIENDS_ON_PAGE, friends.Count);
					for(int i = page * NUMBER_FRIENDS_ON_PAGE; i < last; i ++)
					{
						wishViews[i - page * NUMBER_FRIENDS_ON_PAGE].Setup(friends[i]);
					}
					for(int i = System.Math.Max(last - page * NUMBER_FRIENDS_ON_PAGE, 0); i < wishViews.Length; i ++)
					{
						wishViews[i].Reset();
					}
				}
				else
				{
					SetViewsToDefault();
				}
			}
		}
		else
		{
			SetViewsToDefault();
		}
	}
	
	private void SetViewsToDefault()
	{
		for(int i = 0; i < wishViews.Length; i ++)
		{
			wishViews[i].Reset();
		}
	}
	
	private void NextButton(IUIObject btn)
	{		
		if(NumberPages > 0 && !Utility.ExistModalDialog)
		{
			// Moving past the last page wraps to 0, and PrevButton wraps below 0 to the last page.
			currentPage ++;
			if(currentPage == NumberPages)
			{
				currentPage = 0;
			}
			
			LoadPage(currentPage);
		}
	}
	
	private void PrevButton(IUIObject btn)
	{
		if(NumberPages > 0 && !Utility.ExistModalDialog)
		{
			currentPage --;
			if(currentPage < 0)
			{
				currentPage = NumberPages - 1;
			}
			
			LoadPage(currentPage);
		}
	}

	private void CloseButton(IUIObject btn)
	{
		if(!Utility.ExistModalDialog)
		{
			Singleton<SocialController>.GetSingleton(false).Hide();
		}
	}
}

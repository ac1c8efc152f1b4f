/*
 * A friends leaderboard. The first three friends go into the top_1–top_3 views through
 * PlayerFriendsAPI, and the rest are shown ten per page in tops, starting from friendDatas[3]. The
 * next and previous buttons wrap around the pages. Enabling the panel reloads the friend list and
 * returns to page 0.
 */
using UnityEngine;
using Framework;
using System;
using System.Collections.Generic;

public class SocialTopPanel : MonoBehaviour
{
	private const int NUMBER_ITEMS_ON_PAGE = 10;
	
	public SocialTopView top_1;
	public SocialTopView top_2;
	public SocialTopView top_3;
	
	/// <summary>
	/// Needs at least NUMBER_ITEMS_ON_PAGE entries, because a full page fills tops[0..9].
	/// </summary>
	public SocialTopView[] tops;
		
	private int currentPage = 0;
	
	private List<FriendData> friendDatas;
	
	public UIButton closeButton;
	public UIButton nextButton;
	public UIButton prevButton;
	
	void OnEnable()
	{
		friendDatas = PlayerFriendsAPI.getFriends();
		UpdateTops();
	}
	
	private void UpdateTops()
	{
		//Set Buttons' State
		closeButton.SetValueChangedDelegate(CloseButtons);
		nextButton.SetValueChangedDelegate((IUIObject nb) => {   
			    NextButton();  	
		});
		
		prevButton.SetValueChangedDelegate((IUIObject pb) => {   
			    PrevButton();  	
		});

		
		//set First Page = 0;
		currentPage = 0;
		
		//reset All Tops
		top_1.ResetView();
		top_2.ResetView();
		top_3.ResetView();

		if(PlayerFriendsAPI.existFriend1st())
		{					
			FriendData friendData = PlayerFriendsAPI.getFriend1st();
			top_1.Setup(friendData);			
		}
		
		if(PlayerFriendsAPI.existFriend2nd())
		{
			
			FriendData friendData = PlayerFriendsAPI.getFriend2nd();
			top_2.Setup(friendData);
		}
		
		if(PlayerFriendsAPI.existFriend3rd())
		{
			FriendData friendData = PlayerFriendsAPI.getFriend3rd();
			top_3.Setup(friendData);
		}
		
		LoadPage(currentPage);
	}
	
	/// <summary>
	/// On the last page, next wraps to page 0. With no pages, both buttons do nothing.
	/// </summary>
	void NextButton()
	{
		if(NumberPages == 0)
			return;
		currentPage++;
		if(currentPage == NumberPages)
			currentPage = 0;
		LoadPage(currentPage);
	}
	
	void PrevButton()
	{
		if(NumberPages == 0)
			return;
		currentPage--;
		if(currentPage < 0)
			currentPage = NumberPages - 1;
		LoadPage(currentPage);
	}
	
	public void LoadPage(int page)
	{
		ResetTops();
		
		if(NumberPages > 0)
		{
			// Page p shows friendDatas[p*10+3] up to the end of the list or ten entries. For
			// example, with 25 friends page 2 sets tops[0] and tops[1] to friendDatas[23] and
			// friendDatas[24].
			for(int i = page * NUMBER_ITEMS_ON_PAGE; i < Math.Min((page + 1) * NUMBER_ITEMS_ON_PAGE, friendDatas.Count - 3) ; i++)
			{		
				tops[i - page * NUMBER_ITEMS_ON_PAGE].Setup(friendDatas[i + 3]);
			}
		}
	}
	
	/// <summary>
	/// This is the ceiling of (count − 3) / 10. For example, 25 friends give 22 remaining and 3
	/// pages, while 13 friends give exactly 1 page.
	/// </summary>
	public int NumberPages {
		get {
			if(friendDatas.Count <= 3)
				return 0;
			if((friendDatas.Count - 3) % NUMBER_ITEMS_ON_PAGE == 0)
				return (friendDatas.Count - 3) / NUMBER_ITEMS_ON_PAGE;
			else
				return (friendDatas.Count - 3) / NUMBER_ITEMS_ON_PAGE + 1;
		}
	}
	
	private void ResetTops()
	{
		for(int i = 0; i < tops.Length; i++)
		{
			tops[i].ResetView();
		}
 	}

	
	/// <summary>
	/// The social controller is hidden only while no modal dialog exists.
	/// </summary>
	private void CloseButtons(IUIObject obj)
	{
		if(!Utility.ExistModalDialog)
		Singleton<SocialController>.GetSingleton(false).Hide();		
	}
}

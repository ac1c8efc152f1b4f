/*
 * The gift hub. It lists the gifts the server holds for the player's small id, and on take it
 * records them in received and asks the server to remove them. After the hub closes,
 * ShowReceivedGifts turns the received gifts into notices. The updateServer flag lets only one of
 * UpdateGifts or takeGifts run at a time. It is restored on success or by the fail popup's OK.
 * Each server operation first fetches a page to check that the server can be reached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Framework;

public class SocialGift : MonoBehaviour
{	
	public UIScrollList GiftsScrollList;
	public SpriteText titleText;
	public UIButton updateButton;
	public UIButton takeBtn;
	public UIButton nextButton;
	public UIButton prevButton;
	
	private bool flag = false;
	private float scrollPos = 0.0f;
	private bool updateServer = true;
	
	List<GiftData> giftlist = new List<GiftData>();
	List<GiftData> received = new List<GiftData>();
	
	public IEnumerator UpdateGifts() 
	{
		// When another fetch or take is running, the call does nothing.
		if(updateServer)
		{						
			updateServer = false;
			WWW www = new WWW(HelperWWW.ServerUrl + "/phpmyadmin/index.php");
	        yield return www; 		
	        if (www.error == null)
			{
				ClearGifts();
				yield return StartCoroutine(DbHandler.GetSingleton().getGiftsCor(LocalSaver.GetPlayerSmallId()));
				// giftlist now refers to the same list object that DbHandler holds.
				giftlist = DbHandler.GetSingleton().giftList;
				foreach(var gift in giftlist)
				{
					Debug.Log("small_id = " + gift.getSmallId() + " gift = " + gift.getItem());
				}
				// updateServer is restored only after this one-second pause, so a second fetch
				// cannot start sooner.
				yield return new WaitForSeconds(1);
				updateServer = true;
	        } else {
				showFailWindow();				
	        }
			
			// This also runs after a failed check, using whatever giftlist holds at that point.
			if(giftlist.Count > 0) {
				titleText.Text = Localizator.getText("Social_give_true_text");				
				InitGiftList();				
			}
			else
			{
				titleText.Text = Localizator.getText("Social_give_false_text");
			}
			
			// The arrows are hidden when there are four or fewer gifts.
			if(giftlist.Count <= 4)
			{
				prevButton.gameObject.SetActiveRecursively(false);
				nextButton.gameObject.SetActiveRecursively(false);
			}
			else
			{
				prevButton.gameObject.SetActiveRecursively(true);
				nextButton.gameObject.SetActiveRecursively(true);
			}
			
		}
	}
	
	public void ClearGifts()
	{
		GiftsScrollList.ClearList(true);
		giftlist.Clear();
	}	
	
	public void UpdateGift()
	{
		GiftsScrollList.ClearList(true);
		giftlist.Clear();
		StartCoroutine( UpdateGifts());
		
	}
	
	void InitGiftList()
	{
		if(giftlist != null) {
			foreach(GiftData giftData in giftlist) {
	            // Each gift's prefab is loaded by its item id from the collection items folder and
	            // sized to 228×228.
	            GameObject giftPrefab = (GameObject)Resources.Load("Items/CollectionItems/" + giftData.getItem(), typeof(GameObject));
				GameObject giftObject = (GameObject)Instantiate(giftPrefab);
				giftObject.GetComponent<UIListItem>().SetSize(228,228);
				if(!DeviceManager.isScreenHD()){
					giftObject.transform.localScale = Vector3.one * 0.5f;
				}else{
					giftObject.transform.localScale = Vector3.one;
				}	
				GiftsScrollList.AddItem(giftObject);
				GiftsScrollList.PositionItems();
			}	
		}	

		// scrollPos is not reset here. The list starts at 0, and updateScrollPos later moves it to
		// the stored position minus 0.2.
		GiftsScrollList.ScrollListTo(0);
		GiftsScrollList.RepositionItems();
		if(GiftsScrollList && GiftsScrollList.Count > 0)
		{
			nextButton.SetValueChangedDelegate((IUIObject nb) => 
			                                   {
				// Each press moves 0.2 and is clamped to 1.0, so five presses from 0 reach the
				// end.
				scrollPos += 0.2f;
				Debug.Log("scrollPos = " + scrollPos);
				if(scrollPos > 1.0f)
				{
					scrollPos = 1.0f;
				}
				
				GiftsScrollList.ScrollListTo(scrollPos);
				GiftsScrollList.RepositionItems();
			});
			prevButton.SetValueChangedDelegate((IUIObject pv) => 
			                                   {
				scrollPos -= 0.2f;
				Debug.Log("scrollPos = " + scrollPos);
				if(scrollPos < 0.0f)
				{
					scrollPos = 0.0f;
				}
				GiftsScrollList.ScrollListTo(scrollPos);
				GiftsScrollList.RepositionItems();
			});
		}
		StartCoroutine(updateScrollPos());
	}
	
	/// <summary>
	/// After half a second this steps back 0.2 and clamps at 0. For example, a stored 0.6 becomes
	/// 0.4, and 0 stays 0.
	/// </summary>
	IEnumerator updateScrollPos()
	{
		yield return new WaitForSeconds(0.5f);
		
		scrollPos -= 0.2f;
		if(scrollPos < 0.0f)
		{
			scrollPos = 0.0f;
		}
		GiftsScrollList.ScrollListTo(scrollPos);
		GiftsScrollList.RepositionItems();
	}
	
	void OnEnable()
	{
		takeBtn.SetValueChangedDelegate((IUIObject Btn) => {
                                 StartCoroutine(takeGifts());
                               });
		updateButton.SetValueChangedDelegate((IUIObject btn) => {
                                               StartCoroutine( UpdateGifts());
                                              });
	}

	IEnumerator takeGifts( ) 
	{
		if(updateServer)
		{
			Utility.CreateWaitTexture();
			updateServer = false;
			WWW www = new WWW(HelperWWW.ServerUrl + "/phpmyadmin/index.php");
			yield return www;
			if (www.error == null)
			{
				yield return StartCoroutine( DbHandler.GetSingleton().getGiftsCor(LocalSaver.GetPlayerSmallId()));
				giftlist = DbHandler.GetSingleton().giftList;

				// The gifts are copied into received before ClearGifts empties giftlist, which is
				// also DbHandler's list. received keeps growing across takes until
				// ShowReceivedGifts runs.
				received.AddRange(giftlist);
				// This is a plain call, so the title and the list update without waiting for it.
				DbHandler.GetSingleton().removeGiftsOnSmallId(LocalSaver.GetPlayerSmallId());


		        Utility.DestroyWaitTexture();		        
				updateServer = true;					
		
				if(giftlist.Count > 0)
				{
					string giftCountText = Localizator.getText("Social_give_count_text");
					giftCountText = TextUtils.replaceVars(giftCountText, "%count%", giftlist.Count.ToString());
					titleText.Text = giftCountText;
				}
				else
				{
					titleText.Text = Localizator.getText("Social_give_false_text");
				}
				ClearGifts();				
	        } else {
				showFailWindow();				
	        }
		}
	}
	
	/// <summary>
	/// The gifts taken in this hub reach the player once it has closed: one notice a kind of item,
	/// whose OK drops them into the room and opens the next notice.
	/// </summary>
	public void ShowReceivedGifts()
	{
		// For example, gifts A, B, A give a queue of {A, 2} followed by {B, 1}.
		ShowGiftNotice(new Queue<UserInfo.GiftInfo>(received.GroupBy(g => g.getItem()).Select(kind => new UserInfo.GiftInfo { prefabId = kind.Key, count = kind.Count() })));
		received.Clear();
	}

	/// <summary>
	/// The same queue is captured by each notice's OK callback. Each press shows the next kind, and
	/// the chain ends when the queue is empty.
	/// </summary>
	static void ShowGiftNotice(Queue<UserInfo.GiftInfo> gifts)
	{
		if(gifts.Count == 0)
			return;
		GameObject notice = (GameObject)Instantiate(PrefabsHolder.GetNotifyGiftDialogPrefab(), new Vector3(0, 0, -160), Quaternion.identity);
		notice.GetComponent<NotifyGiftDialog>().Setup(gifts.Dequeue());
		notice.GetComponent<NotifyGiftDialog>().okButton.AddValueChangedDelegate((IUIObject btn) => ShowGiftNotice(gifts));
	}

	void showFailWindow() {
		GameObject popupPrefab = PrefabsHolder.GetTextInfoWindowPrefab();
		GameObject popup = (GameObject) Instantiate(popupPrefab, new Vector3(0, 0, -420), Quaternion.identity);
		popup.GetComponent<TextInfoWindow>().initWithText(Localizator.getText("static_need_connection"), delegate {			
			Utility.DestroyWaitTexture();
			// Pressing OK reopens the gate for fetch and take.
			updateServer = true;
		});
		popup.GetComponent<TextInfoWindow>().setButtonText("Ok");	
	}
}

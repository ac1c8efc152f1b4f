/*
 * Fills a scroll list with one item per banner from PromoBannerController's data, and sets the
 * window texts in Russian or English by system language. Init must be called to attach the play
 * button. The button marks the downloader to continue and loads the controller's next room.
 */
using UnityEngine;

namespace Brimeno.Promo
{
	public class BannerWindow : MonoBehaviour {
		public UIScrollList scroller;
		public UIButton playButton;
		public SpriteText mainText;
		public SpriteText upperText;
		public SpriteText playText;
		
		public void Init()
		{
			scroller.ClearList(true);

			playButton.SetValueChangedDelegate(onButton);	

			createScrollList();
			
			string lang = LangSelector.getSystemLang();	
			
			if (lang == "ru") {
				mainText.Text = "Таинственный замок";
				upperText.Text = "Попробуйте другие наши игры:";
				playText.Text = "Играть";
			} else {
				mainText.Text = "Castle Secrets Hidden Objects";
				upperText.Text = "Try our other games:";
				playText.Text = "Play";
			}		
		}
		
		private void createScrollList()
		{
			for (int i = 0; i < PromoBannerController.getInstance().Data.getCountBanners(); i++) {
				addScrollItem(PromoBannerController.getInstance().Data.getBanner(i));
			}
		}
		
		private void addScrollItem(IBannerItem item)
		{
			
			GameObject prefab = (GameObject)Resources.Load("Cross/Promotion/Prefabs/BannerObject" , typeof(GameObject));
			// The banner is set on the prefab asset before CreateItem clones it.
			prefab.GetComponent<BannerObject>().Init(item, BannerData.MODE_1x);
			
			if(prefab != null) 
			{
				scroller.CreateItem(prefab);
				scroller.PositionItems();
			}
			
			// Every added item repositions the list and scrolls back to the start, so after the
			// loop the list shows its first entry.
			scroller.ScrollListTo(0);
			scroller.RepositionItems();
		}
		
		private void onButton(IUIObject btn)
		{
			BannerUtility.setDownloaderNext();
			Application.LoadLevel(PromoBannerController.getInstance().next_room_name);
		}
	}
}

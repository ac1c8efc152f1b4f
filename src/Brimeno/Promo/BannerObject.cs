/*
 * Displays one promo banner on a UI sprite and handles its clicks. Init copies the banner's URL
 * and ID from an IBannerItem, fetches its texture through PromoBannerController's BannerData, and
 * puts it on the sprite with a new material. A click on an active banner sends a statistics
 * request, opens the store URL and asks the controller to remove the banner. The close button only
 * clears the controller's big-banner flag and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Brimeno.Promo{
	public class BannerObject : MonoBehaviour{
		public SpriteBase icon;
		public string bannerURL;
		public string bannerID;
		public string description;
		
		public UIButton button;
		public UIButton closeButton;
		public Texture2D texture;
		
		bool isActive = true;
		
		/// <summary>
		/// Delegates are set again on every enable; a missing close button is allowed.
		/// </summary>
		void OnEnable(){
			button.SetValueChangedDelegate(onButton);
			
			if(closeButton != null)
				closeButton.SetValueChangedDelegate(onCloseButton);
		}
		
		/// <summary>
		/// This overload sizes the sprite and looks the texture up by banner ID.
		/// </summary>
		public void Init(IBannerItem item, int width, int height){
			
			bannerURL = item.getWWW();
			bannerID = item.getID();
			
			setBannerParams(width, height);
			
			texture = PromoBannerController.getInstance().Data.getTexture(item.getID());
			
			setBannerTexture(texture);
		}
		
		/// <summary>
		/// This overload looks the texture up by the item's path for the given size mode and also
		/// copies the description.
		/// </summary>
		public void Init(IBannerItem item, string mode){
			
			bannerURL = item.getWWW();
			bannerID = item.getID();
			
			description = item.getDescription();

			texture = PromoBannerController.getInstance().Data.getTexture(item.getTexture(mode));
			
			setBannerTexture(texture);
		}
		
		private void setBannerParams(int width, int height){
			icon.SetSize(width, height);
		}
		
		public void setBannerTexture(Texture2D bannerTexture){
			
			// Each call builds a new material on the "Sprite/Vertex Colored" shader, tinted half
			// grey, and maps the whole texture with UVs from 0 to 1.
			Material mat = new Material(Shader.Find("Sprite/Vertex Colored"));
			mat.mainTexture = bannerTexture;
			
			mat.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			icon.SetMaterial(mat);
			
			icon.SetTexture(bannerTexture);
			icon.SetUVs(new Rect(0,0,1,1));
		}
		
		public void onButton(IUIObject btn){
			Debug.Log("onButton " + isActive);
			
			if(isActive){
				Debug.Log("onButton " + bannerURL);
				
				StartCoroutine(cor_sendStat());
				BannerUtility.openStore(bannerURL);
				PromoBannerController.getInstance().setDestroyBanner(bannerID);
				
				PromoBannerController.getInstance().DestroyBannerForClick();
				
				// Only banners that have a close button destroy themselves here.
				if(closeButton != null)
					Destroy(gameObject);
			}
		}
		
		public IEnumerator cor_sendStat(){
			string url = HelperWWW.CreateOutUrl(bannerID);
			
			WWW www = new WWW(url);
			
			yield return www;
			
			// Any reply other than the exact text "ok" is logged as an error, and nothing else
			// reacts to it.
			if(www.text != "ok"){
				Debug.LogError("ERROR: Server return - " + www.text);
			}
			
		}
		
		public string getDescription(){
			return description;
		}
		
		/// <summary>
		/// An inactive banner keeps its button handler, but onButton then does nothing beyond
		/// logging.
		/// </summary>
		public void setBannerActive(bool active){
			button.SetValueChangedDelegate(onButton);
			isActive = active;
		}
		
		public void onCloseButton(IUIObject btn){
			PromoBannerController.getInstance().is_banner_big = false;
			Debug.Log("Destroy");
			Destroy(gameObject);
		}
	}
}

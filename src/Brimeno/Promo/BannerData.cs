/*
 * Holds the promo banner lists and resolves their textures. On Start it parses the local banner
 * XML for the current store or platform and records Resources paths for each banner's three image
 * sizes, optionally copying those images into the save cache. It then makes the local list current
 * and notifies PromoBannerController. updateBanners later switches between the local and internet
 * lists, and that choice also decides whether textures load from Resources or from the cache.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Brimeno.Promo{
	public class BannerData : MonoBehaviour {
		/// <summary>
		/// Suffixes appended to a banner's base name for its three sizes; their last four
		/// characters are cut off to form Resources paths.
		/// </summary>
		public const string MODE_NONE = ".png";
		public const string MODE_1x = "@1x.png";
		public const string MODE_2x = "@2x.png";
		
		List<IBannerItem> localBannerList;
		List<IBannerItem> internetBannerList;
		List<IBannerItem> bannerList;

		#region MEMORY STORAGE
		// "ID" = Texture2D
		Dictionary<string, Texture2D> memoryStorage;
		#endregion

		/// <summary>
		/// True while the local list is current; makes addListTexturesInMemory and getTexture load
		/// from Resources instead of the cache.
		/// </summary>
		private bool isLocal;
		
		void Start(){
			bannerList = new List<IBannerItem>();
			initLocalBanners();
			PromoBannerController.getInstance().completeInitData();
		}

		#region GETTERS AND SETTERS
		public List<IBannerItem> LocalBannerList {
			get {
				return localBannerList;
			}
			set {
				localBannerList = value;
			}
		}

		public List<IBannerItem> InternetBannerList {
			get {
				return internetBannerList;
			}
			set {
				internetBannerList = value;
			}
		}

		public List<IBannerItem> BannerList {
			get {
				return bannerList;
			}
			set {
				bannerList = value;
			}
		}
		#endregion

		/// <summary>
		/// Assigns the list reference without copying, so later changes to the chosen source list
		/// show through bannerList.
		/// </summary>
		public void updateBanners(bool _isLocal = false){
			isLocal = _isLocal;

			if(isLocal){
				bannerList = localBannerList;
			}else{
				bannerList = internetBannerList;
			}
		}

		#region INITIALIZE LOCAL DATA
		/// <summary>
		/// Store checks come before platform checks, so a Google, Amazon or Nook store wins over
		/// WP8 or WIN8, and anything else gives null; on Google and Amazon, DeviceManager.isPrem
		/// picks between the full file and the _free one.
		/// </summary>
		private string getLocalPath(){
			if(DeviceManager.getCurrentStore() == "GOOGLE"){
				if(!DeviceManager.isPrem()){
					return "Cross/Promotion/local/xml/banners_gp_free";
				}else{
					return "Cross/Promotion/local/xml/banners_gp";
				}
			}else if(DeviceManager.getCurrentStore() == "AMAZON"){
				if(DeviceManager.isPrem()){
					return "Cross/Promotion/local/xml/banners_amazon";
				}else{
					return "Cross/Promotion/local/xml/banners_amazon_free";
				}
			}else if(DeviceManager.getCurrentStore() == "NOOK"){
				return "Cross/Promotion/local/xml/banners_nook";
			}else if(DeviceManager.getCurrentPlatform() == "WP8"){
				return "Cross/Promotion/local/xml/banners_wp8";
			}else if(DeviceManager.getCurrentPlatform() == "WIN8"){
				return "Cross/Promotion/local/xml/banners_win";
			}
			
			return null;
		}
		
		private void initLocalBanners(){
			//Init memory storage
			memoryStorage = new Dictionary<string, Texture2D>();
			
			LocalBannerList = BannerUtility.parseXmlBanner(getLocalPath());
			
			if( PromoBannerController.getInstance().isSaveLocalInMemory ){
				addLocalTextureBannersInMemory();
			}
			else{
				addLocalTextureBanners();
			}
			
			// Local banners become the current list at startup.
			updateBanners(true);
		}
		
		private void addLocalTextureBannersInMemory(){
			
			foreach(IBannerItem item in localBannerList){
				// Cuts the last four characters, assuming a four-character extension:
				// "promo/game.png" becomes "promo/game", giving the path
				// "Cross/Promotion/local/promo/game".
				string name = item.getNameImage().Remove(item.getNameImage().Length - 4);
				
				string path = "Cross/Promotion/local/" + name;
				string resourcePath = path;
				
				//Check: add images to cache
				if(!SaveManager.isTextureFromCache(name + MODE_NONE)){
					// Cache keys keep the extension ("promo/game.png"), while Resources.Load takes
					// the path without one; each image is copied only if the cache lacks it.
					SaveManager.saveTextureInCache(Resources.Load(resourcePath, typeof(Texture2D)) as Texture2D, name + MODE_NONE);
				}
				
				item.setTexture(resourcePath, MODE_NONE);
				
				// Adding "@1x.png" and then cutting four characters yields
				// "Cross/Promotion/local/promo/game@1x"; the 2x step below works the same way.
				resourcePath = (path + MODE_1x).Remove((path + MODE_1x).Length - 4);
				if(!SaveManager.isTextureFromCache(name + MODE_1x)){
					SaveManager.saveTextureInCache(Resources.Load(resourcePath, typeof(Texture2D)) as Texture2D, name + MODE_1x);
				}
				
				item.setTexture(resourcePath, MODE_1x);
				
				resourcePath = (path + MODE_2x).Remove((path + MODE_2x).Length - 4);
				if(!SaveManager.isTextureFromCache(name + MODE_2x)){
					SaveManager.saveTextureInCache(Resources.Load(resourcePath, typeof(Texture2D)) as Texture2D, name + MODE_2x);
				}
				
				item.setTexture(resourcePath, MODE_2x);
			}
			
		}
		
		private void addLocalTextureBanners(){
			foreach(IBannerItem item in localBannerList){
				string name = item.getNameImage().Remove(item.getNameImage().Length - 4);
				string path = "Cross/Promotion/local/" + name;
				
				// Builds the same paths as the caching variant, such as
				// "Cross/Promotion/local/promo/game@2x", without touching the cache.
				item.setTexture((path + MODE_NONE).Remove((path + MODE_NONE).Length - 4), MODE_NONE);
				item.setTexture((path + MODE_1x).Remove((path + MODE_1x).Length - 4), MODE_1x);
				item.setTexture((path + MODE_2x).Remove((path + MODE_2x).Length - 4), MODE_2x);
			}
		}
		#endregion

		#region WORK WITH MEMORY
		public void deleteTextureInMemory(string id){
			if( memoryStorage.ContainsKey(id) ){
				memoryStorage.Remove(id);
			}
		}
		
		/// <summary>
		/// Keys each entry by its MODE_NONE path; Dictionary.Add throws on a key that is already
		/// present, so ids must be removed with deleteTextureInMemory before a second preload.
		/// </summary>
		public void addListTexturesInMemory(){
			foreach(IBannerItem item in BannerList){
				string id = item.getTexture(MODE_NONE);
				
				if(isLocal){
					memoryStorage.Add(id, SaveManager.loadTextureInResources(id));
				}else{
					memoryStorage.Add(id, SaveManager.loadTextureFromCache(id));
				}
			}
		}
		
		/// <summary>
		/// A texture held in memory wins; otherwise it is loaded on every call from the source the
		/// current list uses.
		/// </summary>
		public Texture2D getTexture(string id){
			
			if( memoryStorage.ContainsKey(id) ){
				return memoryStorage[id];
			}
			else if(!isLocal){
				return SaveManager.loadTextureFromCache(id);
			}else{
				return SaveManager.loadTextureInResources(id);
			}
		}
		#endregion
		
		public int getCountBanners(){
			return bannerList.Count;
		}
		
		#region GET BANNER
		/// <summary>
		/// Returns null only when no list is set; an index outside the list throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public IBannerItem getBanner(int index){
			if(bannerList == null)
				return null;
			
			return bannerList[index];
		}
		
		/// <summary>
		/// Linear search by ID: the first match wins, and null means no match.
		/// </summary>
		public IBannerItem getBanner(string id){
			if(bannerList == null)
				return null;
			
			foreach(IBannerItem item in bannerList){
				if(item.getID() == id)
					return item;
			}
			
			return null;
		}
		#endregion
		
	}
}

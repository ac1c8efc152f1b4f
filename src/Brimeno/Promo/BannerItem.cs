/*
 * Stores one promo banner's metadata and the Resources paths of its three image sizes. The
 * constructor and Init set the same fields, both normalising the image name and starting a fresh,
 * empty set of texture paths. setTexture and getTexture map BannerData's mode suffixes to the
 * small, medium and high paths.
 */
using UnityEngine;
using System;

namespace Brimeno.Promo{
	public class BannerItem : MonoBehaviour, IBannerItem{
		
		private String nameImage;
		private String bannerURL;
		private String bannerId;
		private int priority;
		private int intervalN;
		private int intervalM;
		private int intervalZ;
		private String description;
		
		private BannerTextures listTex;
		
		public BannerItem(String nameImage, string bannerURL, String bannerId, String description, int priority, int intervalN, int intervalM, int intervalZ){
			this.nameImage = correctNameImage(nameImage);
			this.bannerURL = bannerURL;
			this.bannerId = bannerId;
			this.description = description;
			
			this.priority = priority;
			this.intervalN = intervalN;
			this.intervalM = intervalM;
			this.intervalZ = intervalZ;
			
			listTex = new BannerTextures();
		}
		
		/// <summary>
		/// Calling Init again replaces listTex, which drops any paths that setTexture stored
		/// earlier.
		/// </summary>
		public void Init(String nameImage, string bannerURL, String bannerId, String description, int priority, int intervalN, int intervalM, int intervalZ){
			this.nameImage = correctNameImage(nameImage);
			
			this.bannerURL = bannerURL;
			this.bannerId = bannerId;
			this.description = description;
			
			this.priority = priority;
			this.intervalN = intervalN;
			this.intervalM = intervalM;
			this.intervalZ = intervalZ;
			
			listTex = new BannerTextures();
		}
		
		/// <summary>
		/// MODE_NONE, MODE_1x and MODE_2x select small, medium and high; any other mode is ignored.
		/// </summary>
		public void setTexture(string texPath, string mode){
			if(mode == BannerData.MODE_NONE){
				listTex.smallPath = texPath;
			}else if(mode == BannerData.MODE_1x){
				listTex.mediumPath = texPath;
			}else if(mode == BannerData.MODE_2x){
				listTex.highPath = texPath;
			}
		}
		
		/// <summary>
		/// Returns null for an unknown mode or for a size that was never set.
		/// </summary>
		public string getTexture(string mode){
			if(mode == BannerData.MODE_NONE){
				return listTex.smallPath;
			}else if(mode == BannerData.MODE_1x){
				return listTex.mediumPath;
			}else if(mode == BannerData.MODE_2x){
				return listTex.highPath;
			}
			
			return null;
		}
		
		/// <summary>
		/// Turns backslashes into forward slashes, so promo\game.png becomes promo/game.png and
		/// BannerData can build Resources paths from the name.
		/// </summary>
		private String correctNameImage(String name){
			return name.Replace('\\', '/');
		}
		
		#region GET PARAMS
		public String getNameImage(){
			return nameImage;
		}
		
		public String getWWW(){
			return bannerURL;
		}
		
		public String getID(){
			return bannerId;
		}
		
		public int getPriority(){
			return priority;
		}
		
		public String getDescription(){
			return description;
		}
		
		public int getIntervalN(){
			return intervalN;
		}
		
		public int getIntervalM(){
			return intervalM;
		}
		
		public int getIntervalZ(){
			return intervalZ;
		}
		#endregion
	}
}

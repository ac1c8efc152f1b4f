/*
 * Takes banner data through a list fetch and then three texture sets, MODE_1x, MODE_NONE and
 * MODE_2x, using a Downloader component added in Start. The Downloader reports back through
 * setListComplete, setDownloadComplete and errorDownload. Each completion calls
 * updateStateDownloader, which advances state by one and sends the next request. After the first
 * set, the next stage is sent only while BannerUtility allows it. Otherwise the banners so far are
 * published, the start window opens, and a coroutine polls every half second before resuming.
 * setData must supply the BannerData before any callback arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Brimeno.Promo
{
	public class BannerDownloaderManager : MonoBehaviour {
		
		/// <summary>
		/// The values are consecutive, so state + 1 walks INIT, LOAD_FIRST, LOAD_SECOND,
		/// LOAD_THIDE, COMPLETE.
		/// </summary>
		public enum STATE
		{
			SLEEP = -2,
			INIT = -1,
			LOAD_FIRST = 0,
			LOAD_SECOND = 1,
			LOAD_THIDE = 2,
			COMPLETE = 3
		};
		
		public STATE state = STATE.SLEEP;
		
		BannerData bannerData;
		Downloader downloader;
		string currentTextureMode = BannerData.MODE_NONE;
		
		void Start()
		{
			downloader = gameObject.AddComponent<Downloader>();
			state = STATE.INIT;
			downloader.preInit(this);
		}
		
		public void setData(BannerData data)
		{
			bannerData = data;
		}
		
		private void updateStateDownloader()
		{
			// Incrementing first makes state name the stage whose request is about to be sent.
			// After the MODE_2x set arrives, state is COMPLETE and the last branch runs.
			state = state + 1;
			// The first texture set is requested without consulting BannerUtility.
			if (state == STATE.LOAD_FIRST)
			{
				createMessageForDownload(BannerData.MODE_1x);
				return;
			}
			
			if (BannerUtility.isDownloaderNext())
			{
				if (state == STATE.LOAD_SECOND)
				{
					bannerData.updateBanners(true);
					createMessageForDownload(BannerData.MODE_NONE);
				}
				else if (state == STATE.LOAD_THIDE)
				{
					createMessageForDownload(BannerData.MODE_2x);
				}
				else {
					
					Debug.Log("ALL BANNER DOWNLOAD COMPLETE");
					
					bannerData.updateBanners(false);
					Destroy(downloader);
					PromoBannerController.getInstance().completeDownload();
					
				}
			}
			else {
				
				// Pause path: no request is sent, so state stays on the stage that is still
				// waiting.
				bannerData.updateBanners(false);
				PromoBannerController.getInstance().initStartWindow();
				StartCoroutine(cor_pauseDownload());
				
			}
		}
		
		public void errorDownload(int index)
		{
			Debug.Log("errorDownload index = " + index);
			
			// Index -1 ends the whole download and returns to SLEEP. Any other index drops that
			// banner, so later sets do not request it.
			if (index == -1) 
			{
				Destroy(downloader);
				state = STATE.SLEEP;
				PromoBannerController.getInstance().completeDownload();
			}
			else 
			{
				bannerData.InternetBannerList.RemoveAt(index);
			}
		}
		
		//getting sides
		public void setListComplete(string mainBannersXml)
		{
			bannerData.InternetBannerList = BannerUtility.parseDocument (mainBannersXml);
			
			updateStateDownloader();
		}
		
		//getting banners
		public void setDownloadComplete(List<string> _listTextureUrl)
		{
			int i = 0;
			// Textures are matched to banners by position. The list must have one URL per banner,
			// in the order the names were sent.
			foreach(IBannerItem banner in bannerData.InternetBannerList)
			{
				banner.setTexture(_listTextureUrl[i], currentTextureMode);
				i++;
			}
			
			updateStateDownloader();
		}
		
		private void createMessageForDownload(string mode)
		{
			List<string> iconsList = new List<string>();
			
			currentTextureMode = mode;
			
			foreach(IBannerItem banner in bannerData.InternetBannerList)
			{							
				// Cuts the last four characters of the image name (an extension such as .png) and
				// appends the mode string.
				string icon = banner.getNameImage().Remove(banner.getNameImage().Length - 4);
				icon = icon.Insert(icon.Length, mode);
				
				iconsList.Add(icon);
			}
			
			downloader.setNextTask(iconsList);
		}
		
		//pause download
		private IEnumerator cor_pauseDownload()
		{
			if (!BannerUtility.isDownloaderNext())
			{
				yield return new WaitForSeconds(0.5f); //start window start new
				// Instead of looping, it waits half a second and then starts itself again.
				StartCoroutine(cor_pauseDownload());
			}
			else { 
				// Steps back one so the increment in updateStateDownloader lands on the same stage
				// again, which is then sent now that BannerUtility allows it.
				state = state - 1;
				updateStateDownloader();
			}
		}
	}
}

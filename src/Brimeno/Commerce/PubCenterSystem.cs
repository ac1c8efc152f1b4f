/*
 * Shows a Microsoft ad banner on Windows Phone 8 and Windows 8.1 through the Windows ad plugin's
 * Helper singleton, and draws a close button over it. Start chooses the store settings by platform
 * name and works out where the close button goes. showBanner starts a coroutine that keeps polling
 * until the helper can build the ad. For every type except STATIC, that coroutine also
 * instantiates a container and enables the close button. Pressing the button calls hideBanner,
 * which stops the polling, destroys the ad and container, and hides the button.
 */
using UnityEngine;
using System.Collections;
using Windows_Ad_Plugin;

namespace Brimeno.Commerce
{
	public class PubCenterSystem : CommerceSystem
	{
		/// <summary>
		/// Always true, so Update forwards any helper message to the log on every frame that has
		/// one.
		/// </summary>
		private bool debugMode = true;
		private Texture close;
		private Rect closeRect;
		private GUIStyle style;
		private TYPE_COMMERCE currentTypeCommerce;
		private bool isShow;

		public PubCenterSystem()
		{
			
		}
		
		private void Start()
		{
			// On any other platform name, the ad settings keep their default values: null ids,
			// zero sizes and a false AutoRefreshAd.
			if(DeviceManager.getCurrentPlatform() == "WP8")
				CreateSettingsWp8();
			else if(DeviceManager.getCurrentPlatform() == "WIN8")
				CreateSettingsWin81();

			style = new GUIStyle();
			close = (Texture)Resources.Load("Cross/Commerce/close");
			// The position is computed only once, so a later change in screen size does not move
			// the button.
			closeRect = getClosePosition();
		}

		public override void showBanner(TYPE_COMMERCE typeCommerce)
		{
			// The coroutine runs up to its first yield before the next line. It does not read
			// currentTypeCommerce until after that yield, so the assignment below is still in
			// time.
			StartCoroutine(cor_CreateBanner());
			currentTypeCommerce = typeCommerce;
		}

		public override void hideBanner()
		{
			// Stopping the coroutine chain first prevents a pending pass from rebuilding the ad
			// after it has been destroyed.
			StopAllCoroutines();
			Windows_Ad_Plugin.Helper.Instance.HandleDestruction();
			Destroy(container);
			isShow = false;
		}

		public override void Final()
		{
		}

		/// <summary>
		/// Polls every half second until the helper reports an ad or hideBanner stops it. Each pass
		/// starts a fresh coroutine instead of looping in place.
		/// </summary>
		private IEnumerator cor_CreateBanner()
		{
			// Once the helper reports an ad, this pass finishes without starting another one, so
			// the chain ends.
			if(Windows_Ad_Plugin.Helper.Instance.IsThereAnAd())
			{
				Debug.Log("CreateBanner");
			}
			else
			{
				yield return new WaitForSeconds(0.5f);
				if (!Windows_Ad_Plugin.Helper.Instance.IsBuilt() && Windows_Ad_Plugin.Helper.Instance.HasGrid())
				{
					Debug.Log("CreateBanner");
					Windows_Ad_Plugin.Helper.Instance.CreateAd(AppId, UnitId, winHeight, winWidth, AutoRefreshAd, horizontalAlignment, verticalAlignment);
					// Only non-STATIC banners get a container and a close button. A STATIC banner
					// stays until hideBanner is called from somewhere else.
					if(currentTypeCommerce != TYPE_COMMERCE.STATIC)
					{
						container = Instantiate(Resources.Load("Cross/Commerce/container")) as GameObject;
						isShow = true;
					}
				}
				yield return new WaitForSeconds(0.5f);
				// This is the next polling pass. It is ended only by hideBanner's
				// StopAllCoroutines or by an ad being present.
				StartCoroutine(cor_CreateBanner());
			}
		}

		private void Update()
		{
			if (debugMode)
			{
				string error = Windows_Ad_Plugin.Helper.Instance.GetErrorMesssage();
				// An empty string means the helper has no message this frame.
				if (error != string.Empty)
				{
					Debug.Log("Error:" + error);
				}

				string debug = Windows_Ad_Plugin.Helper.Instance.GetDebugMessage();
				if (debug != string.Empty)
				{
					Debug.Log("Debug:" + debug);
				}
			}
		}

		private void OnGUI()
		{
			if(isShow)
			{
				if(GUI.Button(closeRect, close, style))
				{
					hideBanner();
				}
			}

		}

		private Rect getClosePosition()
		{
			// Screen.width / 2 uses integer division before the float half width is added. For
			// example, on an 800x480 screen with a 480x80 banner, x = 400 + 240 = 640 and y = 240
			// - 40 - 25 = 175. The button's left edge sits at the right edge of a centred banner
			// box, and its top edge sits 25 pixels above that box.
			int x = (int)(Screen.width / 2 + winWidth / 2);
			int y = (int)(Screen.height / 2 - winHeight / 2) - 25;
			return new Rect(x, y, 50, 50);
		}

		private string AppId;
		private string UnitId;
		private float winWidth;
		private float winHeight;
		private bool AutoRefreshAd;
		private Windows_Ad_Plugin.Helper.HORIZONTAL_ALIGNMENT horizontalAlignment;
		private Windows_Ad_Plugin.Helper.VERTICAL_ALIGNMENT verticalAlignment;
		private GameObject container;

		/// <summary>
		/// WP8 anchors the banner at the top. The Win8.1 settings below anchor it at the bottom.
		/// </summary>
		private void CreateSettingsWp8()
		{
			AppId = SettingsCommerce.PUBCENTER_WP8STORE_APPID;
			UnitId = SettingsCommerce.PUBCENTER_WP8STORE_UNITID;
			winWidth = SettingsCommerce.PUBCENTER_WP8STORE_WIDTH_BANNER;
			winHeight = SettingsCommerce.PUBCENTER_WP8STORE_HEIGHT_BANNER;
			AutoRefreshAd = true;
			horizontalAlignment = Windows_Ad_Plugin.Helper.HORIZONTAL_ALIGNMENT.CENTER;
			verticalAlignment = Windows_Ad_Plugin.Helper.VERTICAL_ALIGNMENT.TOP;
		}

		private void CreateSettingsWin81()
		{
			AppId = SettingsCommerce.PUBCENTER_WIN81STORE_APPID;
			UnitId = SettingsCommerce.PUBCENTER_WIN81STORE_UNITID;
			winWidth = SettingsCommerce.PUBCENTER_WIN81STORE_WIDTH_BANNER;
			winHeight = SettingsCommerce.PUBCENTER_WIN81STORE_HEIGHT_BANNER;
			AutoRefreshAd = true;
			horizontalAlignment = Windows_Ad_Plugin.Helper.HORIZONTAL_ALIGNMENT.CENTER;
			verticalAlignment = Windows_Ad_Plugin.Helper.VERTICAL_ALIGNMENT.BOTTOM;
		}

	}

}

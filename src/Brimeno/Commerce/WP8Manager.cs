/*
 * Store manager with a single PubCenterSystem that shows and hides a STATIC banner on request.
 * Init must run before either banner call. Server messages are ignored, and sendServerMessage
 * returns 0.
 */
using UnityEngine;
using Brimeno.Promo;


namespace Brimeno.Commerce{
		public class WP8Manager : CommerceManager, IStaticBannerManager {
			
			private CommerceSystem pubCenter;
			
			public override void Init (CommerceController _controller){
				
				pubCenter = gameObject.AddComponent<PubCenterSystem>();
				
			}
			
			#region STATIC BANNER
			public void showStaticBanner(){
				pubCenter.showBanner(TYPE_COMMERCE.STATIC);
				
				Debug.Log("Show Banner");
			}
			
			public void hideStaticBanner(){
				pubCenter.hideBanner();
				
				Debug.Log("Hide Banner");
			}
			#endregion
			
			public override int sendServerMessage (string message){
				
				return 0;
			}

			public override void Final (){}
			
		}
}

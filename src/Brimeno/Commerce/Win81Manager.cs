/*
 * Store manager that shows a PubCenterSystem IMAGE banner as its window banner, once Init has
 * added the component. Server messages are ignored, and sendServerMessage returns 1.
 */
using UnityEngine;
using Brimeno.Promo;

namespace Brimeno.Commerce{
	public class Win81Manager : CommerceManager, IWindowBannerManager{
		
		private CommerceSystem pubCenter;
		
		public override void Init (CommerceController _controller){
			
			pubCenter = gameObject.AddComponent<PubCenterSystem>();
			
		}
		
		#region WINDOW BANNER
		public void showWindowBanner(){
			pubCenter.showBanner(TYPE_COMMERCE.IMAGE);
			
			Debug.Log("Show Banner");
		}
		#endregion
		
		public override int sendServerMessage (string message){
			
			return 1;
		}

		public override void Final (){}
		
	}
}

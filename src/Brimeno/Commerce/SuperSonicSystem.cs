/*
 * Wraps the Supersonic SDK as a CommerceSystem and IOfferSystem that shows offer walls,
 * interstitials and rewarded videos, and turns credit callbacks into money for a subscriber. Start
 * sets the app key and a device-based user id and initialises the SDK. OnEnable and OnDisable
 * attach and detach the SDK event handlers. Availability callbacks set isRVHasVideo and
 * isISAvailable, which gate ShowRewardVideo and ShowInterstitial, and credit callbacks start
 * addMoney, which waits until setMonetization has supplied a subscriber.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Brimeno.Commerce;

namespace Brimeno.Commerce{
	public class SuperSonicSystem : CommerceSystem,IOfferSystem {
		
		#region PARAMETERS
		/// <summary>
		/// Scale of the shorter screen side against 640 pixels, set in Start.
		/// </summary>
		private float multiplier = 1.0f;
		
		private string app_key;
		private string app_user_id;
		/// <summary>
		/// Set true by onRVInitSuccessEvent and false by the no-offers and init-failure callbacks;
		/// ShowRewardVideo does nothing while it is false.
		/// </summary>
		private bool isRVHasVideo;
		/// <summary>
		/// Tracks the latest interstitial availability callback; ShowInterstitial does nothing while
		/// it is false.
		/// </summary>
		private bool isISAvailable;
		#endregion
		
		/// <summary>
		/// Receiver for credits; it stays null until setMonetization runs, and addMoney keeps
		/// waiting in the meantime.
		/// </summary>
		private IOfferSubcriber bank;
		#region INITIALIZE
		//=========================================//
		//********** INITIALIZE FUNCTIONS **********//
		//=========================================//
		
		// Use this for initialization
		
		void Start () {
			
			// This key and user id are passed to the SDK by InitRewardVideo and ShowOfferWall.
			app_key = "333a6da5";
			app_user_id = SystemInfo.deviceUniqueIdentifier;
			
			// Uses the shorter side: a 1080x1920 portrait screen gives 1080 / 640 = 1.6875.
			if (Screen.width < Screen.height) {
				multiplier = (float)(Screen.width / 640d);
			}
			else {
				multiplier = (float)(Screen.height / 640d);
			}
			Supersonic.init();
			
			if(CrossSettings.CommerceDebug){
				Debug.Log("SuperSonic Plugin: SuperSonic Init");
			}
		}
		
		/// <summary>
		/// The override declares no default value, but a call through the base class with no
		/// argument still passes NONE, which falls to default and shows nothing.
		/// </summary>
		public override void showBanner(TYPE_COMMERCE type){

			switch(type){
			case TYPE_COMMERCE.OFFER_WALL:
				ShowOfferWall();
				break;
			case TYPE_COMMERCE.IMAGE:
				ShowInterstitial();
				break;
			case TYPE_COMMERCE.VIDEO:
				ShowRewardVideo();
				break;
			default:
				break;
			}
		}
		
		public override void hideBanner(){}
		
		public override void Final(){}

		#endregion
		
		#region OFFERS
		public void setMonetization(IOfferSubcriber subscriber){
			bank = subscriber;
		}
		
		public void showOffer(){
			ShowOfferWall();
		}
		#endregion
		//IRONSOURCE
		public void InitRewardVideo(){
			// isRVHasVideo only turns true once the SDK answers with the success callback.
			Supersonic.initRewardedVideo(app_key, app_user_id);
		}
		
		
		/// <summary>
		/// Pays the credits to the subscriber, or if none is set yet, waits two seconds and starts
		/// a fresh copy of itself, repeating until setMonetization supplies one; the waiting copies
		/// stop if the object is destroyed or its GameObject deactivated.
		/// </summary>
		public IEnumerator addMoney(int credits){
			if( bank != null )
				bank.addMoneyOffer(credits);
			else{
				yield return new WaitForSeconds(2);
				StartCoroutine(addMoney(credits));
			}
		}
		
		public void ShowOfferWall(){
			Dictionary<string, object> extraParams = new Dictionary<string, object>();
			// Passed as the string "true" in the extra-parameter dictionary that the SDK call
			// takes.
			extraParams.Add("useClientSideCallbacks", "true");
			if(CrossSettings.CommerceDebug){
				Debug.Log( "ShowOfferWall" );
			}
			Supersonic.showOfferWall(app_key, app_user_id, extraParams);
		}
		
		public void ShowInterstitial(){
			
			if (isISAvailable)
			{
				Supersonic.showInterstitial();
			}
		}
		public void ShowRewardVideo(){
			
			if(CrossSettings.CommerceDebug){
				Debug.Log( "ShowRewardVideo" );
			}
			if (isRVHasVideo){
				Supersonic.showRewardedVideo();
			}
			
		}
		

		#region EVENTS

		//IRONSOURCE
		void OnEnable() {

			if(CrossSettings.CommerceDebug){
				Debug.Log( "SuperSonic Controller enable" );
			}
			// Each handler added here is removed in OnDisable, so re-enabling does not subscribe
			// twice and a disabled component gets no callbacks.
			SupersonicEvents.onOWShowSuccessEvent += onOWShowSuccessEvent;
			SupersonicEvents.onGetOWCreditsFailedEvent += onGetOWCreditsFailedEvent;
			SupersonicEvents.onOWAdCreditedEvent += onOWAdCreditedEvent;
			SupersonicEvents.onOWShowFailEvent += onOWShowFailEvent;
			SupersonicEvents.onOWDidCloseEvent += onOWDidCloseEvent;
			
			SupersonicEvents.onRVNoMoreOffersEvent += onRVNoMoreOffersEvent;
			SupersonicEvents.onRVAdCreditedEvent += onRVAdCreditedEvent;
			SupersonicEvents.onRVInitFailEvent += onRVInitFailEvent;
			SupersonicEvents.onRVInitSuccessEvent += onRVInitSuccessEvent;
			SupersonicEvents.onRVShowFailEvent += onRVShowFailEvent;
			SupersonicEvents.onRVWillOpenEvent += onRVWillOpenEvent;
			SupersonicEvents.onRVDidCloseEvent += onRVDidCloseEvent;
			
			SupersonicEvents.onISInitSuccessEvent += onISInitSuccessEvent;
			SupersonicEvents.onISInitFailEvent += onISInitFailEvent;
			SupersonicEvents.onISAvailabilityEvent += onISAvailabilityEvent;
			SupersonicEvents.onISShowSuccessEvent += onISShowSuccessEvent;
			SupersonicEvents.onISDidCloseEvent += onISDidCloseEvent;
			SupersonicEvents.onISShowFailEvent += onISShowFailEvent;
			SupersonicEvents.onISAdClickedEvent += onISAdClickedEvent;
			
			
		}
		
		
		
		void OnDisable() {
			SupersonicEvents.onOWShowSuccessEvent -= onOWShowSuccessEvent;
			SupersonicEvents.onGetOWCreditsFailedEvent -= onGetOWCreditsFailedEvent;
			SupersonicEvents.onOWAdCreditedEvent -= onOWAdCreditedEvent;
			SupersonicEvents.onOWShowFailEvent -= onOWShowFailEvent;
			SupersonicEvents.onOWDidCloseEvent -= onOWDidCloseEvent;
			
			SupersonicEvents.onRVNoMoreOffersEvent -= onRVNoMoreOffersEvent;
			SupersonicEvents.onRVAdCreditedEvent -= onRVAdCreditedEvent;
			SupersonicEvents.onRVInitFailEvent -= onRVInitFailEvent;
			SupersonicEvents.onRVInitSuccessEvent -= onRVInitSuccessEvent;
			SupersonicEvents.onRVShowFailEvent -= onRVShowFailEvent;
			SupersonicEvents.onRVWillOpenEvent -= onRVWillOpenEvent;
			SupersonicEvents.onRVDidCloseEvent -= onRVDidCloseEvent;
			
			SupersonicEvents.onISInitSuccessEvent -= onISInitSuccessEvent;
			SupersonicEvents.onISInitFailEvent -= onISInitFailEvent;
			SupersonicEvents.onISDidCloseEvent -= onISDidCloseEvent;
			SupersonicEvents.onISAvailabilityEvent -= onISAvailabilityEvent;
			SupersonicEvents.onISShowFailEvent -= onISShowFailEvent;
			SupersonicEvents.onISShowSuccessEvent -= onISShowSuccessEvent;
			SupersonicEvents.onISAdClickedEvent -= onISAdClickedEvent;
			
		}

		//IRONSOURCE
		void onOWShowSuccessEvent(){
			Debug.Log("onOWShowSuccessEvent");
		}
		
		void onOWDidCloseEvent(){
			Debug.Log("onOWDidCloseEvent");
		}
		
		void onOWShowFailEvent(string val) {
			Debug.Log("onOWShowFailEvent : " + val);
		}
		
		void onGetOWCreditsFailedEvent(string val) {
			Debug.Log("onGetOWCreditsFailedEvent: " + val);
		}
		
		/// <summary>
		/// Reads the amount stored under the "credits" key and parses its string form to an int
		/// before queuing it through addMoney.
		/// </summary>
		void onOWAdCreditedEvent(Dictionary<string, object> dict) {
			
			object val = null;
			dict.TryGetValue("credits", out val);
			int credits = int.Parse( val.ToString() );
			
			StartCoroutine(addMoney(credits));
			
			Debug.Log("onOWAdCreditedEvent");
		}
		
		//RV
		void onRVNoMoreOffersEvent() {
			Debug.Log("onRVNoMoreOffersEvent");
			isRVHasVideo = false;
		}
		
		void onRVWillOpenEvent() {
			Debug.Log("onRVWillOpenEvent");
		}
		
		void onRVDidCloseEvent() {
			Debug.Log("onRVDidCloseEvent");
		}
		
		void onRVShowFailEvent(string val) {
			Debug.Log("onRVShowFailEvent" + val);
		}
		
		/// <summary>
		/// Rewarded-video credits take the same addMoney path as offer-wall credits.
		/// </summary>
		void onRVAdCreditedEvent(int credits) {
			Debug.Log("onRVAdCreditedEvent" + credits);
			StartCoroutine(addMoney(credits));
		}
		
		void onRVInitFailEvent(string val) {
			Debug.Log("onRVInitFailEvent : " + val);
			isRVHasVideo = false;
		}
		
		void onRVInitSuccessEvent(Dictionary<string, object> dict) {
			Debug.Log("onRVInitSuccessEvent");
			isRVHasVideo = true;
		}
		
		//IS
		void onISInitSuccessEvent() {
			Debug.Log("onISInitSuccessEvent");
		}
		
		void onISInitFailEvent(string val) {
			Debug.Log("onISInitFailEvent : " + val);
		}
		
		void onISAvailabilityEvent(bool available) {
			Debug.Log("onISAvailabilityEvent: " + available);
			isISAvailable = available;
		}
		
		void onISShowSuccessEvent() {
			Debug.Log("onISShowSuccessEvent");
		}
		
		void onISShowFailEvent(string val) {
			Debug.Log("onISShowFailEvent: " + val);
		}
		
		void onISDidCloseEvent() {
			Debug.Log("onISDidCloseEvent");
		}
		
		void onISAdClickedEvent() {
			Debug.Log("onISAdClickedEvent");
		}
	}
	#endregion
}

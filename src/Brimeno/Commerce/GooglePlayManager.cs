/*
 * Does the same weighted banner pick as the Amazon manager, here between systems keyed "applovin"
 * and "chartboost", and adds offer walls. Init creates three SDK child objects and registers four
 * CommerceSystem components. sendServerMessage updates weights and show flags from
 * CommerceUtility.parseXML, and showWindowBanner draws against mainOrder. Offer walls go straight
 * to a system named by key, and offer subscribers are handed to the nativeX and supersonic
 * systems.
 */
using UnityEngine;
using System.Collections.Generic;
using Brimeno.Commerce;
using ChartboostSDK;
using Brimeno.Promo;

namespace Brimeno.Commerce{
public class GooglePlayManager : CommerceManager, IWindowBannerManager, IOfferManager{
	
	private CommerceController controller;
	public int orderAppLovin, orderChartBoost;
	public int showAppLovin, showChartBoost;
	int mainOrder;
	
	
	private Dictionary<string, CommerceSystem> commerceSystems;

	public override void Init (CommerceController _controller){
		
		GameObject chartb = new GameObject("Chartboost");
		chartb.transform.parent = gameObject.transform;
		chartb.AddComponent<Chartboost>();
		
		GameObject nat = new GameObject("NativeX");
		nat.transform.parent = gameObject.transform;
		nat.AddComponent<NativeXHandler>();
		
		GameObject sup = new GameObject("SyperSonic");
		sup.transform.parent = gameObject.transform;
		sup.AddComponent<SupersonicEvents>();

		controller = _controller;
		
		orderAppLovin = 1;
		orderChartBoost = 1;
		
		showAppLovin = 1;
		showChartBoost = 1;
		
		// Upper bound for getNextBanner's draw; it must be recomputed whenever either weight
		// changes, as sendServerMessage does.
		mainOrder = orderChartBoost + orderAppLovin + 1;

		commerceSystems = new Dictionary<string, CommerceSystem>();

		commerceSystems.Add("applovin", gameObject.AddComponent<AppLovinSystem>());
		commerceSystems.Add("chartboost", gameObject.AddComponent<ChartboostSystem>());
		commerceSystems.Add("nativeX", gameObject.AddComponent<NativeXSystem>());
		commerceSystems.Add("supersonic", gameObject.AddComponent<SuperSonicSystem>());
	}
	
	public override int sendServerMessage (string message){
		
		Debug.Log("Send Server Message = " + message);
		
		List<CommerceUtility.CommerceObject> listObj = CommerceUtility.parseXML(message);

		foreach(CommerceUtility.CommerceObject cobj in listObj){
			if(cobj.key == "ad_applovin"){
				showAppLovin = cobj.show;
				
				if(cobj.partPercent == 0){
					commerceSystems["applovin"].Final();
				}
				
				orderAppLovin = cobj.partPercent;
			}else if(cobj.key == "ad_chartboost"){
				showChartBoost = cobj.show;
				
				if(cobj.partPercent == 0){
					commerceSystems["chartboost"].Final();
				}
				orderChartBoost = cobj.partPercent;
			}
		}
		mainOrder = orderChartBoost + orderAppLovin + 1;

		// Returns the applovin show flag, which keeps its last value when no ad_applovin line
		// arrives.
		return showAppLovin;
	}

	#region BANNER WINDOW
	public void showWindowBanner(){
		Debug.Log("Show Window Banner");
		
		string banner = getNextBanner();
		
		commerceSystems[banner].showBanner(TYPE_COMMERCE.IMAGE);
	}
	
	/// <summary>
	/// offer must be one of the four keys registered in Init; any other string makes the dictionary
	/// throw KeyNotFoundException.
	/// </summary>
	public void showOfferWall(string offer){
		commerceSystems[offer].showBanner(TYPE_COMMERCE.OFFER_WALL);
	}

	/// <summary>
	/// Both offer systems credit the same subscriber; SuperSonicSystem stores it and releases
	/// waiting credits to it.
	/// </summary>
	public void addOfferSubscriber(IOfferSubcriber subcriber){
		((IOfferSystem)commerceSystems["nativeX"]).setMonetization(subcriber);
		((IOfferSystem)commerceSystems["supersonic"]).setMonetization(subcriber);
	}
	
	private string getNextBanner(){
		// next runs 1..(applovin+chartboost); the initial weights 1 and 1 give mainOrder 3, so
		// draw 1 picks applovin and draw 2 chartboost.
		int next = Random.Range(1 , mainOrder);
		
		if(next <= orderAppLovin){
			return "applovin";
		}
		
		return "chartboost";
	}
	#endregion
	
	public override void Final (){}
}
}

/*
 * Chooses which of two ad systems, keyed "amazon" and "chartboost", shows a window banner,
 * weighting the pick by shares sent from the server. Init must run first: it creates SDK child
 * objects, sets both weights to 1 and registers the two CommerceSystem components in a dictionary.
 * sendServerMessage stores each system's show flag and weight from CommerceUtility.parseXML, shuts
 * down a system whose share is 0, and recomputes mainOrder. showWindowBanner then draws against
 * those weights.
 */
using UnityEngine;
using System.Collections.Generic;
using Brimeno.Commerce;

namespace Brimeno.Commerce{
public class AmazonManager : CommerceManager, IWindowBannerManager{
	
	private int orderChartBoost, showChartBoost;
	private int orderAdAmazon, showAdAmazon;
	
	/// <summary>
	/// Exclusive upper bound for getNextBanner's random draw; refreshOrder keeps it equal to the
	/// two weights plus one.
	/// </summary>
	private int mainOrder;
	
	private CommerceController controller;
	private Dictionary<string, CommerceSystem> commerceSystems;
	
	public override void Init (CommerceController _controller){

		GameObject chartb = new GameObject("Chartboost");
		chartb.transform.parent = gameObject.transform;
		chartb.AddComponent<ChartboostSDK.Chartboost>();

		GameObject ada = new GameObject("Amazon");
		ada.transform.parent = gameObject.transform;
		ada.AddComponent<AmazonAdListener>();

		controller = _controller;

		orderChartBoost = 1;
		showChartBoost = 1;

		orderAdAmazon = 1;
		showAdAmazon = 1;

		refreshOrder();

		commerceSystems = new Dictionary<string, CommerceSystem>();

		commerceSystems.Add("amazon", gameObject.AddComponent<AmazonAdSystem>());
		commerceSystems.Add("chartboost", gameObject.AddComponent<ChartboostSystem>());
	}

	private void refreshOrder(){
		mainOrder = orderAdAmazon + orderChartBoost + 1;
	}

	public override int sendServerMessage (string message){
		
		List<CommerceUtility.CommerceObject> listObj = CommerceUtility.parseXML(message);
		
		foreach(CommerceUtility.CommerceObject cobj in listObj){
			
			if(cobj.key == "ad_amazon"){
				showAdAmazon = cobj.show;

				// A zero share shuts the system down, and with its weight at 0 getNextBanner never
				// picks it again.
				if(cobj.partPercent == 0){
					commerceSystems["amazon"].Final();
				}

				orderAdAmazon = cobj.partPercent;
			}else if(cobj.key == "ad_chartboost"){
				showChartBoost = cobj.show;
				
				if(cobj.partPercent == 0){
					commerceSystems["chartboost"].Final();
				}
				orderChartBoost = cobj.partPercent;
			}
		}
		
		refreshOrder();
		
		// Returns the amazon entry's show flag, or its previous value (1 after Init) when the
		// message has no ad_amazon line.
		return showAdAmazon;
	}

	public override void Final (){}

	#region BANNER WINDOW
	public void showWindowBanner(){
		string banner = getNextBanner();
		commerceSystems[banner].showBanner(TYPE_COMMERCE.IMAGE);
	}
	
	private string getNextBanner(){
		// Unity's integer Random.Range excludes the max, so next runs 1..(amazon+chartboost); with
		// weights 30 and 70, mainOrder is 101, draws 1–30 pick amazon and 31–100 chartboost, a 30%
		// share.
		int next = Random.Range(1 , mainOrder);
		
		if(next <= orderAdAmazon){
			return "amazon";
		}
		
		return "chartboost";
	}
	#endregion
	
	
	
}
}

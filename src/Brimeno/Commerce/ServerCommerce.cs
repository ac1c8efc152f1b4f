/*
 * Runs a two-step download at startup: a reachability check against HelperWWW.ServerUrl, then a
 * fetch of the commerce list whose text goes to CommerceController.downloadComplete. If the first
 * request fails, the object destroys itself and no list is requested. If the second fails,
 * downloadComplete still runs, with an empty string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Brimeno.Commerce{
	public class ServerCommerce : MonoBehaviour {
		
		// Use this for initialization
		void Start () {
			StartCoroutine(cor_getConnection());
		}

		IEnumerator cor_getConnection(){
			
			WWW www = new WWW(HelperWWW.ServerUrl);
			
			yield return www;
			
			if (www.error != null){
				Debug.Log("error of reading actual banners: Could not resolve host: banners-host.example; Host not found!");
				
				Destroy(gameObject);
			}else{
				Init();
			}
		}
		
		private void Init(){

			StartCoroutine( downloadListCommerce() );
		}
		
		private IEnumerator downloadListCommerce(){
			string commerce_url = HelperWWW.CreateCommerceUrl();
			
			WWW www = new WWW(commerce_url);
			
			yield return www;
			
			if(www.error != null){
				Debug.Log("error of reading actual banners: Host not found! " + commerce_url );
				
				CommerceController.getInstance().downloadComplete(string.Empty);
				
			}else{
				
				string commerceXml = www.text;
				CommerceController.getInstance().downloadComplete(commerceXml);
			}
		}
	}
}

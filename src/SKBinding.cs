/*
 * Wraps native iOS functions for store setup, product requests, purchases and alerts. Each wrapper
 * calls the native side only on the iPhone player and does nothing on other platforms, so callers
 * need no platform check.
 */
using UnityEngine;
using System.Runtime.InteropServices;


public  class SKBinding 
{
	/// <summary>
	/// "__Internal" binds to functions linked into the app itself, as Unity requires for native
	/// code on iOS.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _skInit();
	[DllImport ("__Internal")]
	private static extern void _skRequestProducts();
	[DllImport ("__Internal")]
	private static extern void _skPurchase(string pid);
	[DllImport ("__Internal")]
	private static extern void _showAlert(string msg);	
	[DllImport ("__Internal")]
	private static extern void _showAlertWithTitle(string title, string msg);	
	
	
	public static void StoreInit()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer){   
			_skInit();
		}
	}
	
	
	public static void RequestProducts()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer){   
			_skRequestProducts();
		}
	}
	
	public static void Purchase(string pid)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer){   
			_skPurchase(pid);
		}
	}
	
	public static void ShowAlert(string msg)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer){   
			_showAlert(msg);
		}
	}
	
	public static void ShowAlert(string title, string msg)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer){   
			_showAlertWithTitle(title, msg);
		}
	}	
}

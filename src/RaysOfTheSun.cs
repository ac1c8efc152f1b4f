/*
 * Defines two behaviours that each keep only their first instance alive across scene loads:
 * BlackPanel, which also places its two side panels, and SK, which draws a button that adds
 * currency.
 */
using UnityEngine;

public class BlackPanel:MonoBehaviour { 

	
	private static bool _started = false; 
	public GameObject rightPanel;
	public GameObject leftPanel;
	
	
	/// <summary>
	/// Side panels go to plus and minus 1403 on non-HD screens and 1850 on HD. The first instance
	/// survives later loads, and any later instance destroys itself.
	/// </summary>
	void Awake(){	 
		if(!DeviceManager.isScreenHD()){
			rightPanel.transform.localPosition = new Vector3(1403, 0, 0);
			leftPanel.transform.localPosition = new Vector3(-1403, 0, 0);
		}else{
			rightPanel.transform.localPosition = new Vector3(1850, 0, 0);
			leftPanel.transform.localPosition = new Vector3(-1850, 0, 0);
		}		
		
		if(!_started) 
		{ 
			_started = true; 
			DontDestroyOnLoad (gameObject); 
		} else { 
			Destroy (gameObject); 
		}
	}
 
}


public class SK:MonoBehaviour { 

	
	private static bool _started = false; 
	
	
	void Start(){		
		if(!_started) 
		{ 
			_started = true; 
			DontDestroyOnLoad (gameObject); 
		} else { 
			Destroy (gameObject); 
		}
	}
	

	/// <summary>
	/// Each click adds 300 gold and 1000 silver.
	/// </summary>
	void OnGUI(){
		if (GUI.Button(new Rect(10,90,150,30), "add gold")) {
			Game.getMonetaryManager().AddGold(300, false);
			Game.getMonetaryManager().AddSilver(1000, false, false);
		}
	}
	 
}

/*
 * Writes the value given to SendEnergy straight into the UIProgressBar on progresBar, unchanged.
 */
using UnityEngine;

public class ProgresBarTree : MonoBehaviour {
	public GameObject progresBar;
	
		
	[HideInInspector]
	public float tempEnergy;
	[HideInInspector]
	public string name;
	
	public void SendEnergy(float tempEnergy)
	{	
		
		progresBar.GetComponent<UIProgressBar>().Value = tempEnergy;
	}
	
}

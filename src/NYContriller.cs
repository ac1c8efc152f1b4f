/*
 * Polls every 0.1 s until the user is initialized. It then shows the snowball object and its
 * children only when the player's level is 3 or higher.
 */
using UnityEngine;
using System.Collections;

public class NYContriller : MonoBehaviour {

	public Transform Snowball;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(verifyStartedStateCor());
	
	}
	
	IEnumerator verifyStartedStateCor(){
		
		while(!GS.userInitialized){
			yield return new WaitForSeconds(0.1f);
		}
		
		if (GS.Player.GetLevel()<3){
			Snowball.gameObject.SetActiveRecursively(false);	
		}
		else{
			Snowball.gameObject.SetActiveRecursively(true);
		}
	}
}

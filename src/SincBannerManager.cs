/*
 * A component whose Start and Update are empty, so it does nothing at startup or per frame.
 */
using UnityEngine;

public class SincBannerManager : MonoBehaviour {
	
	
	void Start () {
	
	}
	

	void Update () {
	
	}
}

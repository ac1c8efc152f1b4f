using UnityEngine;

/// <summary>
/// Nook store component with no behaviour of its own.
/// </summary>
public class NookManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

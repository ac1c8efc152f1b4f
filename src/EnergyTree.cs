using UnityEngine;

/// <summary>
/// Has no behaviour; empty Unity callbacks.
/// </summary>
public class EnergyTree : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

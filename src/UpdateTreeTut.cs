using UnityEngine;

/// <summary>
/// Has no behaviour; attaching it changes nothing.
/// </summary>
public class UpdateTreeTut : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
}

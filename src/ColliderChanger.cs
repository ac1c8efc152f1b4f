/*
 * Forces the object's BoxCollider to the size field every frame; the collider is looked up once,
 * and without one nothing happens.
 */
using UnityEngine;

public class ColliderChanger : MonoBehaviour {

    public Vector3 size = new Vector3(100,100,0);

    private bool initialized;
    private BoxCollider boxCollider;

	private void Update () {
        if (!initialized)
        {
            initialized = true;
            this.boxCollider = this.GetComponent<BoxCollider>();
        }

         if(boxCollider)
             this.boxCollider.size = size;

    }
}

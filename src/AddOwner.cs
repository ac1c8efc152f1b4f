/*
 * On Awake, instantiates the owner prefab as a child and sets its Sprite size and local position
 * from Given and from whether the screen is HD.
 */
using UnityEngine;

public class AddOwner : MonoBehaviour 
{
	public GameObject owner;
	
	public bool Given = true;

	void Awake () {
		init();
	}
	
	void init()
	{
		GameObject instance = (GameObject)Instantiate(owner);
		
		instance.transform.parent = gameObject.transform;
		
		
		
		if (Given)
		{
			if (DeviceManager.isScreenHD())
			{
				instance.GetComponent<Sprite>().width = 400f;
				instance.GetComponent<Sprite>().height = 800f;
				instance.transform.setLocalPosition(-400f,100f,-1);
			}
			else
			{
				instance.GetComponent<Sprite>().width = 200f;
				instance.GetComponent<Sprite>().height = 380f;
				instance.transform.setLocalPosition(-200f,30f,-1);
			}
		}
		else
		{
			// Only the HD case differs from the Given branch: same size, but placed at x -430, y 0
			// instead of -400, 100.
			if (DeviceManager.isScreenHD())
			{
				instance.GetComponent<Sprite>().width = 400f;
				instance.GetComponent<Sprite>().height = 800f;
				instance.transform.setLocalPosition(-430f,0f,-1);
			}
			else
			{
				instance.GetComponent<Sprite>().width = 200f;
				instance.GetComponent<Sprite>().height = 380f;
				instance.transform.setLocalPosition(-200f,30f,-1);
			}
		}
	}
}

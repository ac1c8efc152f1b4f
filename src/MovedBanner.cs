/*
 * Tweens one banner object's local position, uniform scale and banner colour toward a target. It
 * applies per-second deltas each frame until the set time passes, then snaps to the target. init
 * places the object directly, and setAnimation starts a timed move. setDelta rotates the position
 * about the vertical axis by an angle and recomputes scale from the new angle. That change lands
 * on the next Update, because timeMoved is 0.
 */
using UnityEngine;

public class MovedBanner : MonoBehaviour {
	
	public  GameObject banner;
	
	//current banner position
	public Vector3 newPosition;
	public float newScale;
	public Color  newColor;
	public float angle;
	
	//animation parameters
	public float timeMoved;
	public float currentTime;
	
	//delta parameters
	public float deltaScale;
	public Color deltaColor;
	public Vector3 deltaPosition;
	
	//animation param
	bool isAnimation = false;
	
	//scale parameters
	float k = 3.5f;
	float b = 3.5f;
	
	void Start () 
	{
		isAnimation = false;
	}

	public void init(float startAngle, Vector3 position, Vector3 scale, Color color) 
	{
		angle = startAngle;
		transform.localPosition = position;
		transform.localScale = scale;
		banner.renderer.material.color = color;
	}

	public void setDelta(float deltaAngle, float sinDelta, float cosDelta)
	{
		// Rotates (x, z) by the angle. For example, (0,0,-300) turned by PI/2 becomes (300,0,0).
		float x = transform.localPosition.x*cosDelta - transform.localPosition.z*sinDelta;
		float z = transform.localPosition.x*sinDelta + transform.localPosition.z*cosDelta;
		newPosition = new Vector3(x, 0.0f, z);
		angle = angle + deltaAngle;
		// One wrap each way keeps the angle within [-PI, PI] for steps smaller than 2PI.
		if (angle < -Mathf.PI) angle = angle + 2*Mathf.PI;
		if (angle > Mathf.PI) angle = angle - 2*Mathf.PI;
		// The same curve as StartedWindowCarusel.getStartScale. Angles exactly on a branch
		// boundary keep the previous newScale.
		if (angle > 0 && angle < Mathf.PI/2) {
			newScale = -b/(k + 1/Mathf.Tan(angle));
		}
		else if (angle > Mathf.PI/2 && angle < Mathf.PI) {
			newScale = -b/(k - 1/Mathf.Tan(angle));
		}
		else if (angle > -Mathf.PI && angle < -Mathf.PI/2) {
			newScale = b/(k + 1/Mathf.Tan(angle));
		}
		else if (angle > -Mathf.PI/2 && angle < 0) {
			newScale = b/(k - 1/Mathf.Tan(angle));
		}

		newColor = banner.renderer.material.color;
		timeMoved = 0.00f;
		isAnimation = true;		
	}

	public void setAnimation(float time, 
	                         float nextAngle, 
	                         Vector3 nextPosition, 
	                         float nextScale, 
	                         Color nextColor)
	{
		// With time 0, as getNextTime gives hidden banners, the deltas become infinite or NaN.
		// They are never applied, because timeMoved is negative and the next Update snaps straight
		// to the target.
		timeMoved = time - Time.deltaTime;
		
		angle = nextAngle;
		newPosition = nextPosition;
		
		newScale = nextScale;
		newColor = nextColor;
		
		deltaScale = (newScale - transform.localScale.x)/time;
		deltaColor = (newColor - banner.renderer.material.color)/time;
		
		float distance = (nextPosition - transform.localPosition).magnitude;
		// A unit direction times the distance is the full offset, so dividing by time gives units
		// per second.
		deltaPosition = (nextPosition - transform.localPosition).normalized*distance/time;
		isAnimation = true;
		currentTime = 0;
	}
	
	void Update () 
	{
		if (isAnimation)
		{
			currentTime = currentTime + Time.deltaTime;
			if (currentTime < timeMoved)
			{
				transform.Translate(Time.deltaTime*deltaPosition);
				float scale = transform.localScale.x + deltaScale*Time.deltaTime;
				transform.localScale = new Vector3(scale, scale, 1.0f);
				
				banner.renderer.material.color = banner.renderer.material.color + deltaColor*Time.deltaTime;
				
			} else {
				
				// The final snap removes whatever drift per-frame stepping left behind.
				transform.localPosition = newPosition;
				transform.localScale = new Vector3(newScale, newScale, 1.0f);
				banner.renderer.material.color = newColor;
				isAnimation = false;			
			}
			
		}
	}
}

/*
 * Builds and plays a looping left-right animation clip from the object's current position. Each
 * call to StartMoving replaces any earlier clip, so calling it again restarts the motion from
 * wherever the object is.
 */
using UnityEngine;

public class LeftRightAnimatedArrow : MonoBehaviour
{
	public float offsetLeft = 50f;
	public float offsetRight = 50f;
	public float period = 2f;

    public void StartMoving()
	{
		Animation anim = this.SafeAnimation();
		AnimationClip oldClip = anim.GetClip("UpDown");
		if(oldClip)
			anim.RemoveClip(oldClip);
		// Example: x 100 with both offsets 50 eases from 50 to 150 over period/2 seconds, and
		// PingPong brings it back, so one full cycle takes period seconds.
		AnimationCurve curveX = AnimationCurve.EaseInOut(0, transform.position.x - offsetLeft, period * 0.5f, transform.position.x + offsetRight); 
		// Y and Z curves hold their values, keeping the motion horizontal.
		AnimationCurve curveY = AnimationCurve.EaseInOut(0, transform.position.y, period * 0.5f, transform.position.y); 
		AnimationCurve curveZ = AnimationCurve.EaseInOut(0, transform.position.z, period * 0.5f, transform.position.z); 
		AnimationClip clip = new AnimationClip();
		clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", curveX);
		clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", curveY);
		clip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", curveZ);
		clip.wrapMode = WrapMode.PingPong;
		anim.AddClip(clip, "UpDown");
		anim.wrapMode = WrapMode.PingPong;
		anim.Play("UpDown");
	}
}

/*
 * Builds and plays an up-and-down bob. StartMoving replaces any earlier UpDown clip with curves
 * that ease y from y - offsetDown to y + offsetUp over half the period, holding x and z, then
 * ping-pong back. With y = 100 and the defaults, the arrow runs from 50 to 150 and back every 2
 * seconds.
 */
using UnityEngine;

public class UpDownAnimatedArrow : MonoBehaviour 
{
	public float offsetUp = 50f;
	public float offsetDown = 50f;
	public float period = 2f;

	public void StartMoving()
	{
		Animation anim = this.SafeAnimation();

		AnimationClip clip = anim.GetClip("UpDown");
		if(clip)
		{
			anim.RemoveClip(clip);
		}

		AnimationCurve animationCurveX = AnimationCurve.EaseInOut(0f, transform.position.x, 	period * 0.5f,	transform.position.x);
		AnimationCurve animationCurveY = AnimationCurve.EaseInOut(0f, transform.position.y - offsetDown, 	period * 0.5f,	transform.position.y + offsetUp);
		AnimationCurve animationCurveZ = AnimationCurve.EaseInOut(0f, transform.position.z, 	period * 0.5f,	transform.position.z);

		AnimationClip newClip = new AnimationClip();
		newClip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", animationCurveX);
		newClip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", animationCurveY);
		newClip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", animationCurveZ);
		newClip.wrapMode = WrapMode.PingPong;

		anim.AddClip(newClip, "UpDown");
		anim.wrapMode = WrapMode.PingPong;
		anim.Play("UpDown");
	}
}

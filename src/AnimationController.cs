using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs small transform animations over the frames; made on first use if the scene holds none.
/// </summary>
public class AnimationController : MonoBehaviour
{
	private static AnimationController instance;

	public static AnimationController Instance
	{
		get
		{
			if (instance == null)
				instance = new GameObject("AnimationController").AddComponent<AnimationController>();
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Scales the object from "from" to "to" in the first half of the time and back in the second.
	/// </summary>
	public void PulseObject(Transform target, Vector3 from, Vector3 to, float time)
	{
		StartCoroutine(Pulse(target, from, to, time));
	}

	public void ScaleAndMoveTo(Transform target, Vector3 scale, Vector3 dest, float time, Action callback)
	{
		StartCoroutine(ScaleAndMove(target, scale, dest, time, callback));
	}

	private IEnumerator Pulse(Transform target, Vector3 from, Vector3 to, float time)
	{
		for (float t = 0f; t < time && target != null; t += Time.deltaTime)
		{
			float k = t < time / 2 ? t * 2 / time : 2 - t * 2 / time;
			target.localScale = Vector3.Lerp(from, to, k);
			yield return null;
		}
		if (target != null)
			target.localScale = from;
	}

	private IEnumerator ScaleAndMove(Transform target, Vector3 scale, Vector3 dest, float time, Action callback)
	{
		Vector3 startScale = target.localScale, startPos = target.position;
		for (float t = 0f; t < time; t += Time.deltaTime)
		{
			if (target == null)
				yield break;
			target.localScale = Vector3.Lerp(startScale, scale, t / time);
			target.position = Vector3.Lerp(startPos, dest, t / time);
			yield return null;
		}
		if (target == null)
			yield break;
		target.localScale = scale;
		target.position = dest;
		if (callback != null)
			callback();
	}
}

using System.Collections;
using UnityEngine;

/// <summary>
/// A particle effect that flies through the points of its MovingParticlesInfo, spending timePerPoint
/// seconds on each leg, and is removed at the last one.
/// </summary>
public class MovingParticles : MonoBehaviour
{
	public float timePerPoint = 0.2f;

	public void Setup(MovingParticlesInfo info)
	{
		StartCoroutine(Fly(new Vector3[] { info.point1, info.point2, info.point3, info.point4, info.point5 }));
	}

	private IEnumerator Fly(Vector3[] points)
	{
		transform.position = points[0];
		for (int i = 1; i < points.Length; i++)
		{
			Vector3 from = transform.position;
			for (float t = 0f; t < timePerPoint; t += Time.deltaTime)
			{
				transform.position = Vector3.Lerp(from, points[i], t / timePerPoint);
				yield return null;
			}
			transform.position = points[i];
		}
		Destroy(gameObject);
	}
}

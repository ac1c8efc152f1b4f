using UnityEngine;

/// <summary>
/// A path on the map (local points) that a monster walks round.
/// </summary>
public class Line : MonoBehaviour
{
	public Vector3[] points;
}

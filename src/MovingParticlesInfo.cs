using System;
using UnityEngine;

/// <summary>
/// The five points a moving particle effect passes through, in order.
/// </summary>
[Serializable]
public class MovingParticlesInfo
{
	public Vector3 point1;
	public Vector3 point2;
	public Vector3 point3;
	public Vector3 point4;
	public Vector3 point5;
}

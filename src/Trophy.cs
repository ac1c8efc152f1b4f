/*
 * Lets a scene object carry a TrophyType value for other code to read.
 */
using UnityEngine;

public class Trophy : MonoBehaviour
{
	public TrophyType trophyType;
}

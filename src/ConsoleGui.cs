using UnityEngine;

/// <summary>
/// The developer console on the scene object "Console"; it shows only while enabled.
/// </summary>
public class ConsoleGui : MonoBehaviour
{
}

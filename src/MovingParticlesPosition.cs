/*
 * Marker component; CollectionsPanel reads its transform position as a particle path point.
 */
using UnityEngine;

public class MovingParticlesPosition : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}

using UnityEngine;

/// <summary>
/// Something dropped in the scene that the player collects.
/// </summary>
public class LootObject : MonoBehaviour
{
	public virtual void CollectLoot()
	{
		Destroy(gameObject);
	}
}

using UnityEngine;

/// <summary>
/// Loads the prefabs of the Android builds; HD screens take the path's "HD" variant.
/// </summary>
public static class PrefabHolderAndroid
{
	public static GameObject getAndroidPrefab(string path, bool isHD)
	{
		return Resources.Load(isHD ? path + "HD" : path, typeof(GameObject)) as GameObject;
	}
}

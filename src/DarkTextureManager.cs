using UnityEngine;

/// <summary>
/// One dim overlay owned by a window.
/// </summary>
public class DarkTextureManager
{
	GameObject texture;

	public void createTexture(Vector3 position)
	{
		texture = Utility.CreateDarkTexture(position);
	}

	public void destroyTexture()
	{
		if (texture)
			Object.Destroy(texture);
	}
}

using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
	/// <summary>
	/// A friend as the game server keeps them (a PlayerData row).
	/// </summary>
	public class FriendData
	{
		private PlayerData data;

		public FriendData(PlayerData pData)
		{
			data = pData;
		}

		public string getDbId()
		{
			return data.getDbId();
		}

		public string getSmallId()
		{
			return data.getSmallId();
		}

		public string getFbId()
		{
			return data.getFbId();
		}

		public string getName()
		{
			return data.getName();
		}

		public int getLevel()
		{
			return data.getLevel();
		}

		public List<string> getWishlist()
		{
			return data.getWishList();
		}

		/// <summary>
		/// A new object with a sprite of the friend's avatar at that size; the caller parents and destroys it.
		/// </summary>
		public SpriteBase getAvatarSprite(int width, int height)
		{
			GameObject avatar = new GameObject("avatar_" + data.getSmallId());
			Sprite sprite = avatar.AddComponent<Sprite>();
			sprite.SetMaterial(new Material(Shader.Find("Sprite/Vertex Colored, Fast")));
			sprite.SetTexture((Texture2D)Resources.Load("Social/avatars/" + data.getAvatar(), typeof(Texture2D)));
			sprite.SetSize(width, height);
			return sprite;
		}
	}
}

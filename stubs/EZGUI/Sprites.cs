// Stand-in for the EZ GUI library: sprites (SpriteRoot, SpriteBase, PackedSprite, Sprite) and SpriteText
using UnityEngine;

public partial class SpriteRoot : MonoBehaviour
{
	public enum ANCHOR_METHOD
	{
	}

	public float width;
	public float height;
	public Rect uvRect;
	public Texture2D texture;
	public Material material;
	public bool hidden;

	/// <summary>
	/// Stores the size; EZ GUI also resizes the sprite's mesh.
	/// </summary>
	public void SetSize(float w, float h)
	{
		width = w;
		height = h;
	}

	public void SetUVs(Rect uv)
	{
		uvRect = uv;
	}

	public void SetTexture(Texture2D tex)
	{
		texture = tex;
	}

	public void SetMaterial(Material mat)
	{
		material = mat;
	}

	/// <summary>
	/// Only sets the flag; EZ GUI also stops drawing the sprite.
	/// </summary>
	public void Hide(bool tf)
	{
		hidden = tf;
	}
}

public partial class SpriteBase : SpriteRoot
{
}

public partial class AutoSpriteBase : SpriteBase
{
	public int stateIndex;

	public void SetState(int index)
	{
		stateIndex = index;
	}
}

public partial class PackedSprite : AutoSpriteBase
{
}

public partial class Sprite : SpriteBase
{
}

public partial class SpriteText : MonoBehaviour
{
	public enum Alignment_Type
	{
		Center
	}

	public enum Anchor_Pos
	{
		Lower_Center
	}

	public string text = "";
	public float characterSize = 1f;
	public float maxWidth;
	public Alignment_Type alignment;
	public Anchor_Pos anchor;
	public Color color = Color.white;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public Color Color
	{
		get { return color; }
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public void SetCharacterSize(float size)
	{
		characterSize = size;
	}
}

// Stand-in for the EZ GUI library: the shared interfaces, the value-changed delegate and the sprite data types
using UnityEngine;

public delegate void EZValueChangedDelegate(IUIObject obj);

public interface IUIObject
{
	object Data { get; set; }
	GameObject gameObject { get; }
	Transform transform { get; }
}

public interface IUIListObject : IUIObject
{
	int Index { get; set; }
}

public interface IEZDragDrop
{
}

public partial class CSpriteFrame
{
}

public partial class TextureAnim
{
}

/*
 * Global interfaces for UI and sprite plumbing: banner display, data-bound views, linked-list
 * nodes, panels with completion callbacks, radio buttons, sprite packing, animation and mesh
 * access, stock info, taps, containers, cameras and windows. ISpriteAggregator takes the path,
 * GUID and load delegates from Delegates.cs, and ISpriteAnimatable declares its own prev and next
 * links in the same shape as IEZLinkedListItem.
 */
using System;
using UnityEngine;

public interface IBannerShowManager
{
    int getStepShow();
    void showBanner();
}

public interface IDataView<T>
{
    void Init(T data);
    void ResetView();
}

/// <summary>
/// Each item holds its own prev and next links, so a list can link and unlink items without a
/// separate node object.
/// </summary>
public interface IEZLinkedListItem<T>
{
    T prev { get; set; }
    T next { get; set; }
}

public interface IGUIScriptSelector
{
    MonoBehaviour DrawScriptSelection(MonoBehaviour script, ref string method);
}

public interface IPanelController
{
    /// <summary>
    /// Show and Hide report completion through actionCompleted rather than a return value.
    /// </summary>
    void Show(Action actionCompleted);
    void Hide(Action actionCompleted);
    bool IsVisible { get; }
}

public interface IRadioButton
{
    bool Value { get; set; }
    /// <summary>
    /// The lowercase name property matches UnityEngine.Object.name, so a Unity object implementing
    /// this interface satisfies it through that inherited member.
    /// </summary>
    string name { get; set; }
}

public interface ISpriteAggregator
{
    void Aggregate(PathFromGUIDDelegate guid2Path, LoadAssetDelegate load, GUIDFromPathDelegate path2Guid);
    Texture2D[] SourceTextures { get; }
    CSpriteFrame[] SpriteFrames { get; }
    /// <summary>
    /// Returns the packed material and reports problems through errString, which the out modifier
    /// makes every implementation assign.
    /// </summary>
    Material GetPackedMaterial(out string errString);
    CSpriteFrame DefaultFrame { get; }
    void SetUVs(Rect uvs);
    /// <summary>
    /// gameObject matches the Component.gameObject property, so a MonoBehaviour implementing this
    /// interface satisfies it without extra code; the same holds for ISpritePackable.
    /// </summary>
    GameObject gameObject { get; }
    bool DoNotTrimImages { get; }
}

public interface ISpriteAnimatable
{
    bool StepAnim(float time);
    ISpriteAnimatable prev { get; set; }
    ISpriteAnimatable next { get; set; }
}

public interface ISpriteMesh
{
    SpriteRoot sprite { get; set; }
    Texture texture { get; }
    Material material { get; }
    Vector3[] vertices { get; }
    Vector2[] uvs { get; }
    Vector2[] uvs2 { get; }
    bool UseUV2 { get; set; }
    void Init();
    void UpdateVerts();
    void UpdateUVs();
    void UpdateColors(Color color);
    void Hide(bool tf);
    bool IsHidden();
}

public interface ISpritePackable
{
    GameObject gameObject { get; }
    TextureAnim[] States { get; set; }
    SpriteRoot.ANCHOR_METHOD Anchor { get; }
    Color Color { get; set; }
    bool SupportsArbitraryAnimations { get; }
}

public interface IStockController
{
    void ReadInfoAsync(bool showDialog);
    StockInfoBase GetInfo();
}

public interface ITapObject
{
    void click(Vector2 startPos, Vector2 endPos);
}

/// <summary>
/// Inherits both IEZDragDrop and IUIObject, so an implementer must meet those contracts as well as
/// managing children and subjects.
/// </summary>
public interface IUIContainer : IEZDragDrop, IUIObject
{
    void AddChild(GameObject go);
    void RemoveChild(GameObject go);
    void AddSubject(GameObject go);
    void RemoveSubject(GameObject go);
}

public interface IUseCamera
{
    void SetCamera();
    void SetCamera(Camera c);
    Camera RenderCamera { get; set; }
}

public interface IWindow
{
    void init();
    void show();
    void close();
}

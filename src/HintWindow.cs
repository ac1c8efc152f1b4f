/*
 * Popup that shows a title and a description. The static Show methods load the prefab once,
 * instantiate it at a computed or given position and call init. init fills the texts and binds the
 * child TapReceiver to Tap. Update counts the seconds since the instance started, and a tap closes
 * the window only when it hits the background and more than 0.2 seconds have passed.
 */
using UnityEngine;

public class HintWindow : MonoBehaviour
{
    #region const

    /// <summary>
    /// Transparent background image width.
    /// </summary>
    public const float HINT_WINDOW_WIDTH = 282.0f;

    /// <summary>
    /// Transparent background image height.
    /// </summary>
    public const float HINT_WINDOW_HEIGHT = 178.0f;

    #endregion
    #region refs

    public SpriteText itemName;
    public SpriteText itemDescription;

    #endregion
    #region private vars
    private float timer;

    #endregion

    #region static

	private static GameObject hintPrefab = null;

	/// <summary>
	/// Scale is set on the cached prefab asset once, at its first load: 1 on non-HD screens and 2
	/// on HD. Every later instance inherits it.
	/// </summary>
	private static GameObject CreateActiveHint(Vector3 position)
	{
		if (!hintPrefab)
		{
			hintPrefab = Resources.Load("Dialogs/Common/Static/HintWindow", typeof(GameObject)) as GameObject;
			if(!DeviceManager.isScreenHD())
			{
				hintPrefab.transform.localScale = Vector3.one;	
			}
			else
			{
				hintPrefab.transform.localScale = Vector3.one * 2.0f;	
			}
		}
		
		return Instantiate(hintPrefab, position, Quaternion.identity) as GameObject;
	}

	/// <summary>
	/// Converts a screen tap to world space through the main camera. It then shifts y up by 124.6
	/// and fixes z at -50.
	/// </summary>
	private static Vector3 TapPosition2WorldPosition(Vector3 tapPosition)
	{	
		Vector3 _position = Camera.main.ScreenToWorldPoint(tapPosition);
		float _xPos = _position.x;
		float _yPos = _position.y + 124.6f;
		float _zPos = -50;
		return new Vector3(_xPos, _yPos, _zPos);
	}
	
	public static void Show(InventoryObjectInfo inventoryObjectInfo, Vector3 tapPosition)
	{
        Vector3 position = TapPosition2WorldPosition(tapPosition);
        GameObject inst = CreateActiveHint(position);
        inst.GetComponent<HintWindow>().init(inventoryObjectInfo);
	}

    /// <summary>
    /// Keeps the given x and y but forces z to -50. ShowInExactPosition uses the position
    /// unchanged.
    /// </summary>
    public static void Show(string title, string message, Vector3 position)
    {
        position = new Vector3(position.x, position.y, -50);
        GameObject inst = CreateActiveHint(position);
        inst.GetComponent<HintWindow>().init(title, message);
    }

    public static void ShowInExactPosition(string title, string message, Vector3 position)
    {

        GameObject inst = CreateActiveHint(position);
        inst.GetComponent<HintWindow>().init(title, message);
    }

    public void init(string title, string message)
    {
        gameObject.GetComponentInChildren<TapReceiver>().tapAction = Tap;
        itemName.Text = title;
        itemDescription.Text = message;
        Debug.Log("init 1");
    }

    public void init(InventoryObjectInfo info)
    {        
        Debug.Log("init 2");
        gameObject.GetComponentInChildren<TapReceiver>().tapAction = Tap;
        itemName.Text = info.getNameLoc();
        
        // The description depends on the item type. Items get a fixed English text. An unknown
        // type logs an error and leaves the description text as it was.
        switch (info.ObjectType)
        {
            case InventoryObjectType.Bonuses:
                itemDescription.Text = info.getBonusDescriptionLoc();
                break;
            case InventoryObjectType.ConsumableItems:
                itemDescription.Text = info.getConsumableDescriptionLoc();
                break;
            case InventoryObjectType.Items:
                itemDescription.Text = "On items unknown description";
                break;
            case InventoryObjectType.Tools:
                itemDescription.Text = info.getToolDescriptionLoc();
                break;
            default:
                Debug.LogError("HintWindow.init(): Unknow type of object!");
                break;
        }
    }
    #endregion
    #region unity

    public void Tap(Vector2 pos)
    {
        // Compares the hit object's name with "HintWindowBackground"; taps on other parts don't
        // close the window.
        if (Utility.MCObjName(pos) == "HintWindowBackground" && timer > 0.2f)
        {
            Destroy(gameObject);
        }
    }

    private void Update()
    {
        timer += Time.deltaTime;
    }
	
    #endregion
}

/*
 * Pans the main-room map under a one-finger drag. On each frame with a moving touch, the touch
 * delta is scaled and added to this object's position, which is then clamped to the map range.
 * Panning is skipped while a tutorial or tree update is running, or while a dialog, the tools
 * dialog or the bank is shown. It is also skipped when the touch lies outside the world-space box.
 * Instance finds the scene's MoveMap and caches it.
 */
using UnityEngine;



public class MoveMap : MonoBehaviour
{
    /// <summary>
    /// World-space box the touch point must lie in for a drag to count; it is separate from the
    /// clamp range below.
    /// </summary>
    private float xmin = -406;
    private float xmax = 486;
    private float ymin = -353;
    private float ymax = 285;

    /// <summary>
    /// Range that the object's own position is clamped to after each move.
    /// </summary>
    private float mapXMin = -160f;
    private float mapXMax = 160f;
    private float mapYMin = -337f;
    private float mapYMax = 345f;
    private float minMouseMoveDistance = 1.0f;
    private Vector2 startMouseMovePosition = Vector2.zero;
    private Vector2 endMouseMovePosition = Vector2.zero;
    private bool mouseMoveStarted = false;

    public void SetDefaultPosition()
    {
        // The origin lies inside the clamp range, so no clamp is needed here.
        this.transform.position = Vector3.zero;
    }

    void Update()
    {
        if (!TutorialController.TutorialEnabled() && !TreeUpdateController.updTree)
        {
            if (Input.touchCount > 0)
            {
                // Only the first touch is read; any other fingers are ignored.
                Touch touch = Input.touches[0];
                if (touch.phase == TouchPhase.Moved)
                {
                    Vector3 touchPoint = Camera.main.ScreenToWorldPoint(touch.position);
                    if ((touchPoint.x >= xmin && touchPoint.x <= xmax && touchPoint.y >= ymin && touchPoint.y <= ymax) 
                        && !Utility.ExistActiveDialog && !Utility.ExistModalDialog 
                        && !Utility.ToolsDialogVisible && !BankController.GetSingleton().IsVisible
                        )
                    {
						
                        Vector3 moveVector = new Vector3(touch.deltaPosition.x, touch.deltaPosition.y, 0);
						
                        // The delta is in screen pixels. The factor is 8 on HD and 4 otherwise, so
                        // a delta of (3, -2) moves the map by (24, -16) on HD.
                        if (DeviceManager.isScreenHD())
                        {
                            moveVector *= 8.0f; 
                        }
                        else
                        {
                            moveVector *= 4.0f;  
                        }

                        Vector3 newPos = this.transform.position + moveVector;
                        newPos = ClampVectorToMapSize(newPos);
                        this.transform.position = newPos;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clamps x and y separately and keeps z; for example, (200, -400, 5) becomes (160, -337, 5).
    /// </summary>
    private Vector3 ClampVectorToMapSize(Vector3 pos)
    {
        float newX = 0;
        float newY = 0;
        float newZ = 0;
        if (pos.x < mapXMin)
        {
            newX = mapXMin;
        }
        else if (pos.x > mapXMax)
        {
            newX = mapXMax;
        }
        else
        {
            newX = pos.x;
        }

        if (pos.y < mapYMin)
        {
            newY = mapYMin;
        }
        else if (pos.y > mapYMax)
        {
            newY = mapYMax;
        }
        else
        {
            newY = pos.y;
        }

        newZ = pos.z;

        return new Vector3(newX, newY, newZ);
    }

    #region Singleton

    private static MoveMap _inst;

    public static MoveMap Instance
    {
        get
        {
            // Unity's object test is also false for a destroyed MoveMap, so a new lookup runs
            // after the scene changes.
            if (!_inst)
            {
                _inst = GS.FindObj<MoveMap>();
            }

            return _inst;
        }
    }

    #endregion
}

/*
 * Shows a hint with the parent collectable's localized name when this object is tapped and no
 * modal dialog is open.
 */
using UnityEngine;

public class CollectionItemInfoHandler : MonoBehaviour
{
	private TapReceiver mTapReceiver;

	private void OnEnable()
	{
		mTapReceiver = GetComponent<TapReceiver>();
		mTapReceiver.SetTapHandler(new TapAction(TapHandler));
	}
	
	private void TapHandler(Vector2 pos)
	{
		if (Utility.MCObjName(pos) == name && !Utility.ExistModalDialog)
		{
			CollectableObject collectable = transform.parent.GetComponent<CollectableObject>();
		
			if (collectable)
			{
				InventoryObjectInfo info = collectable.GetObjectInfo();
			
				if (info != null)
				{
					float x      = transform.position.x;
					float width  = GetComponent<SpriteBase>().width;
					// Lifts the hint by half of hint height plus sprite width; e.g. height 100 and
					// width 60 put it 80 units above the object.
					float y      = transform.position.y + (HintWindow.HINT_WINDOW_HEIGHT + width) * 0.5f;
					float z      = - 50;
				
					Vector3 hintPos = new Vector3(x, y, z);
			
					HintWindow.Show(info.getNameLoc(), string.Empty, hintPos);
				}
			}
		}
	}
}

using UnityEngine;


/// <summary>
///  tracks horizontal drag distance of the mouse or touch in the tap area
/// </summary>
public class TapManager : MonoBehaviour
{
	private BoxCollider col;
	private bool touchStarted;
	private Vector2 touchStartPos;
	private Vector2 touchEndPos;
	private float dist;
	private float step_slider = 3f;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		updateTap ();
		
		
	}

	public float getDist(){
		return dist;
	}

	public bool getTap(){
		return touchStarted;
	}

	private void updateTap(){
		if (IsInTapArea(Input.mousePosition)) {
			if(Input.GetMouseButton(0)){
				if(touchStarted){
					update_tap();
				}else{
					startTap();
				}
			}
			if(Input.GetMouseButtonUp(0)){
					endTap();
				}
		}else{
			// Leaving the area ends the drag and resets dist to zero.
			endTap();
		}
	}


		/// <summary>
		/// Определяет, находится ли позиция в области касания
		/// </summary>
		private bool IsInTapArea (Vector2 pos)
		{	
			// Integer division; on 1920x1080 the area is x in (768, 1920) and y in (360, 1080),
			// edges excluded.
			if (pos.y < Screen.height &&
			    pos.y > Screen.height / 3 &&
			    pos.x < Screen.width &&
			    pos.x > 2 * Screen.width/5) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// смещение касания по X с прошлого кадра
		/// </summary>
		void update_tap ()
		{
		touchEndPos = Input.mousePosition;
				// The start position moves every frame, so dist is the per-frame X delta, not the
				// total drag.
				float distX = touchEndPos.x - touchStartPos.x;
				dist = distX;
				touchStartPos = touchEndPos;
		}

		/// <summary>
		/// начало касания
		/// </summary>
		void startTap ()
		{
			touchStarted = true;
			touchStartPos = Input.mousePosition;
		}

		/// <summary>
		/// закончили касание
		/// </summary>
		void endTap ()
		{
			touchStarted = false;
			dist = 0f;
		}
}

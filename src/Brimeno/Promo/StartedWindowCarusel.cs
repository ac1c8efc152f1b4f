/*
 * Shows banners on a horizontal ring that the left and right buttons turn one step at a time, and
 * that a drag from the tap manager turns freely. Each banner's MovedBanner does its own tweening;
 * this class only tells it where to go. carusel keeps the banners in ring order, with index 2 as
 * the front one. caruselPos holds the fixed slot for each index. A step turn sends banners one by
 * one into the slot of their neighbouring index, then rotates the list by one so index 2 is the
 * new front. Meanwhile the description text slides out and the next one slides in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Brimeno.Promo
{
	public class StartedWindowCarusel : MonoBehaviour {
		private GameObject caruselContainer;
		public  UIButton playButton;
		public  UIButton leftButton;
		public  UIButton rightButton;
		public  SpriteText mainText;
		public  SpriteText upperText;
		public  SpriteText playButtonText;
		public  SpriteText promoGameText;

		
		/// <summary>
		/// With 5, the centre index (5-1)/2 is 2. That is the index getStartAngle puts at the front
		/// and the index the class reads as the front banner.
		/// </summary>
		public	int	caruselVisibleElements = 5;
		
		List<GameObject> carusel;
		public float angle = 1f;
		public float radius = 300f;

		private struct paramsPos
		{
			public Vector3 position;
			public Vector3 scale;
			public Color  color;
			public float angle;
			
			public paramsPos(float _angle, Vector3 _position, Vector3 _scale, Color _color)
			{
				angle = _angle;
				position = _position;
				scale  = _scale;
				color = _color;
			}

		}

		/// <summary>
		/// Slot per list index, computed once in createCarusel. Banners move between slots while
		/// the list itself is rotated.
		/// </summary>
		Dictionary<int, paramsPos>  caruselPos;
		
		//animation parameters
		public Vector3 centerPosition;
		/// <summary>
		/// currentIndex is the next banner a step turn will send. finishIndex is where that cursor
		/// stops.
		/// </summary>
		int currentIndex;
		int finishIndex;
		int direction;
		bool isAnimation;
		float time;
		float timePause;
		/// <summary>
		/// Drag amount read from the tap manager. It is treated as degrees of ring rotation.
		/// </summary>
		float dist;

		//description parameters
		string nextDescription;
		/// <summary>
		/// 0 while waiting to slide out the old text, 1 while waiting to bring in the new one, 2
		/// once swapped, -1 when done.
		/// </summary>
		int  stateDescription;
		bool isAnimationDescription;
		float timeAction;
		float descTime;

		//carusel move param
		Vector3 newPosition;
		/// <summary>
		/// Target slot values filled by setStepCaruselParameter and passed to the next banner sent.
		/// </summary>
		float newScale;
		Color newColor;
		float newAngle;

		public float timePauseStep;
		public float timeMovedStep;

		/// <summary>
		/// Set while dragging. It shortens description timings and removes pauses until the step
		/// turn finishes.
		/// </summary>
		public bool forceMode;
		
		
		void Update()
		{
			// Drags are read only between step turns, so a running turn finishes before input
			// moves the ring again.
			if (!isAnimation)
			{
				updateSlider();
			}
			else {
				updateStepCaruselAnimation();
			}
			
			if (isAnimationDescription)
			{
				updateDescriptionAnimation();
			}		
		}
		
		public void Init()
		{
			createCarusel();
			
			playButton.SetValueChangedDelegate(onButton);
			leftButton.SetValueChangedDelegate(onButtonLeft);
			rightButton.SetValueChangedDelegate(onButtonRight);
			
			string lang = "en";
			if (lang == "ru") {
				mainText.Text = "Таинственный замок";
				upperText.Text = "Попробуйте другие наши игры:";
				playButtonText.Text = "Играть";
			} else {
				mainText.Text = "Castle Secrets: Hidden Objects";
				upperText.Text = "Try our other games:";
				playButtonText.Text = "Play Now";
				
				promoGameText.Text = carusel[2].GetComponent<BannerObject>().getDescription();
				carusel[2].GetComponent<BannerObject>().setBannerActive(true);
				
			}
			currentIndex = 0;
			
		}
		
		/// <summary>
		/// Builds the carousel again from the banners now in the data, with the front banner's
		/// description, none when there is no front banner. A turn under way ends on that text.
		/// </summary>
		public void Refresh()
		{
			// The banner objects are parented under the container, so they are destroyed with it.
			Destroy(caruselContainer);
			isAnimation = false;
			createCarusel();
			nextDescription = promoGameText.Text = carusel.Count > 2 ? carusel[2].GetComponent<BannerObject>().getDescription() : "";
			if (carusel.Count > 2)
				carusel[2].GetComponent<BannerObject>().setBannerActive(true);
			currentIndex = 0;
		}
		
		private void createCarusel()
		{			
			carusel = new List<GameObject>();
			caruselContainer = new GameObject("Carusel");
			caruselContainer.transform.parent = gameObject.transform;
			
			caruselContainer.transform.position = centerPosition;
			// Each clone is parented right after it is added. Index i matches data banner i until
			// the first rotation.
			for(int i = 0; i < PromoBannerController.getInstance().Data.getCountBanners(); i++)
			{
				addCaruselItem(PromoBannerController.getInstance().Data.getBanner(i));
				carusel[i].transform.parent = caruselContainer.transform;			
			}
			
			// Slots are computed after all banners exist, because the angle step divides by
			// carusel.Count.
			InitStartParams();
			setStartParams();
		}
		
		private void addCaruselItem(IBannerItem item)
		{			
			GameObject prefab = (GameObject)Resources.Load("Cross/Promotion/Prefabs/BannerObject" , typeof(GameObject));

			// The banner is set on the prefab asset before Instantiate clones it.
			prefab.GetComponent<BannerObject>().Init(item, BannerData.MODE_1x);
			
			if(prefab != null)
			{
				carusel.Add((GameObject)Instantiate(prefab));
			}
		}
		
		private void InitStartParams()
		{
			caruselPos = new Dictionary<int, paramsPos>();
			for (int i = 0; i < carusel.Count; i++) 
			{
				paramsPos pos = new paramsPos(getStartAngle(i), getStartPosition(i), new Vector3(getStartScale(i), getStartScale(i), 1.0f), new Color(0.5f, 0.5f, 0.5f, getStartAlpha(i)));
				caruselPos.Add(i, pos);
			}
		}
		
		private void setStartParams()
		{		
			for (int i = 0; i < carusel.Count; i++) 
			{
				carusel[i].GetComponent<MovedBanner>().init(caruselPos[i].angle, caruselPos[i].position, caruselPos[i].scale, caruselPos[i].color);
			}
		}
		
		private void onButton(IUIObject btn)
		{
			BannerUtility.setDownloaderNext();
			MainRoomLoader.setLanguage();
			Application.LoadLevel(PromoBannerController.getInstance().next_room_name);
		}
		
		private void onButtonLeft(IUIObject btn)
		{
			if (!isAnimation) {

				carusel[2].GetComponent<BannerObject>().setBannerActive(false);

				// Left turns with direction 1 and right with -1. Both are ignored while a turn
				// runs.
				startAnimation(1); 
			}

		}
		
		private void onButtonRight(IUIObject btn)
		{
			if (!isAnimation)
			{
				carusel[2].GetComponent<BannerObject>().setBannerActive(false);

				startAnimation(-1); 
			}
		}
		
		private void updateSlider()
		{
			
			bool tap = CrossCore.getInstance().getTapManager().getTap();
			if (!tap)
			{
				// After release, dist decays by 10% each frame. For example, 8 drops to about 0.97
				// after 20 frames, and at that point the ring snaps.
				dist = dist*0.9f;
			}
			else 
			{
				dist = CrossCore.getInstance().getTapManager().getDist()/2f;
			}
			// dist is exactly 0 only after endSlidingCaruselAnimation resets it. This keeps the
			// snap from repeating every frame.
			if (dist == 0) return;
			
			// While held, a value within 1 neither turns the ring nor snaps it.
			if (Mathf.Abs(dist) > 1)
			{
				updateSlidingCaruselAnimation(dist);
			}
			else if (!tap)
			{  
				endSlidingCaruselAnimation();
			}
		}

		private void updateSlidingCaruselAnimation(float dir)
		{
			carusel[2].GetComponent<BannerObject>().setBannerActive(false);

			forceMode = true;

			if (dir < 0) 
			{
				direction = -1;
			}
			else {
				direction = 1;
			}
			
			// Every banner is rotated about the ring centre by the same angle, converted from
			// degrees by getDelta.
			float delta = getDelta(dir);
			
			float sinDelta = Mathf.Sin (delta);
			float cosDelta = Mathf.Cos (delta);
			
			for (int i = 0; i < carusel.Count; i++)
			{
				carusel[i].GetComponent<MovedBanner>().setDelta(delta, sinDelta, cosDelta);
			}
		}
		
		private void endSlidingCaruselAnimation()
		{
			//find distantion for new 1st element
			float movedAngle = (carusel[2].GetComponent<MovedBanner>().angle - caruselPos[2].angle)/(Mathf.PI*2)*carusel.Count;
			
			//correct movedAngle; 
			if (direction < 0) {
				// movedAngle counts the slots the front banner has passed: its angle change over
				// 2PI, times Count. With 8 banners, a PI/2 turn gives 2. A drag with direction -1
				// wraps positive counts down by Count, and the truncated size rotates the list
				// toward its end.
				if (movedAngle > 0)
					movedAngle = movedAngle - carusel.Count;
				rightListCarusel(Mathf.Abs((int)movedAngle));
			}
			else {
				// With direction 1, negative counts wrap up by Count, and the truncated value
				// rotates the list toward its start.
				if (movedAngle < 0) 
					movedAngle = movedAngle + carusel.Count;
				leftListCarusel((int)movedAngle);
			}

			dist = 0; 
			
			// A regular step turn opposite to the drag then sends every banner to a fixed slot,
			// and the list rotates once more.
			startAnimation(-direction);
		}
		
		private void startAnimation(int step)
		{
			// direction must be set first, because setCurrentIndex and the description both read
			// it.
			direction = step;
			setCurrentIndex();
			
			startDescriptionAnimation();
			startStepAnimationCarusel();			
		}
		
		//start/update animation description
		private void startDescriptionAnimation()
		{
			if (forceMode) {
				timeAction = timePauseStep*0.3f;
			} else {
				timeAction = timePauseStep;
			}
			stateDescription = 0;
			
			isAnimationDescription = true;
			descTime = 0;
			
			// carusel[2 + direction] becomes index 2 after finishStepAnimation rotates the list,
			// so this is the next front banner's text.
			nextDescription =  carusel[2 + direction].GetComponent<BannerObject>().getDescription(); 
		}
		
		
		private void updateDescriptionAnimation()
		{
			descTime = descTime + Time.deltaTime;
			if (descTime > timeAction)
			{
				// StartCoroutine runs the coroutine up to its first yield at once, so it sees
				// stateDescription before this update changes it. The first call slides the old
				// text out. The second swaps in nextDescription and slides it in.
				StartCoroutine(cor_updateDescription());
				descTime = 0;
				if (stateDescription == 0)
				{
					stateDescription = 1;
					
					if (forceMode) {
						timeAction = 0.9f*timePauseStep;
					} else {
						timeAction = 3f*timePauseStep;
					}
					
				}
				else 
				{
					isAnimationDescription = false;
					stateDescription = -1;
					timeAction = 100;
				}
			}
		}
		
		//dispatcher of description changed
		private IEnumerator cor_updateDescription()
		{
			if (stateDescription == 1)
			{
				stateDescription = 2;
				promoGameText.Text =nextDescription;	
				Vector3 pos = promoGameText.gameObject.transform.localPosition;
				// The new text starts 100 above the original spot, and the slide down 100 brings
				// it back: -100, +200, -100 is a net 0.
				pos.y = pos.y + 200;
				promoGameText.gameObject.transform.localPosition = pos;
			}		
			Vector3 newPos;
			
			newPos = promoGameText.gameObject.transform.localPosition;
			newPos.y = newPos.y - 100;

			
			float moveTime = timeMovedStep;
			if (forceMode) {
				moveTime = moveTime*0.3f;
			}

			promoGameText.gameObject.GetComponent<MovedBanner>().setAnimation(moveTime,
			                                                                  0, newPos, 1f,
			                                                                  new Color(1f, 1f, 1f, 1.0f - promoGameText.gameObject.renderer.material.color.a));
			yield return new WaitForSeconds(0f);
		}
		
		//start/update animation movment
		private void startStepAnimationCarusel()
		{
			timePause = 0;
			// Index of the slot the item at currentIndex moves to, wrapped so it stays
			// in range.
			int defaultIndex = (currentIndex - direction) % carusel.Count;
			// C# % keeps the sign. For example, with 8 banners, direction 1 and currentIndex 0
			// give -1 % 8 = -1, which wraps to 7.
			if (defaultIndex < 0)
				defaultIndex = defaultIndex + carusel.Count;

			setStepCaruselParameter(defaultIndex);
			isAnimation = true;
		}
		
		
		private void updateStepCaruselAnimation()
		{
			time = time + Time.deltaTime;
			// One banner is sent each time timePause runs out.
			if (time > timePause)
			{
				StartCoroutine(cor_updateStepAnimation());
				time = 0;

				// Banners from index caruselVisibleElements+1 up to Count-2 go with no pause after
				// them and, through getNextTime, a zero-length tween.
				if ((currentIndex <= caruselVisibleElements) || (currentIndex >= carusel.Count - 1))
				{
					timePause = timePauseStep;
				}
				else { 
					timePause = 0;
				}

				if (forceMode) timePause = 0;
			}
		}
		
		//dispatcher of icon changed
		private IEnumerator cor_updateStepAnimation()
		{
			// The banner takes the slot prepared on the previous call. Then the slot at its own
			// index is prepared for the next banner, so each banner moves into its neighbour's
			// slot.
			carusel[currentIndex].GetComponent<MovedBanner>().setAnimation(getNextTime(currentIndex), newAngle, newPosition, newScale, newColor);
			setStepCaruselParameter(currentIndex);
			
			currentIndex = currentIndex + direction;
			// Only the low end wraps. The cursor stops on finishIndex, so each banner is sent
			// once.
			if (currentIndex < 0) currentIndex = currentIndex + carusel.Count;
			
			if (currentIndex == finishIndex)
			{
				finishStepAnimation();
			}
			yield return new WaitForSeconds(0f);
		}
		
		private void finishStepAnimation()
		{
			if (direction > 0)
			{
				// Moves entry 0 to the end, so old index 3 becomes the front at 2. The other
				// branch does the reverse.
				rightListCarusel(1);
			}
			else {
				leftListCarusel(1);
			}
			
			forceMode = false;
			
			isAnimation = false;
			
			carusel[2].GetComponent<BannerObject>().setBannerActive(true);
		}
		
		private void rightListCarusel(int step)
		{
			for (int i = 0; i < step; i++)
			{
				GameObject temp = carusel[0];
				carusel.Add(temp);
				carusel.RemoveAt(0);
			}
		}
		
		private void leftListCarusel(int step)
		{
			for (int i = 0; i < step; i++)
			{
				GameObject temp = carusel[carusel.Count - 1];
				carusel.Insert(0, temp);
				carusel.RemoveAt(carusel.Count - 1);
			}
		}

		private void setStepCaruselParameter(int index)
		{
			newPosition = caruselPos[index].position;
			newScale = caruselPos[index].scale.x;
			newColor = caruselPos[index].color;
			newAngle = caruselPos[index].angle;
		}
		
		private void setCurrentIndex()
		{
			// Direction 1 walks from 0 up to Count. Direction -1 starts at
			// caruselVisibleElements-1 and walks down, wrapping, until it returns there.
			if (direction > 0)	
			{
				currentIndex =  0;
				finishIndex = carusel.Count;
			}
			else {
				currentIndex = caruselVisibleElements - 1;
				finishIndex = caruselVisibleElements - 1;
			}
		}
		
		
		private float getStartAngle(int index)
		{
			// Integer division makes the offset 2, so index 2 sits at -PI/2, the point
			// (0,0,-radius). With 8 banners, index 3 sits at -PI/4.
			return ((index - (caruselVisibleElements - 1)/2)*2*Mathf.PI)/carusel.Count - Mathf.PI/2;
		}
		
		private Vector3	getStartPosition(int index)
		{
			float angle = getStartAngle(index);
			return new Vector3(Mathf.Cos(angle)*radius, 0.0f, Mathf.Sin (angle)*radius);
		}
		
		private float getStartScale(int index)
		{
			float angle = getStartAngle(index);
			// Wraps the angle into [-PI, PI] as MovedBanner does, so one of the ranges below takes it.
			if (angle < -Mathf.PI) angle = angle + 2*Mathf.PI;
			if (angle > Mathf.PI) angle = angle - 2*Mathf.PI;
			//scale parameters
			float k = 3.5f;
			float b = 3.5f;
			float newScale = 0.0f;
			
			// At the front, -PI/2, the 1/tan term is about 0, so the scale is 3.5/3.5 = 1. At
			// -PI/4 it is 3.5/4.5, about 0.78. Angles between 0 and PI give negative scales, for
			// example -0.78 at PI/4.
			if (angle > 0 && angle < Mathf.PI/2) {
				newScale = -b/(k + 1/Mathf.Tan (angle));	
			}
			else if (angle > Mathf.PI/2 && angle < Mathf.PI) 
			{
				newScale = -b/(k - 1/Mathf.Tan (angle));	
			}
			else if (angle >= -Mathf.PI && angle < -Mathf.PI/2) 
			{
				newScale = b/(k + 1/Mathf.Tan (angle));	
			}
			else if (angle >= -Mathf.PI/2 && angle < 0) 
			{
				newScale = b/(k - 1/Mathf.Tan (angle));	
			}
			return newScale;
		}
		
		private float getStartAlpha(int index)
		{
			return 1.0f;
		}
		
		private float getDelta(float dir)
		{
			// Degrees to radians, so 90 gives PI/2.
			return dir/360*2*Mathf.PI;
		}
		
		private float getNextTime(int index)
		{
			// Hidden banners between the visible range and the last index jump to their slot with
			// a zero-length move.
			if (index > caruselVisibleElements && index < carusel.Count - 1)
				return 0;
			else return timeMovedStep;
		}
	}
}

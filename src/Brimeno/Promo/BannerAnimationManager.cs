/*
 * Slides one small promo banner a fixed distance along a direction, into a show position and back
 * out, in response to requests made through changeBannerState. A request is acted on in the next
 * Update. Init must run first: it sets the start point one leg behind show_position, a speed that
 * makes one leg last the controller's move time, and a Normal or HD prefab chosen by screen type.
 * A create request instantiates the banner and slides it in. A destroy request deactivates it and
 * slides it back. At the end of each leg the banner snaps to its target and direction reverses.
 */
using UnityEngine;

namespace Brimeno.Promo
{
	public class BannerAnimationManager : MonoBehaviour {
		
		public GameObject SmallBanner;
		GameObject bannerPrefab;
		
		public enum STATE
		{
			SLEEP = 0,
			CREATE_SMALL_BANNER,
			DESTROY_SMALL_BANNER
		};
		
		//postion parameters
		public float distanse;
		public Vector3 direction;
		public Vector3 show_position;
		
		//speed params
		public float speed_move;
		
		//banner params
		public Vector3 next_position;
		IBannerItem current_banner;
		public string current_banner_name;
		
		//flow parameters
		public float current_distance;
		public STATE state;
		bool isMoving;
		
		public void Init(float start_distanse, Vector3 start_direction, Vector3 start_show_position)
		{
			distanse = start_distanse;
			direction = start_direction;
			show_position = start_show_position;
			
			// The start point is one full leg behind the show position. For example, show (0,0,0),
			// direction (1,0,0) and distanse 200 give (-200,0,0).
			next_position = show_position - distanse*direction;
			current_distance = 0;
			
			// Units per second, so that covering distanse takes exactly the controller's move
			// time.
			speed_move = distanse/PromoBannerController.getInstance().getTimeMoved();
			
			state = STATE.SLEEP;
			
			if (!DeviceManager.isScreenHD())
			{
				bannerPrefab = (GameObject)Resources.Load("Cross/Promotion/Prefabs/Normal/SmallBanner" , typeof(GameObject));
			}
			else {
				bannerPrefab = (GameObject)Resources.Load("Cross/Promotion/Prefabs/HD/SmallBanner" , typeof(GameObject));	
			}
		}
		
		void Update()
		{
			updateState();
			// Until the first create request there is no banner, so there is nothing to move.
			if (SmallBanner != null)
				updateMove();
		}
		
		private void updateState()
		{
			// Each request runs once and then falls back to SLEEP, so a state written by
			// changeBannerState takes effect at most one frame later.
			switch (state) 
			{
			case STATE.CREATE_SMALL_BANNER:
				createSmallBanner();
				state = STATE.SLEEP;
				break;
			case STATE.DESTROY_SMALL_BANNER:
				destroySmallBanner();
				state = STATE.SLEEP;
				break;
			case STATE.SLEEP:
				break;
			}
		}
		
		private void updateMove()
		{
			if (isMoving)
			{
				if (current_distance < distanse)
				{
					// Only the x and y of direction are used. The same step length is added to
					// current_distance, which tells when the leg is over.
					SmallBanner.transform.Translate(new Vector3(Time.deltaTime*speed_move*direction.x, Time.deltaTime*speed_move*direction.y));
					current_distance = current_distance + Time.deltaTime*speed_move;
				}
				else {
					
					// Snapping removes the overshoot from the last step. Flipping direction makes
					// the next leg retrace this one.
					SmallBanner.transform.localPosition = new Vector3(next_position.x, next_position.y, next_position.z);
					SmallBanner.GetComponent<BannerObject>().setBannerActive(true);
					direction = direction*(-1);
					current_distance = 0;
					
					isMoving = false;
					
				}
			}
		}
		
		private void createSmallBanner()
		{
			if (SmallBanner != null)
			{
				Object.Destroy(SmallBanner);
			}
			
			// Init is applied to the prefab asset before cloning, so the clone carries
			// current_banner.
			bannerPrefab.GetComponent<BannerObject>().Init(current_banner, BannerData.MODE_NONE);
			
			SmallBanner = Instantiate(bannerPrefab) as GameObject;
			SmallBanner.transform.localPosition = new Vector3(next_position.x, next_position.y, next_position.z);
			SmallBanner.transform.parent = gameObject.transform;
			
			// Advances the target by one leg. On the first leg, start + distanse*direction equals
			// show_position.
			next_position = next_position + direction*distanse;
			
			isMoving = true;
		}
		
		private void destroySmallBanner()
		{
			SmallBanner.GetComponent<BannerObject>().setBannerActive(false);
			// The finished leg already reversed direction, so this target lies one leg back out
			// and the banner slides back the way it came.
			next_position = next_position + direction*distanse;
			
			isMoving = true;
		}
		
		/// <summary>
		/// Only records the request. A second call before the next frame replaces the first.
		/// </summary>
		public void changeBannerState(STATE state, IBannerItem banner)
		{
			this.state = state;
			current_banner = banner;
		}
	}
}

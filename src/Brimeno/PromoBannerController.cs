/*
 * Drives the promo banners for the running game: it holds the banner data, gets images downloaded
 * or local, shows full-screen banners on request and rotates a small overlay banner on a timer.
 * Start keeps the object across scene loads, stores it as the static instance and adds a
 * BannerData component. completeInitData then either adds a BannerDownloaderManager or goes
 * straight to completeDownload. Once no animation object exists, Update waits for a listed level
 * with the tutorial off, creates a BannerAnimationManager and alternates hide and show phases
 * timed by each banner's M and Z intervals. Clicks remove banners, and when the list is empty the
 * object destroys itself.
 */
using UnityEngine;
using System.Collections;
using Brimeno;
using Brimeno.Promo;
using System.Collections.Generic;

namespace Brimeno
{
    public class PromoBannerController : MonoBehaviour, IBannerShowManager {

        private BannerDownloaderManager downloaderManager;
        public GameObject startWindow;
        private GameObject animationManagerObject;
        private Brimeno.Promo.BannerAnimationManager animationManager;

        private BannerData bannerData;

        public bool isSaveLocalInMemory = false;

        public STATE state = STATE.SLEEP;

        /// <summary>
        /// Set in Start, so getInstance returns null until the first Start has run; a later
        /// instance replaces it.
        /// </summary>
        private static PromoBannerController Instance = null;

        public int current_banner_big_id = 0;
        public int current_banner_small_id = 0;

        public int current_time_show_small = 0;
        public int current_time_hide_small = 0;

        public bool checkHide = false;
        public float time = 0;

        public int current_destroy_banner = 0;

        public string next_room_name = "MainScene";

        /// <summary>
        /// Seconds added to both phase lengths each time the overlay moves on to the next banner
        /// (see updateSmallHide).
        /// </summary>
        public int time_moved = 1;

        public float start_distanse = 200;
        public Vector3 start_direction = new Vector3(0, 1, 0);
        public Vector3 start_show_position = new Vector3(-400, -150, 0);
        public Vector3 start_big_banner_position = new Vector3(0, 0, 23);

        public BannerData Data { get { return bannerData; } }

        public bool isServer = true;

        public bool is_banner_big = false;

        public enum STATE
        {
            SLEEP,
            DOWNLOAD,
            ANIMATION_MAIN,
            ANIMATION_NO_MAIN,
            COMPLETE,
        }

        public static PromoBannerController getInstance()
        {
            return PromoBannerController.Instance;
        }
        void Start()
        {
            // Keeps the controller and its BannerData component alive across scene loads.
            DontDestroyOnLoad(gameObject);
            PromoBannerController.Instance = this;
            startInitData();
        }

        public void initStartWindow()
        {
            if (startWindow != null)
            {
                startWindow.GetComponent<StartedWindowCarusel>().Refresh();
            }
        }

        #region Initialization Data

        private void startInitData()
        {
            bannerData = this.gameObject.AddComponent<BannerData>();
        }

        public void completeInitData()
        {
            if (startWindow != null)
            {
                startWindow.GetComponent<StartedWindowCarusel>().Init();
            }
            if (isServer)
            {
                startDownload();
            }
            else
            {
                completeDownload();
            }
            // initAnimation reads the current small banner's intervals, so BannerList needs at
            // least one entry by this point or the index throws.
            initAnimation();

            // The next Update finds no animation object in this state and starts waiting for an
            // allowed level.
            state = STATE.ANIMATION_MAIN;
        }

        #endregion

        #region Downloading and Caching

        private void startDownload()
        {
            state = STATE.DOWNLOAD;
            downloaderManager = this.gameObject.AddComponent<BannerDownloaderManager>();
            downloaderManager.setData(bannerData);
        }

        public void completeDownload()
        {
            // With no banners nothing is shown; cor_DeleteManager destroys this object a second
            // later if the list is still empty.
            if (Data.BannerList.Count == 0)
            {
                StartCoroutine(cor_DeleteManager());
                return;
            }
            // The downloader component is removed, the textures are moved into memory, and the
            // intervals are re-read for the current small banner.
            Destroy(downloaderManager);
            Data.addListTexturesInMemory();
            initAnimation();
            setCrossCore();
        }

        public void setCrossCore()
        {
            StartCoroutine(cor_setCrossCore());
        }

        private IEnumerator cor_setCrossCore()
        {
            // Retries once per second until a CrossCore instance exists, then registers this
            // object as its banner manager.
            yield return new WaitForSeconds(1f);
            if (CrossCore.getInstance() != null)
            {
                CrossCore.getInstance().setBannerManager(this);
            }
            else
            {
                StartCoroutine(cor_setCrossCore());
            }
        }

        #endregion

        #region Interstitial Banner

        public int getStepShow()
        {
            // Returns the N interval of the banner that the next showBanner call will display, after
            // the same reset as showBanner; 0 (no banner) while the list is empty.
            if (bannerData.BannerList.Count == 0)
            {
                return 0;
            }
            if (bannerData.BannerList.Count <= current_banner_big_id)
            {
                current_banner_big_id = 0;
            }
            return this.bannerData.BannerList[current_banner_big_id].getIntervalN();
        }

        public void showBanner()
        {
            Debug.Log("show Promo intersturial banner");
            // The index can be past the end after banners were removed; it then restarts at 0.
            if (bannerData.BannerList.Count <= current_banner_big_id)
            {
                current_banner_big_id = 0;
            }

            showInterstitialBanner();

            // Advance and wrap so the next call shows the following banner. With 3 banners the
            // index runs 0, 1, 2, 0.
            current_banner_big_id++;
            if (bannerData.BannerList.Count == current_banner_big_id)
            {
                current_banner_big_id = 0;
            }
        }

        private void showInterstitialBanner()
        {
            // While this is true, Update pauses the overlay timer; DestroyBigBanner clears it.
            is_banner_big = true;
            GameObject obj_prefab;
            // The prefab is picked by screen class, normal or HD.
            if (!DeviceManager.isScreenHD())
            {
                obj_prefab = (GameObject)Resources.Load("Cross/Promotion/Prefabs/Normal/BigBanner", typeof(GameObject));
            }
            else
            {
                obj_prefab = (GameObject)Resources.Load("Cross/Promotion/Prefabs/HD/BigBanner", typeof(GameObject));
            }
            // Init and setBannerActive are called on the loaded prefab itself, before Instantiate
            // makes the copy that is shown.
            obj_prefab.GetComponent<BannerObject>().Init(bannerData.BannerList[current_banner_big_id], BannerData.MODE_2x);
            obj_prefab.GetComponent<BannerObject>().setBannerActive(true);

            GameObject bigBanner = Instantiate(obj_prefab) as GameObject;
            bigBanner.transform.localPosition = new Vector3(start_big_banner_position.x, start_big_banner_position.y, start_big_banner_position.z);
        }

        #endregion

        #region Overlay banner

        private void initAnimation()
        {
            // M is the hidden-phase length and Z the shown-phase length, in seconds, for the
            // overlay banner at current_banner_small_id.
            current_time_hide_small = bannerData.BannerList[current_banner_small_id].getIntervalM();
            current_time_show_small = bannerData.BannerList[current_banner_small_id].getIntervalZ();
        }

        IEnumerator cor_startAnimation()
        {
            // Find returns null when the loaded level is not in BannerLevels, so the coroutine
            // restarts itself every second until a listed level is loaded. There it starts the
            // overlay only with the tutorial off; otherwise it stops and state stays
            // ANIMATION_NO_MAIN.
            if (CrossCore.getInstance().BannerLevels.Find(x => (x == Application.loadedLevelName)) == null)
            {
                yield return new WaitForSeconds(1f);
                StartCoroutine(cor_startAnimation());
            }
            else
            {
                if (!TutorialController.TutorialEnabled())
                {
                    startAnimation();
                }
            }
        }

        private void startAnimation()
        {
            animationManagerObject = new GameObject("AnimationManager");
            animationManagerObject.transform.setLocalPosition(0, 0, -20);
            animationManager = animationManagerObject.AddComponent<BannerAnimationManager>();
            state = STATE.ANIMATION_MAIN;
            time = 0;
            // Starting in the hidden phase means the first banner appears after
            // current_time_hide_small seconds.
            checkHide = true;
            animationManager.Init(start_distanse, start_direction, start_show_position);
        }

        public void completeAnimation()
        {
            // Only the component is destroyed. Its GameObject stays, so Update's null check on
            // animationManagerObject does not start a new animation, while updateSmallBanner
            // stops.
            Destroy(animationManager);
        }

        void Update()
        {
            if (state == STATE.ANIMATION_MAIN)
            {
                // Switching state first keeps the waiting coroutine from being started again on
                // later frames.
                if (animationManagerObject == null)
                {
                    state = STATE.ANIMATION_NO_MAIN;
                    StartCoroutine(cor_startAnimation());
                }
            }

            if (!is_banner_big)
            {
                updateSmallBanner();
            }
        }

        private void updateSmallBanner()
        {
            // time counts seconds in the current phase. checkHide true means hidden and waiting to
            // show; false means shown and waiting to hide.
            time += Time.deltaTime;
            if (animationManager != null)
            {
                if (bannerData.getCountBanners() != 0)
                {
                    if (checkHide)
                    {
                        if (time > current_time_hide_small)
                        {
                            updateSmallShow();
                        }
                    }
                    else
                    {
                        if (time > current_time_show_small)
                        {
                            updateSmallHide();
                        }
                    }
                }
            }
        }

        private void updateSmallShow()
        {
            animationManager.changeBannerState(BannerAnimationManager.STATE.CREATE_SMALL_BANNER, bannerData.BannerList[current_banner_small_id]);
            time = 0;
            checkHide = !checkHide;
        }

        private void updateSmallHide()
        {
            animationManager.changeBannerState(BannerAnimationManager.STATE.DESTROY_SMALL_BANNER, bannerData.BannerList[current_banner_small_id]);
            // Advance and wrap to the next banner and add time_moved to its phase lengths. For
            // example, with M=10, Z=5 and time_moved=1, the banner stays hidden 11 s and shown 6
            // s.
            current_banner_small_id++;
            if (current_banner_small_id == bannerData.BannerList.Count)
            {
                current_banner_small_id = 0;
            }
            current_time_hide_small = bannerData.BannerList[current_banner_small_id].getIntervalM() + time_moved;
            current_time_show_small = bannerData.BannerList[current_banner_small_id].getIntervalZ() + time_moved;
            time = 0;
            checkHide = !checkHide;
        }

        public void setDestroyBanner(string bannerID)
        {
            // If no ID matches, current_destroy_banner is -1 and DestroyBannerForClick removes nothing.
            current_destroy_banner = -1;
            int index = 0;
            foreach (IBannerItem item in bannerData.BannerList)
            {
                if (item.getID() == bannerID)
                {
                    current_destroy_banner = index;
                    break;
                }
                index++;
            }
        }

        public void DestroyBannerForClick()
        {
            if (current_destroy_banner == -1)
            {
                return;
            }
            // With no overlay running, a shown full-screen banner is closed, the banner dropped from
            // the list and the teardown started as with an overlay.
            if (animationManager == null)
            {
                if (is_banner_big)
                {
                    DestroyBigBanner();
                }
                bannerData.BannerList.RemoveAt(current_destroy_banner);
                StartCoroutine(cor_DeleteManager());
            }
            else
            {
                if (is_banner_big)
                {
                    DestroyBigBanner();
                }
                else
                {
                    DestroySmallBanner();
                }
                bannerData.BannerList.RemoveAt(current_destroy_banner);
                StartCoroutine(cor_DeleteManager());
            }
            // The overlay index may now be past the shrunk list; the rotation goes on from the first.
            if (current_banner_small_id >= bannerData.BannerList.Count)
            {
                current_banner_small_id = 0;
            }
        }

        private void DestroySmallBanner()
        {
            Debug.Log(current_banner_small_id);
            // Hiding moves the index forward, and the step back undoes that before the caller
            // removes the entry. For example, with 3 banners and banner 1 shown, the index goes to
            // 2 and back to 1. Once entry 1 is removed, index 1 holds what was entry 2.
            updateSmallHide();
            if (current_banner_small_id != 0)
            {
                current_banner_small_id--;
            }
        }

        private void DestroyBigBanner()
        {
            // showBanner already advanced past the banner being shown. Stepping back means that
            // after the removal the index points at the banner that followed it.
            if (current_banner_big_id != 0)
            {
                current_banner_big_id--;
            }

            is_banner_big = false;
        }

        private IEnumerator cor_DeleteManager()
        {
            yield return new WaitForSeconds(1f);
            // Checked one second after the removal. The controller and its overlay object are
            // destroyed only when no banner remains.
            if (bannerData.BannerList.Count == 0)
            {
                if (animationManager != null)
                {
                    Destroy(animationManager.gameObject);
                }

                Destroy(this.gameObject);
            }
        }

        public int getTimeMoved()
        {
            return time_moved;
        }

        #endregion
    }
}

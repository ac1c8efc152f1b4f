/*
 * Runs the banner download sequence as a small state machine on a MonoBehaviour. preInit stores
 * the manager and probes the server; Init then fetches the banner list XML, and CompleteDownload
 * hands it over through setListComplete. setNextTask then takes a list of image URLs and puts the
 * component in DOWNLOAD. Update starts those downloads once and, when the pending count reaches
 * zero, returns the list through setDownloadComplete, minus any images that failed. Failures go to
 * errorDownload: -1 for the connection or the list, otherwise the failed image's index.
 */
using UnityEngine;
using Brimeno;
using System.Collections.Generic;
using System.Collections;

namespace Brimeno.Promo
{
    public class Downloader: MonoBehaviour  {

        private BannerDownloaderManager downloaderManager;
        /// <summary>
        /// -1 means the downloads are not started yet, a positive value counts images still
        /// pending, and 0 means all are finished.
        /// </summary>
        private int countDownload = -1;
        public STATE state = STATE.SLEEP;
        private List<string> listImage;


        private string stat_url;
        private bool connection;

        private string mainBannersXml;

        public void setNextTask(List<string> _listImage)
        {
            state = STATE.DOWNLOAD;
            countDownload = -1;
            listImage = _listImage;
        }

        public void preInit(BannerDownloaderManager manager)
        {
            state = STATE.PREINIT;
            downloaderManager = manager;
            StartCoroutine(cor_getConnection());
        }

        private IEnumerator cor_getConnection()
        {
            // Any reply from the server URL without an error counts as a connection; the response
            // body is not used.
            WWW connect = new WWW(HelperWWW.ServerUrl);
            yield return connect;
            if (connect.error != null)
            {
                if (CrossSettings.PromoDebug)
                {
                    Debug.Log("No connection!");
                }
                connection = false;
            }
            else
            {
                if (CrossSettings.PromoDebug)
                {
                    Debug.Log("Connection!");
                }
                connection = true;
            }
            // Init runs in both cases; without a connection it only reports errorDownload(-1).
            Init();
        }

        public void Init()
        {
            if (connection)
            {
                state = STATE.INIT;
                StartCoroutine(downloadListBanners());
            }
            else
            {
                downloaderManager.errorDownload(-1);
            }
        }

        void Update()
        {
            // Completion is noticed here by polling, not in the coroutine that finishes last.
            if (state == STATE.DOWNLOAD)
            {
                if (countDownload == 0)
                {
                    CompleteDownload();
                }
                else if (countDownload == -1)
                {
                    // downloadBanners sets countDownload to the list size at once, so this branch
                    // runs only once per task. An empty list gives 0, which completes on the next
                    // Update.
                    downloadBanners();
                }
            }
        }

        private IEnumerator downloadListBanners()
        {
            stat_url = HelperWWW.CreateStatUrl();
            Debug.Log(stat_url);
            WWW www = new WWW(stat_url);
            yield return www;
         
            // An empty body is treated like a network error.
            if (www.error == null && www.text != string.Empty)
            {
                mainBannersXml = www.text;
                Debug.Log(mainBannersXml);

                // state is still INIT here, so CompleteDownload routes the XML to setListComplete.
                CompleteDownload();
            }
            else
            {
                if (CrossSettings.PromoDebug)
                {
                    Debug.LogError("ERROR download list banners");
                }
                downloaderManager.errorDownload(-1);
            }
        }

        private IEnumerator downloadBanner(int i, string url_image)
        {
            WWW picture = new WWW(url_image);
            yield return picture;
            if (picture.error == null)
            {
                SaveManager.saveTextureInCache(picture.texture, url_image);
            }
            else
            {
                Debug.LogError("!ERROR Download Image = " + url_image);
                // The index is taken before the URL is removed, so it is the image's position in
                // the list as it stands at that moment. Later failures see the shorter list.
                downloaderManager.errorDownload(listImage.IndexOf(url_image));
                listImage.Remove(url_image);
            }
            // Each started download lowers the count once, success or not.
            countDownload--;
        }

        private void downloadBanners()
        {
            countDownload = listImage.Count;
            int i = 0;
            foreach (string item in listImage)
            {
                // Cached images count as done without a download. For example, with 4 URLs and 1
                // cached, the count starts at 4, drops to 3, and the three coroutines bring it to
                // 0.
                if (SaveManager.isTextureFromCache(item))
                {
                    countDownload--;
                }
                else
                {
                    StartCoroutine(downloadBanner(i, item));
                }
                i++;
            }
        }

        private void CompleteDownload()
        {
            // State and counter are reset before the manager is called, so a setNextTask call made
            // from inside the callback is not overwritten. The old state decides whether the list
            // or the images were completed.
            STATE old_state = state;
            state = STATE.SLEEP;
            countDownload = -1;
            if (old_state == STATE.INIT)
            {
                downloaderManager.setListComplete(mainBannersXml);
            }
            else
            {
                downloaderManager.setDownloadComplete(listImage);
            }
        }

        public enum STATE
        {
            PREINIT,
            INIT,
            DOWNLOAD,
            SLEEP,
        }
    }
}

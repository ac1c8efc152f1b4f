/*
 * Turns a banner list written in XML into banner items, and opens a store page for a banner link.
 * parseXmlBanner loads the XML from a Resources text asset and passes its text to parseDocument,
 * which reads the banner elements under a top-level result element. openStore either hands the URL
 * to the system or, when the current store is "NOOK", cuts a value out of the URL and starts an
 * Android store intent with it. The class also holds a static flag that setDownloaderNext raises
 * and isDownloaderNext reads; nothing here clears it.
 */
using Brimeno;
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

namespace Brimeno.Promo
{
    public static class BannerUtility
    {
        public static List<IBannerItem> parseXmlBanner(string pathXml)
        {
            if (CrossSettings.PromoDebug)
            {
                Debug.Log(pathXml);
            }
 
            // Resources.Load returns null for a missing asset, so reading asset.text then throws.
            TextAsset asset = (TextAsset)Resources.Load(pathXml, typeof(TextAsset));

            return parseDocument(asset.text);
        }

        public static List<IBannerItem> parseDocument(string docXML)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With the resolver cleared, LoadXml does not fetch external resources that the
            // document refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(docXML);
            List<IBannerItem> banners = new List<IBannerItem>();

            // Only direct children of the document are scanned, so banners must sit exactly at
            // result/banner. Deeper or differently named elements are skipped.
            foreach (XmlNode child in xmlDoc.ChildNodes)
            {
                if (child.Name == "result")
                {
                    foreach (XmlNode xn in child.ChildNodes)
                    {
                        if (xn.Name == "banner")
                        {
                            // Each of image, url, id, priority, params and text must be present.
                            // For a missing attribute the indexer gives null, .Value throws, and
                            // the whole parse ends.
                            string image = xn.Attributes["image"].Value;
                            string url = xn.Attributes["url"].Value;
                            string id = xn.Attributes["id"].Value;
                            int priority = int.Parse(xn.Attributes["priority"].Value);
                            string p = xn.Attributes["params"].Value;
                            // params holds comma-separated integers read in order as N, M and Z.
                            // For example, "5,10,3" gives N=5, M=10 and Z=3. Fewer than three
                            // entries or a non-number throws, and entries after the third are
                            // ignored.
                            string[] parameters = p.Split(',');
                            int N = int.Parse(parameters[0]);
                            int M = int.Parse(parameters[1]);
                            int Z = int.Parse(parameters[2]);
                            string text = xn.Attributes["text"].Value;

                            banners.Add(new BannerItem(image, url, id, text, priority, N, M, Z));
                        }
                    }
                }
            }

            return banners;
        }


        private static bool downloaderNext = false;


        public static void setDownloaderNext()
        {
            downloaderNext = true;
        }

        public static bool isDownloaderNext()
        {
            return downloaderNext;
        }
        
        //----NOOK------

        public static void openStore(string url)
        {
            // Any store other than "NOOK" opens the URL directly.
            if (DeviceManager.getCurrentStore() != "NOOK")
            {
                Application.OpenURL(url);
            }
            else
            {
                string ean = parseEAN(url);
                OpenNookStore(ean);
            }
        }

        private static string parseEAN(string url)
        {
            // Drops the first four characters. For example, "abcd1234" gives "1234". A URL of
            // exactly four characters gives an empty string, and a shorter one throws.
            return url.Substring(4);
        }

        private static void OpenNookStore(string ean)
        {
            // Outside Android the intent cannot be built, so the value is only logged.
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass intentAndroid = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
                intent.Call<AndroidJavaObject>("setAction", "com.bn.sdk.shop.details");
                intent.Call<AndroidJavaObject>("putExtra", "product_details_ean", ean);
                // The flag value is read from the Java Intent class, so the new activity is
                // started as its own task.
                intent.Call<AndroidJavaObject>("setFlags", intentAndroid.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK"));
                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("startActivity", intent);
            }
            else
            {
                Debug.Log("Open Nook Store ean = " + ean);
            }
        }
    }
}

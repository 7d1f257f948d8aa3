/*
 * Loads the banner groups for this app's sender ID with the same once-per-session pattern as
 * BannerData: Load starts the XML download, and ProcessDoc turns each valid banner element into a
 * BannerGroup with its group name, display text and color, stores the array and raises
 * OnCompleteLoad. A failed request is retried after 5 seconds while the network is reachable.
 * GetNotInstalledBannerData filters the loaded groups by their cached install state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

namespace ZenveTec
{
    public class BannerGroup : Banner
    {
        const string dataURL = "http://www.promo.example/API/bannergroup.php?id=";

        public string groupName;
        public string displayText;
        public string colorTheme;

        public static BannerGroup[] BannerList
        {
            get
            {
                return banners;
            }
        }

        private static event Action OnCompleteLoad;

        #region Download

        static bool isLoadingData;
        static bool isCompleteLoading;
        static BannerGroup[] banners = null;

        public static void Load(Action callback = null)
        {
            // Unlike BannerData.Load, the callback is handled apart from starting the download, so
            // even the first caller's callback is queued by the block below.
            if (!isLoadingData && !isCompleteLoading)
            {
                isLoadingData = true;
                RezTween.StartCoroutine(GetBannerData());
            }

            if (callback != null)
            {
                // After a success the callback runs immediately; otherwise it waits on
                // OnCompleteLoad, which keeps it across retries.
                if (isCompleteLoading)
                    callback();
                else
                    OnCompleteLoad += callback;
            }
        }

        private static IEnumerator GetBannerData()
        {
            string url = dataURL + BannerData.SenderID;

            WWW xmldoc = new WWW(url);
            yield return xmldoc;

            bool isErrorLoadingXML = !string.IsNullOrEmpty(xmldoc.error);

            if (isErrorLoadingXML)
                Log("Error: " + xmldoc.error);

            // Cleared before ProcessDoc so that a retry's Load call can start a fresh download.
            isLoadingData = false;

            ProcessDoc(isErrorLoadingXML, xmldoc.text);
        }

        static void ProcessDoc(bool isError, string data)
        {
            if (isError)
            {
                Log("Error loading xml file.");
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    // The retry passes no callback; earlier callbacks are still attached to
                    // OnCompleteLoad.
                    Log("Retry in 5 seconds...");

                    // this is not very typical way to retry, but it works anyway.
                    RezTween.DelayedCall(5, () => { Load(); });
                }
            }
            else if (!string.IsNullOrEmpty(data))
            {
                Log("Cool! We got the group data from sender ID " + BannerData.SenderID);

                List<BannerGroup> tmpBanners = new List<BannerGroup>();

                XDocument xDocument = XDocument.Parse(data);
                foreach (XElement item in xDocument.Descendants("banner"))
                {
                    // Entries without an id are logged and skipped; the remaining elements read
                    // below must all be present.
                    if (item == null || item.Element("id") == null)
                    {
                        Debug.Log("item: " + item);
                        Debug.Log("Can't process banner data. It is not valid. Move on to next banner...");
                        continue;
                    }

                    var banner = new BannerGroup()
                    {
                        bundleID = item.Element("id").Value,
                        marketURL = item.Element("link").Value,
                        bannerURL = item.Element("bannerImage").Value,
                        groupName = item.Element("groupName").Value,
                        displayText = item.Element("displayText").Value,
                        colorTheme = item.Element("groupColor").Value,
                    };

                    tmpBanners.Add(banner);
                }

                // An XML document with no valid banner elements still completes, leaving banners
                // empty.
                banners = tmpBanners.ToArray();

                isCompleteLoading = true;
                if (OnCompleteLoad != null)
                    OnCompleteLoad();
            }
            else
            {
                // Empty data neither completes loading nor retries.
                Log("Data is empty.");
            }
        }

        static void Log(string text)
        {
            Debug.Log("[BannerGroup] " + text);
        }
        #endregion

        /// <summary>
        /// Returns all banners which is not installed, including featured version
        /// </summary>
        /// <returns></returns>
        public static BannerGroup[] GetNotInstalledBannerData()
        {
            // Returns an empty array before loading, or when the loaded list is empty.
            if (!isCompleteLoading || banners == null || banners.Length == 0) return new BannerGroup[0];

            BannerGroup data;
            List<BannerGroup> tempData = new List<BannerGroup>();
            for (int i = 0; i < BannerList.Length; i++)
            {
                data = BannerList[i];
                // Installed checks each group's package once and then returns the cached value.
                if (!data.Installed)
                    tempData.Add(data);
            }

            return tempData.ToArray();
        }
    }
}

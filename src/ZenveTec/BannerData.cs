/*
 * Downloads the promoted-app list once per session as XML and splits it into static arrays:
 * featured banners not installed, small banners, and the combined list. Load starts the download
 * and queues callbacks on a private event; GetBannerData fetches, and ProcessDoc parses and
 * classifies each entry by its featured flag and install state, then marks loading complete and
 * raises the event. A failed request is retried after 5 seconds while the device reports network
 * reachability. Instances also download their icon, image and orientation banners on demand.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Linq;

namespace ZenveTec
{
    public class BannerData : Banner
    {
        public string title;
        public string iconURL;
        public string imageURL;
        public string portraitBannerURL;
        public string landscapeBannerURL;

        public bool featured;

        /// <summary>
        /// iconTexture is filled by LoadIcon and reused; LoadImage and LoadBanner download again on
        /// every call.
        /// </summary>
        Texture2D iconTexture, bannerTexture, imageTexture;

        const string linkAddress = "http://www.promo.example/API/moregames.php?bid=";
        const int entryLimit = 10;

        public static string SenderID
        {
            get
            {
                // Every platform other than iPhone, including the Editor, sends the Android bundle
                // ID.
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    return EasyConfigFile.Instance.bundleIdIOS;
                }
                else
                {
                    return EasyConfigFile.Instance.bundleIdAndroid;
                }
            }
        }

        public static bool IsLoadingData
        {
            get
            {
                return isLoadingData;
            }
        }

        public static bool IsCompleteLoading
        {
            get
            {
                return isCompletedLoading;
            }
        }

        private static event Action OnLoadedBannerData;

        public static BannerData[] FeaturedBanners
        {
            get
            {
                return featuredBanners;
            }
        }

        public static BannerData[] SmallBanners
        {
            get
            {
                return smallBanners;
            }
        }

        public static BannerData[] BannerList
        {
            get
            {
                return bannerList;
            }
        }

        #region Load


        public static void Load(Action callback = null)
        {
            // Starts a download only when none is running and none has succeeded; otherwise the
            // callback runs at once after a success or waits on the event.
            if (!isLoadingData && !isCompletedLoading)
            {
                Log("Start loading banner data...");
                isLoadingData = true;
                RezTween.StartCoroutine(GetBannerData());
                // Subscribing after StartCoroutine still works because the coroutine stops at its
                // first yield, before ProcessDoc can raise the event.
                OnLoadedBannerData += callback;
            }
            else if (callback != null)
            {
                if (isCompletedLoading)
                    callback();
                else
                    OnLoadedBannerData += callback;
            }
        }

        //this function may crash if this script ran in editor
        private static IEnumerator GetBannerData()
        {
            string url = linkAddress + SenderID;
            Log("Getting banner data with SenderID: " + SenderID);

            WWW xmldoc = new WWW(url);
            yield return xmldoc;

            isErrorLoadingXML = !string.IsNullOrEmpty(xmldoc.error);

            if (isErrorLoadingXML)
                Log("Error: " + xmldoc.error);

            // Cleared before ProcessDoc so that the retry's Load call can start a new download.
            isLoadingData = false;

            ProcessDoc(isErrorLoadingXML, xmldoc.text);
        }

        static void ProcessDoc(bool isError, string data)
        {
            if (isError)
            {
                Log("Error loading xml file.");
                // With no network no retry is scheduled, and queued callbacks wait until a later
                // Load call succeeds.
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    // The retry calls Load without a callback; callbacks queued earlier stay on
                    // OnLoadedBannerData and run when a later attempt succeeds.
                    Log("Retry in 5 seconds...");

                    // this is not very typical way to retry, but it works anyway.
                    RezTween.DelayedCall(5, () => { Load(); });
                }
            }
            else if (!string.IsNullOrEmpty(data))
            {
                Log("Cool! We got the data!");

                List<BannerData> allInstalled = new List<BannerData>(),
                    smallNotInstalled = new List<BannerData>(),
                    featuredInstalled = new List<BannerData>(),
                    featuredNotInstalled = new List<BannerData>();

                XDocument xDocument = XDocument.Parse(data);
                foreach (XElement item in xDocument.Descendants("banner"))
                {
                    // Entries without an id are skipped; every other element read below must be
                    // present, and featured must parse as an integer, with 1 meaning featured.
                    if (item == null || item.Element("id") == null)
                    {
                        continue;
                    }

                    var banner = new BannerData() {
                        bundleID = item.Element("id").Value,
                        title = item.Element("title").Value,
                        marketURL = item.Element("link").Value,
                        iconURL = item.Element("icon").Value,
                        bannerURL = item.Element("bannerImage").Value,
                        imageURL = item.Element("image").Value,
                        portraitBannerURL = item.Element("portrait").Value,
                        landscapeBannerURL = item.Element("landscape").Value,
                        featured = int.Parse(item.Element("featured").Value) == 1
                    };

                    // Each banner's install state is checked here and cached in the banner, so
                    // later Installed reads reflect this moment unless CheckInstallState is called
                    // again.
                    if (banner.featured)
                        if (banner.Installed)
                            featuredInstalled.Add(banner);
                        else
                            featuredNotInstalled.Add(banner);
                    else
                    if (banner.Installed)
                        allInstalled.Add(banner);
                    else
                        smallNotInstalled.Add(banner);
                }

                featuredBanners = featuredNotInstalled.ToArray();
                // Installed small banners are only a fallback: with 3 non-featured banners all
                // installed, smallNotInstalled is empty and smallBanners becomes those 3.
                smallBanners = smallNotInstalled.Count > 0 ? smallNotInstalled.ToArray() : allInstalled.ToArray();

                if (featuredBanners.Length == 0)
                {
                    Log("Replace featured banner with small banners");
                    // Installed featured banners are never listed; when every featured banner is
                    // installed, or none exist, featured display falls back to the small banners.
                    featuredBanners = smallBanners;
                }

                List<BannerData> newBannerList = new List<BannerData>();
                // For example, 2 featured not installed and 1 small not installed give a 3-entry
                // bannerList; after the featured fallback, featuredNotInstalled is empty and the
                // list holds only the small banners, so nothing is duplicated.
                newBannerList.AddRange(featuredNotInstalled);
                newBannerList.AddRange(smallBanners);
                bannerList = newBannerList.ToArray();

                isCompletedLoading = true;
                if (OnLoadedBannerData != null)
                    OnLoadedBannerData();
            }
            else
            {
                // Empty data leaves loading incomplete and schedules no retry.
                Log("Data is empty.");
            }
        }

        static void LimitEntry(ref BannerData[] target, List<BannerData> installedList, int entryLimit)
        {
            if (target.Length > entryLimit)
            {
                Array.Copy(target, target, entryLimit);
            }
            else if (target.Length < entryLimit)
            {
                BannerData b;
                List<BannerData> temp = new List<BannerData>();
                temp.AddRange(target);
                while (temp.Count < entryLimit && installedList.Count > 0)
                {
                    b = installedList[0];
                    temp.Add(b);
                    installedList.RemoveAt(0);
                }
                target = temp.ToArray();
            }

            Log("Limit entry of " + target.GetType().Name + " to " + target.Length);
        }

        static void Log(string text)
        {
            Debug.Log("[BannerData] " + text);
        }

        #endregion

        public void LoadIcon(RawImage target, Action callback = null)
        {
            if (iconTexture != null)
            {
                target.texture = iconTexture;
                if (callback != null) callback();
                return;
            }

            RezTween.StartCoroutine(GetImage(iconURL, texture =>
            {
                target.texture = iconTexture = texture;

                if (callback != null)
                    callback();
            }));
        }

        public void LoadImage(RawImage target)
        {
            RezTween.StartCoroutine(GetImage(imageURL, texture =>
            {
                target.texture = texture;
            }));
        }

        public void LoadBanner(CommonOrientation orientation, RawImage target, Action callback = null)
        {
            // Any orientation other than Portrait uses the landscape URL.
            RezTween.StartCoroutine(GetImage(orientation == CommonOrientation.Portrait ? portraitBannerURL : landscapeBannerURL, texture =>
            {
                target.texture = texture;
                if (callback != null) callback();
            }));
        }

        /// <summary>
        /// Returns all banners which is not installed, including featured version
        /// </summary>
        /// <returns></returns>
        public static BannerData[] GetNotInstalledBannerData()
        {
            // Before loading completes this returns an empty array rather than reading the
            // still-null bannerList.
            if (!isCompletedLoading) return new BannerData[0];

            BannerData data;
            List<BannerData> tempData = new List<BannerData>();
            for (int i = 0; i < BannerList.Length; i++)
            {
                data = BannerList[i];
                // Installed returns the cached state, so this filters by the check made at parse
                // time unless CheckInstallState has run since.
                if (!data.Installed)
                    tempData.Add(data);
            }

            return tempData.ToArray();
        }

        /// <summary>
        /// isLoadingData is true only while a request is in flight; isCompletedLoading turns true
        /// only after a successful parse and is never reset, so the data loads once per session.
        /// </summary>
        static bool isLoadingData = false, isCompletedLoading, isErrorLoadingXML;
        static BannerData[] featuredBanners;
        static BannerData[] smallBanners;
        static BannerData[] bannerList;
    }
}

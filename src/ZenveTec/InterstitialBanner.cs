/*
 * Full-screen cross-promotion banner. Load picks a random not-installed entry from
 * BannerData.FeaturedBanners, falling back to SmallBanners, and SetOrientation sizes the image and
 * asks that entry to load its texture for the orientation. When loading completes, IsReady becomes
 * true and one-shot OnReady subscribers fire. Show caches the displayed texture per orientation so
 * a switch can reuse it, and Hide clears both caches and calls OnClose.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace ZenveTec {
    public class InterstitialBanner : MonoBehaviour
    {
        public RawImage image;
        public CommonOrientation orientation;
        public float width = 1000;
        public float height = 700;
        public GameObject loadingIcon;
        public Action OnClose;
        public bool IsReady { get; private set; }

        BannerData data;
        Texture2D portraitTexture;
        Texture2D landscapeTexture;
        CommonOrientation lastOrientation;

        void Start() { }

        void Update() {
            // Lets an outside change to the orientation field re-apply layout and loading on the
            // next frame.
            if (lastOrientation != orientation) {
                SetOrientation(orientation);
            }
        }

        public void SetOrientation(CommonOrientation orientation) {
            var rectTransform = image.rectTransform;
            if (orientation == CommonOrientation.Portrait) {
                // Portrait swaps the configured sizes: with the defaults 1000×700, portrait gives
                // a 700-wide, 1000-tall image.
                rectTransform.sizeDelta = new Vector2(this.height, this.width);
            }
            else {
                rectTransform.sizeDelta = new Vector2(this.width, this.height);
            }

            // Setting lastOrientation here stops Update from calling this again next frame.
            this.orientation = lastOrientation = orientation;
            Texture2D texture = orientation == CommonOrientation.Portrait ? portraitTexture : landscapeTexture;
            // Only an uncached texture triggers a load, and nothing loads until Load has chosen
            // data; meanwhile image.texture takes the cache value, which is null when uncached.
            if (texture == null && data != null) {
                loadingIcon.SetActive(true);
                IsReady = false;
                data.LoadBanner(orientation, image, OnCompleteLoadBanner);
                Debug.Log("Load banner with orientation: " + orientation);
            }
            image.texture = texture;
        }

        public event Action OnReady;
        /// <summary>
        /// OnReady is cleared after firing, so each subscription serves a single load.
        /// </summary>
        void OnCompleteLoadBanner() {
            IsReady = true;
            Debug.Log("Interstitial is ready");
            if (OnReady != null) {
                OnReady();
                OnReady = null;
            }
        }

        public void Load(CommonOrientation orientation) {
            Debug.Log("Load interstitial banner...");
            // Featured banners take priority; small banners are used only when no featured one is
            // left uninstalled.
            BannerData[] list = GetNotInstalledData(BannerData.FeaturedBanners);
            if (list.Length == 0) {
                list = GetNotInstalledData(BannerData.SmallBanners);
            }

            // If no banner qualifies, the previous data stays and no load starts.
            if (list.Length > 0) {
                this.data = list[UnityEngine.Random.Range(0, list.Length)];
                SetOrientation(orientation);
            }
        }

        public void Load() {
            Load(this.orientation);
        }

        BannerData[] GetNotInstalledData(BannerData[] list) {
            if (list == null) {
                return new BannerData[0];
            }
            BannerData item;
            var results = new System.Collections.Generic.List<BannerData>();
            for (int i = 0; i < list.Length; i++) {
                item = list[i];
                if (!item.Installed) {
                    results.Add(item);
                }
            }
            return results.ToArray();
        }

        public void Show() {
            if (!MoreGamesManager.Instance.IsEnabled) {
                Debug.Log("Interstitial is disabled");
                return;
            }

            // Returns without showing, and without calling OnClose, when the feature is disabled
            // or the texture has not finished loading.
            if (!IsReady) {
                Debug.Log("Interstitial is not ready");
                return;
            }
            Debug.Log("Show interstitial banner");

            if (orientation == CommonOrientation.Portrait) {
                // Caches the loaded texture for this orientation so SetOrientation can reuse it
                // without reloading until Hide clears it.
                portraitTexture = (Texture2D)image.texture;
            }
            else {
                landscapeTexture = (Texture2D)image.texture;
            }

            loadingIcon.SetActive(false);
            gameObject.SetActive(true);
            JalmevanAPI.LogEvent("show_interstitial_banner", "orientation", orientation.ToString());
            LogToAnalytics(AnalyticsImpression.show);
        }

        public void Hide() {
            gameObject.SetActive(false);
            // With both caches cleared, the next SetOrientation in either orientation reloads the
            // texture from data.
            landscapeTexture = portraitTexture = null;
            if (OnClose != null) {
                OnClose();
            }
        }

        public void OpenMarketLink() {
            Application.OpenURL(data.marketURL);
            JalmevanAPI.LogEvent("open_market_url", "banner_interstitial", data.bundleID);
            LogToAnalytics(AnalyticsImpression.click);
        }

        void LogToAnalytics(AnalyticsImpression impression) {
            // Impressions and clicks are logged under the banner's bundle ID, split by the
            // orientation in use at that moment.
            if (orientation == CommonOrientation.Landscape) {
                Analytics.Log(data.bundleID, AnalyticsType.landscape, impression);
            }
            else {
                Analytics.Log(data.bundleID, AnalyticsType.portrait, impression);
            }
        }
    }
}

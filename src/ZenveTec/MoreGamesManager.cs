/*
 * Lazily created, persistent singleton that runs the more-games cross-promotion canvas. Instance
 * instantiates the Resources prefab when no scene copy has registered, and SetInstance waits for
 * DatabaseManager, then loads BannerData if the feature is enabled. That load's completion fills
 * the panel if it is open and preloads the interstitial. LateUpdate follows the device
 * orientation, swapping the reference resolution and pushing the orientation to every
 * OrientationManager and the interstitial. In edit mode, Update keeps the publisher URLs in step
 * with the prefab.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace ZenveTec {
    [ExecuteInEditMode]
    public class MoreGamesManager : MonoBehaviour
    {
        #region Fields
        static MoreGamesManager _instance;

        /// <summary>
        /// Component on the Resources prefab, used both to build Instance and as the source of
        /// publisher URLs.
        /// </summary>
        static MoreGamesManager _prefabReference;

        public static bool enabledOnServer;

        public string androidPublisherURL;
        public string IOSPublisherURL;
        public CommonOrientation orientation;
        [Tooltip("[Editor Only] Force enable more games feature regardless of server setting.")]
        public bool testMode;

        [Header("Reference Resolution")]
        public float width;
        public float height;

        [Header("Components")]
        public GameObject clickBlocker;
        public GameObject container;
        public GameObject loadingPanel;
        public InterstitialBanner interstitialBanner;
        public FeaturedBanner featuredBanner;
        public Transform normalBannerContainer;
        public GameObject bannerItemPrefab;
        public Text debugText;
        public OrientationManager[] orientationManagers;
        /// <summary>
        /// Set by SetInstance so LateUpdate re-applies the layout once even without an orientation
        /// change.
        /// </summary>
        public bool reset;

        CanvasScaler _scaler;

        CommonOrientation lastOrientation;
        ScreenOrientation screenOrientation;
        /// <summary>
        /// Ensures small banner items are instantiated only once per instance.
        /// </summary>
        bool hasLoadedBannerImages;
        #endregion

        #region Property
        public static MoreGamesManager Instance {
            get {
                if (_instance == null) {
                    // The new copy's own Start later finds _instance already equal to itself, so
                    // it keeps itself.
                    SetInstance(Instantiate(PrefabReference.gameObject).GetComponent<MoreGamesManager>());
                }
                return _instance;
            }
        }

        static MoreGamesManager PrefabReference {
            get {
                if (_prefabReference == null) {
                    // Loads the prefab named "MoreGamesManager" from a Resources folder once and
                    // keeps the component for later calls.
                    _prefabReference = Resources.Load<GameObject>("MoreGamesManager").GetComponent<MoreGamesManager>();
                }
                return _prefabReference;
            }
        }

        CanvasScaler CanvasScaler {
            get {
                if (_scaler == null) {
                    _scaler = GetComponent<CanvasScaler>();
                }
                return _scaler;
            }
        }

        bool IsEnabledOnServer => enabledOnServer;

        public bool IsEnabled {
            get {
                // In the editor, testMode forces the feature on; in builds only the server flag
                // counts.
                if (Application.isEditor && testMode) {
                    return true;
                }
                return IsEnabledOnServer;
            }
        }

        #endregion

        #region Life Cycle Method
        /// <summary>
        /// Editor Reset callback: copies the CanvasScaler's reference resolution and takes the
        /// first child as the container.
        /// </summary>
        void Reset() {
            width = CanvasScaler.referenceResolution.x;
            height= CanvasScaler.referenceResolution.y;
            container = transform.GetChild(0).gameObject;
        }

        void Awake() {
        }

        void Start() {
            // ExecuteInEditMode makes Start run in the editor too, so runtime setup is limited to
            // play mode.
            if (Application.isPlaying) {
                clickBlocker.SetActive(false);
                container.SetActive(false);
                interstitialBanner.gameObject.SetActive(false);
                // Publisher URLs are taken from the prefab here; ApplyConfig can replace them
                // afterwards.
                SyncWithPrefab();

                // A scene copy becomes the singleton only if none exists; otherwise it removes
                // itself, including when Instance already built one from the prefab.
                if (_instance == null) {
                    SetInstance(this);
                }
                else if (_instance != this) {
                    Destroy(gameObject);
                }
            }
        }
        #endregion

        static void SetInstance(MoreGamesManager moreGamesManager) {
            _instance = moreGamesManager;
            DontDestroyOnLoad(moreGamesManager.gameObject);
            moreGamesManager.reset = true;
            // Banner data loads only after the database is ready and only if the feature is
            // enabled at that moment.
            DatabaseManager.CallOnComplete(() => {
                if(_instance.IsEnabled) {
                    BannerData.Load(moreGamesManager.OnLoadedBannerData);
                }
            });
        }

        public void ApplyConfig(EasyConfigFile config){
            this.androidPublisherURL = config.androidPublisherURL;
            this.IOSPublisherURL = config.iosPublisherURL;
        }

        void SyncWithPrefab() {
            androidPublisherURL = PrefabReference.androidPublisherURL;
            IOSPublisherURL = PrefabReference.IOSPublisherURL;
        }

        void OnLoadedBannerData() {
            Log("Executing OnLoadedBannerData");
            // If the panel is already open because Show ran before the data arrived, the loading
            // panel is swapped for the banners now.
            if (container.activeInHierarchy) {
                LoadBannerImages();
                ShowLoadingPanel(false);
            }
            //After the first play, show interstitial ads automatically
            else if(PlayerPrefs.GetInt("_firstPlay") == 1) {
                interstitialBanner.OnReady += () => {
                    interstitialBanner.Show();
                };
            }
            PlayerPrefs.SetInt("_firstPlay", 1);

            // With blockAd set, the interstitial is never loaded, so it never becomes ready and
            // ShowInterstitial calls onClose at once.
            if (JalmevanAPI.Purchaser.blockAd == false)
                LoadInterstitial();
        }

        void Update() {
            if (!Application.isPlaying) {
                // In edit mode the URLs copy the prefab every frame, so values typed on a scene
                // instance are overwritten.
                SyncWithPrefab();
            }
            //Sync visibility of click blocker
            else if (clickBlocker.activeSelf != container.activeSelf) {
                clickBlocker.SetActive(container.activeSelf);
            }
        }

        void LateUpdate() {
            // Only the four fixed orientations change the field; other values such as AutoRotation
            // leave it as it was.
            if (Screen.orientation != screenOrientation) {
                screenOrientation = Screen.orientation;
                switch (screenOrientation) {
                    case ScreenOrientation.LandscapeRight:
                    case ScreenOrientation.LandscapeLeft:
                        orientation = CommonOrientation.Landscape;
                        break;
                    case ScreenOrientation.Portrait:
                    case ScreenOrientation.PortraitUpsideDown:
                        orientation = CommonOrientation.Portrait;
                        break;
                }
            }

            // The reset flag forces this block once after SetInstance even when the orientation is
            // unchanged.
            if (orientation != lastOrientation || reset) {
                CanvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
                // Example: a 1920×1080 resolution in portrait has height < width, so it is swapped
                // to 1080×1920.
                if (orientation == CommonOrientation.Landscape && width < height) {
                    SwapWidthAndHeight();
                }
                else if (orientation == CommonOrientation.Portrait && height < width) {
                    SwapWidthAndHeight();
                }

                CanvasScaler.referenceResolution = new Vector2(width, height);
                // Match 1 scales by height in landscape and 0 by width in portrait, so the shorter
                // screen side drives scaling.
                CanvasScaler.matchWidthOrHeight = (orientation == CommonOrientation.Landscape) ? 1 : 0;

                for (int i = 0; i < orientationManagers.Length; i++) {
                    orientationManagers[i].SetOrientation(orientation);
                }

                if (interstitialBanner != null) {
                    interstitialBanner.SetOrientation(orientation);
                }

                lastOrientation = orientation;
                reset = false;
                Log($"Orientation changed to {orientation}, Screen orientation: {Screen.orientation}");
            }
        }

        void SwapWidthAndHeight() {
            // The local shadows the field and holds the old width for the swap.
            var width = this.width;
            this.width = height;
            height = width;
        }

        public void Show() {
            if(!IsEnabled) {
                return;
            }

            // While data is still loading, the loading panel shows now, and OnLoadedBannerData
            // swaps it out later if the container is still active.
            if (BannerData.IsCompleteLoading) {
                LoadBannerImages();
                ShowLoadingPanel(false);
            }
            else {
                ShowLoadingPanel(true);
            }

            // Calling this while the panel is open only refreshes its content; the event and open
            // tween run only when it was closed.
            if (!container.activeInHierarchy) {
                container.SetActive(true);
                JalmevanAPI.LogEvent("show_moregames", "orientation", orientation.ToString());
                RezTween.ScaleFromTo(container, 0.5f, 0, 1, "ease:spring");
            }
        }

        void ShowLoadingPanel(bool show) {
            loadingPanel.SetActive(show);
            // The loading panel and the banner areas are mutually exclusive; the small banners are
            // toggled through their container's parent.
            featuredBanner.gameObject.SetActive(!show);
            normalBannerContainer.parent.gameObject.SetActive(!show);
        }

        public void Hide () {
            JalmevanAPI.LogEvent("hide_moregames", "orientation", orientation.ToString());
            // The container is deactivated only after the shrink tween finishes.
            RezTween.ScaleTo(container, 0.5f, 0, "ease:backIn").OnComplete = () => {
                container.SetActive(false);
            };
        }

        void LoadBannerImages() {
            Debug.Log("Load banner images");
            BannerData data;
            // Small banners are instantiated once; later calls only pick a new random featured
            // banner.
            if (!hasLoadedBannerImages) {
                // Instantiate normal banner
                for (int i = 0; i < BannerData.SmallBanners.Length; i++) {
                    data = BannerData.SmallBanners[i];
                    GameObject banner = Instantiate(bannerItemPrefab, normalBannerContainer, false);
                    BannerItem bannerItem = banner.GetComponent<BannerItem>();
                    bannerItem.SetData(data);
                }

                hasLoadedBannerImages = true;
            }

            //Setup featured banner
            if (BannerData.FeaturedBanners.Length > 0) {
                // Integer Random.Range excludes the upper bound, so any index from 0 to Length - 1
                // can be picked.
                data = BannerData.FeaturedBanners[UnityEngine.Random.Range(0, BannerData.FeaturedBanners.Length)];
                featuredBanner.SetData(data);
            }
        }

        public void LoadInterstitial(){
            interstitialBanner.Load(orientation);
        }

        public void ShowInterstitial(Action onClose){
            // When not ready, onClose runs immediately so the caller continues without an
            // interstitial.
            if(interstitialBanner.IsReady){
                interstitialBanner.OnClose = onClose;
                interstitialBanner.Show();
            }else {
                onClose();
            }
        }

        public void SyncActiveState(GameObject gameObject) {
            // A null target is ignored; otherwise its active state mirrors IsEnabled, as
            // MoreGamesButton uses after the database loads.
            if(gameObject == null) {
                return;
            }

            gameObject.SetActive(IsEnabled);
        }

        public void OpenPublisherPage() {
            // Only iPhone players use the iOS URL; every other platform, macOS included, gets the
            // Android one.
            string url = Application.platform == RuntimePlatform.IPhonePlayer ? IOSPublisherURL : androidPublisherURL;

            Log("open publisher page: " + url);

            Application.OpenURL(url);
            JalmevanAPI.LogEvent("open_publisher_page", Application.platform.ToString(), url);
        }

        void Log(string text) {
            Debug.Log(text);

            // Also shows the message in the on-screen debug text when one is assigned.
            if(debugText != null) {
                debugText.text = text;
            }
        }
    }
}

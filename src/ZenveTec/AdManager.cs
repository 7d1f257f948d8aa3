/*
 * Wraps the Heyzap mediation SDK behind one lazily created instance. Initialize builds it once;
 * the constructor starts the SDK only on mobile platforms when the config reports hzReady,
 * registers the display listeners, initializes AppLovin over JNI and raises OnInitialized. Load
 * and show calls store the caller's callbacks in fields and ask the SDK to fetch or show; the SDK
 * later reports state strings to the two event handlers, which fire and clear the matching
 * callback. When ReplaceInterstitialAdWithBanner is true, interstitials go to MoreGamesManager's
 * cross-promotion and rewarded video reports failure or close at once.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Heyzap;
using static JalmevanAPI;

namespace ZenveTec
{
    public class AdManager
    {
        private static AdManager _instance;
        public static bool Initialized { get { return initialized; } }
        public static AdManager Instance { get { return _instance; } }

        #region AudioStateEvent
        public static event Action OnAudioStarted;

        public static event Action OnAudioFinished;
        #endregion

        #region InitializedEvent
        public static event Action OnInitialized;
        #endregion

        private static bool initialized = false;
        private bool isTargetingChild = true, autoLoadInterstitial = true;

        const float retryAfterSeconds = 5;

        //number of seconds before trying to show ad if fail to load ads
        private float _adTimeout = 4;
        public float AdTimeOut { get { return _adTimeout; } }

        //Event currently listened
        Action onCompleteLoadInterstitialAd;
        Action onFailLoadInterstitialAd;
        Action onOpenInterstitialAd;
        Action onCloseInterstitialAd;

        Action onCompleteLoadRewardedVideo;
        Action onFailLoadRewardedVideo;
        Action<int, string> onSuccessRewardedVideo;
        Action onRewardedVideoLeaveApplication;
        Action onCloseRewardedVideo;

        /// <summary>
        /// True when the config asks for the replacement or hzReady is false, so a build without a
        /// ready SDK config always takes the cross-promotion path, matching the constructor, which
        /// never starts the SDK in that case.
        /// </summary>
        public bool ReplaceInterstitialAdWithBanner { get { return EasyConfigFile.Instance.replaceInterstitialAdWithBanner || !EasyConfigFile.Instance.hzReady; } }

        AdManager(bool isTargetingChild, bool autoLoadInterstitial = true, bool useRewardedVideo = false)
        {
            // On other platforms, or when hzReady is false, the constructor returns without
            // setting initialized, so OnInitialized never fires; because Initialize still stores
            // the instance, later Initialize calls do not retry.
            if (!initialized && Application.isMobilePlatform)
            {
                var config = EasyConfigFile.Instance;
                if (!config.hzReady) return;

                if (isTargetingChild)
                    HZDemographics.SetUserEducationLevel(HZDemographics.EducationLevel.SOME_HIGH_SCHOOL);

                HeyzapAds.Start(config.hzPublisherID, autoLoadInterstitial ? 0 : 1);

                // Handle interstitial ads event
                HZInterstitialAd.SetDisplayListener(HandleInterstitialEvents);

                // Handle rewarded video event
                HZIncentivizedAd.SetDisplayListener(HandleRewardedVideoEvents);

                HeyzapAds.SetNetworkCallbackListener(HandleNetworkCallback);

                // LoadRewardedVideo does not check initialized, which lets this call run before
                // initialized is set below.
                if (useRewardedVideo)
                    LoadRewardedVideo();

                InitializeAppLovin();

                initialized = true;

                // Raised after initialized is true, so handlers that read Initialized or call the
                // load methods see a ready manager.
                if (OnInitialized != null) OnInitialized();
            }
        }

        public static void Initialize(bool isTargetingChild, bool autoLoadInterstitial = true, bool useRewardedVideo = false)
        {
            // Only the first call creates the instance; later calls are ignored even when they
            // pass different arguments.
            if (_instance == null)
            {
                _instance = new AdManager(isTargetingChild, autoLoadInterstitial, useRewardedVideo);
            }
        }

        //set ad timeout
        public static void SetAdTimeOut(float timeout)
        {
            // Instance is set by Initialize, so this must be called after it, as AdSetup does.
            Instance._adTimeout = timeout;
        }

        public static void ShowTestSuite()
        {
            if (initialized)
                HeyzapAds.ShowMediationTestSuite();
        }

        #region AppLovin
        void InitializeAppLovin()
        {
            try
            {
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject applicationContext = currentActivity.Call<AndroidJavaObject>("getApplicationContext");

                AndroidJavaClass alSdkClass = new AndroidJavaClass("com.applovin.sdk.AppLovinSdk");
                AndroidJavaObject settings = new AndroidJavaObject("com.applovin.sdk.AppLovinSdkSettings");
                AndroidJavaObject sdk = alSdkClass.CallStatic<AndroidJavaObject>("getInstance", EasyConfigFile.Instance.appLovinSdkKey, settings, applicationContext);

                sdk.Call("initializeSdk");
            }
            catch (System.Exception e)
            {
                // Any exception while reaching the Android classes is logged and swallowed, so the
                // constructor still sets initialized and raises OnInitialized.
                Log("Error log: " + e.Message);
            }
        }
        #endregion

        void HandleNetworkCallback(string network, string callback)
        {
            Debug.Log("Receive callback " + callback + " from network: " + network);
        }

        #region INTERSTITIAL

        //Load interstitial ad. Can pass in your own method to call when it's loaded and fail to load
        //Note: When ad have been closed, the SDK automatically fetch for new one
        public void LoadInterstitial(Action onCompleteLoad = null, Action onFailLoad = null)
        {
            // The replacement check comes before the initialized check, so the cross-promotion
            // path is taken even when the SDK never started.
            if (ReplaceInterstitialAdWithBanner)
            {
                MoreGamesManager.Instance.LoadInterstitial();
                return;
            }

            // Before initialization the request is dropped without running either callback.
            if (!initialized) return;

            // Storing overwrites the callbacks of an earlier load that has not reported yet, so
            // only the latest caller hears the result.
            onCompleteLoadInterstitialAd = onCompleteLoad;
            onFailLoadInterstitialAd = onFailLoad;

            HZInterstitialAd.Fetch();
        }

        //Show interstitial if ad is ready, otherwise show the cross promotion interstitial
        public void ShowInterstitial(Action onClose = null, Action onOpen = null)
        {
            if (ReplaceInterstitialAdWithBanner)
            {
                ShowCrossPromoInterstitial(onClose);
                return;
            }

            if (!initialized)
            {
                //call open and close if the initialization fail for the sake of the calling script
                Execute(onOpen, onClose);
            }
            else if (HZInterstitialAd.IsAvailable())
            {
                // These are consumed by the "show" and "hide" events in HandleInterstitialEvents.
                this.onOpenInterstitialAd = onOpen;
                this.onCloseInterstitialAd = onClose;

                HZInterstitialAd.Show();
            }
            else
            {
                ShowCrossPromoInterstitial(onClose);
            }
        }
        
        void ShowCrossPromoInterstitial(Action onClose)
        {
            // When the cross-promotion interstitial closes, the next one is requested before the
            // caller's onClose runs.
            MoreGamesManager.Instance.ShowInterstitial(() =>
            {
                MoreGamesManager.Instance.LoadInterstitial();
                Execute(onClose);
            });
        }

        void HideInterstitial()
        {
            Log("There's no code to close or hide interstitial from ads network SDK.");
        }

        /// <summary>
        /// Each stored callback goes through ExecuteOnce, so a repeated event cannot run it twice
        /// and an event with no pending callback does nothing; adTag is not used.
        /// </summary>
        void HandleInterstitialEvents(string adState, string adTag)
        {
            switch (adState)
            {
                case "show":
                    ExecuteOnce(ref onOpenInterstitialAd);
                    break;
                case "hide":
                    ExecuteOnce(ref onCloseInterstitialAd);
                    break;
                case "click":
                    Log("Simulate back key pressed");
                    HeyzapAds.OnBackPressed();
                    break;
                case "failed":
                    break;
                case "available":
                    //all the providers in mediation group have been successfully fetched
                    ExecuteOnce(ref onCompleteLoadInterstitialAd);
                    break;
                case "fetch_failed":
                    //all the providers can't fetch interstitial ads
                    ExecuteOnce(ref onFailLoadInterstitialAd);
                    break;
                case "audio_starting":
                    // Audio events go to the static OnAudioStarted and OnAudioFinished subscribers
                    // on every occurrence, not once.
                    Execute(OnAudioStarted);
                    break;
                case "audio_finished":
                    Execute(OnAudioFinished);
                    break;
                default:
                    Log("Unhandled ad state: " + adState);
                    break;
            }
        }
        #endregion

        #region Rewarded Video
        //Load rewarded video
        public void LoadRewardedVideo(Action onCompleteLoad = null, Action onFailLoad = null)
        {
            // Here the failure callback runs immediately, inside this call, before it returns.
            if (ReplaceInterstitialAdWithBanner)
            {
                Log("Rewarded video is not available.");
                Execute(onFailLoad);
                return;
            }

            Log("Loading rewarded video...");
            onCompleteLoadRewardedVideo = onCompleteLoad;
            onFailLoadRewardedVideo = onFailLoad;

            HZIncentivizedAd.Fetch();
        }

        public void ShowRewardedVideo(Action<int, string> onSuccess = null, Action onClose = null, Action onLeaveApplication = null)
        {
            if (ReplaceInterstitialAdWithBanner)
            {
                // The close callback runs at once, so a caller waiting for close after a show
                // always gets it, even when nothing is shown.
                Execute(onClose);
                Log("Rewarded video is not available.");
                return;
            }

            if (HZIncentivizedAd.IsAvailable())
            {
                Log("Showing rewarded video...");
                onSuccessRewardedVideo = onSuccess;
                onCloseRewardedVideo = onClose;
                onRewardedVideoLeaveApplication = onLeaveApplication;
                HZIncentivizedAd.Show();
            }
            else
            {
                Log("Rewarded video is not available.");
                Execute(onClose);
            }
        }

        void HandleRewardedVideoEvents(string adState, string adTag)
        {
            switch (adState)
            {
                case "hide":
                    ExecuteOnce(ref onCloseRewardedVideo);
                    break;
                case "fetch_failed":
                    ExecuteOnce(ref onFailLoadRewardedVideo);
                    break;
                case "available":
                    ExecuteOnce(ref onCompleteLoadRewardedVideo);
                    break;
                // A completed view calls the success callback with amount 1 and type "reward" and
                // then the close callback; the success callback is not cleared and stays until the
                // next ShowRewardedVideo replaces it.
                case "incentivized_result_complete":
                    if (onSuccessRewardedVideo != null) onSuccessRewardedVideo(1, "reward");
                    ExecuteOnce(ref onCloseRewardedVideo);
                    break;
                // An incomplete view only closes, so the caller's success callback is never called
                // for it.
                case "incentivized_result_incomplete":
                    ExecuteOnce(ref onCloseRewardedVideo);
                    break;
                default:
                    Log("Unhandled ad state: " + adState);
                    break;
            }
        }


        #endregion

        /// <summary>
        /// Clears the field after calling it; the ref parameter is what lets the stored field
        /// itself, not a local copy, become null.
        /// </summary>
        void ExecuteOnce(ref Action callback)
        {
            if (callback != null)
            {
                callback();
                callback = null;
            }
        }

        /// <summary>
        /// Runs the given callbacks in argument order and skips nulls, so Execute(onOpen, onClose)
        /// calls open first.
        /// </summary>
        void Execute(params System.Action[] callback)
        {
            for (int i = 0; i < callback.Length; i++)
                if (callback[i] != null)
                    callback[i]();
        }

        void Log(string text)
        {
            Debug.Log("[AdManager] " + text);
        }
    }
}

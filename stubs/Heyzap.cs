// Stand-in for the Heyzap ad network (a plain stand-in): ads are fetched at once and shown as printed lines.
using System;
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        internal static bool started;
        internal static bool autoFetch;

        private static Action<string, string> networkListener;

        /// <summary>Starts the network; flags 0 means auto fetch (an interstitial is ready at once
        /// and again after each show).</summary>
        public static void Start(string publisherId, int flags)
        {
            started = true;
            autoFetch = flags == 0;
            if (autoFetch)
            {
                HZInterstitialAd.available = true;
            }
        }

        public static void SetNetworkCallbackListener(Action<string, string> listener)
        {
            networkListener = listener;
        }

        public static void ShowMediationTestSuite()
        {
            Debug.Log("[heyzap] mediation test suite");
        }

        public static void OnBackPressed()
        {
            Debug.Log("[heyzap] back pressed");
        }

        /// <summary>For tests: not started, no ad available, no listeners.</summary>
        public static void Reset()
        {
            started = false;
            autoFetch = false;
            networkListener = null;
            HZInterstitialAd.available = false;
            HZInterstitialAd.listener = null;
            HZIncentivizedAd.available = false;
            HZIncentivizedAd.listener = null;
            HZDemographics.educationLevel = HZDemographics.EducationLevel.UNKNOWN;
        }

        internal static void Report(Action<string, string> listener, string adState)
        {
            if (listener != null)
            {
                listener(adState, "default");
            }
        }
    }

    public static class HZDemographics
    {
        public enum EducationLevel
        {
            UNKNOWN,
            GRADE_SCHOOL,
            SOME_HIGH_SCHOOL,
            HIGH_SCHOOL_DIPLOMA,
            SOME_COLLEGE,
            COLLEGE_DEGREE,
            POSTGRADUATE_DEGREE
        }

        internal static EducationLevel educationLevel = EducationLevel.UNKNOWN;

        public static void SetUserEducationLevel(EducationLevel level)
        {
            educationLevel = level;
        }
    }

    public static class HZInterstitialAd
    {
        internal static bool available;
        internal static Action<string, string> listener;

        /// <summary>The listener gets (adState, adTag).</summary>
        public static void SetDisplayListener(Action<string, string> displayListener)
        {
            listener = displayListener;
        }

        public static void Fetch()
        {
            if (!HeyzapAds.started)
            {
                HeyzapAds.Report(listener, "fetch_failed");
                return;
            }
            available = true;
            HeyzapAds.Report(listener, "available");
        }

        public static bool IsAvailable()
        {
            return HeyzapAds.started && available;
        }

        public static void Show()
        {
            if (!IsAvailable())
            {
                HeyzapAds.Report(listener, "failed");
                return;
            }
            available = false;
            Debug.Log("[heyzap] show interstitial");
            HeyzapAds.Report(listener, "show");
            HeyzapAds.Report(listener, "hide");
            if (HeyzapAds.autoFetch && HeyzapAds.started)
            {
                available = true;
                HeyzapAds.Report(listener, "available");
            }
        }
    }

    public static class HZIncentivizedAd
    {
        internal static bool available;
        internal static Action<string, string> listener;

        /// <summary>The listener gets (adState, adTag).</summary>
        public static void SetDisplayListener(Action<string, string> displayListener)
        {
            listener = displayListener;
        }

        public static void Fetch()
        {
            if (!HeyzapAds.started)
            {
                HeyzapAds.Report(listener, "fetch_failed");
                return;
            }
            available = true;
            HeyzapAds.Report(listener, "available");
        }

        public static bool IsAvailable()
        {
            return HeyzapAds.started && available;
        }

        public static void Show()
        {
            if (!IsAvailable())
            {
                HeyzapAds.Report(listener, "failed");
                return;
            }
            available = false;
            Debug.Log("[heyzap] show rewarded video");
            HeyzapAds.Report(listener, "show");
            HeyzapAds.Report(listener, "incentivized_result_complete");
            HeyzapAds.Report(listener, "hide");
        }
    }
}

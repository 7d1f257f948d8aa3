// Stand-in for the Heyzap ad network (a plain stand-in): ads are fetched at once and shown as printed lines.
using System;
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        internal static bool started, autoFetch;

        /// <summary>Starts the network; flags 0 means auto fetch (an interstitial is ready at once
        /// and again after each show).</summary>
        public static void Start(string publisherId, int flags)
        {
            started = true;
            autoFetch = flags == 0;
            HZInterstitialAd.ad.available = autoFetch;
        }

        /// <summary>
        /// The listener is dropped and never called here, whereas Heyzap passes it per-network
        /// events.
        /// </summary>
        public static void SetNetworkCallbackListener(Action<string, string> listener)
        {
        }

        /// <summary>
        /// Prints a line instead of opening Heyzap's mediation test suite.
        /// </summary>
        public static void ShowMediationTestSuite()
        {
            Debug.Log("[heyzap] mediation test suite");
        }

        public static void OnBackPressed()
        {
            Debug.Log("[heyzap] back pressed");
        }

        /// <summary>Not started, no ad available, no listeners (the engine's reset calls it).</summary>
        public static void Reset()
        {
            started = autoFetch = false;
            HZInterstitialAd.ad = new Ad("interstitial", true, "show", "hide");
            HZIncentivizedAd.ad = new Ad("rewarded video", false, "show", "incentivized_result_complete", "hide");
        }
    }

    public static class HZDemographics
    {
        public enum EducationLevel { UNKNOWN, GRADE_SCHOOL, SOME_HIGH_SCHOOL, HIGH_SCHOOL_DIPLOMA, SOME_COLLEGE }

        /// <summary>
        /// Empty here; Heyzap hands the level on to its networks for targeting.
        /// </summary>
        public static void SetUserEducationLevel(EducationLevel level)
        {
        }
    }

    /// <summary>One kind of ad: fetched, then shown as a run of states told to its display listener.</summary>
    internal class Ad
    {
        internal bool available;
        internal Action<string, string> listener;
        readonly string kind;
        readonly bool refetchAfterShow;
        readonly string[] showStates;

        internal Ad(string kind, bool refetchAfterShow, params string[] showStates)
        {
            this.kind = kind;
            this.refetchAfterShow = refetchAfterShow;
            this.showStates = showStates;
        }

        void Report(string adState)
        {
            if (listener != null)
            {
                listener(adState, "default");
            }
        }

        internal void Fetch()
        {
            available = HeyzapAds.started;
            Report(available ? "available" : "fetch_failed");
        }

        internal bool IsAvailable()
        {
            return HeyzapAds.started && available;
        }

        internal void Show()
        {
            if (!IsAvailable())
            {
                Report("failed");
                return;
            }
            available = false;
            Debug.Log("[heyzap] show " + kind);
            foreach (string state in showStates)
            {
                Report(state);
            }
            if (refetchAfterShow && HeyzapAds.autoFetch)
            {
                Fetch();
            }
        }
    }

    public static class HZInterstitialAd
    {
        internal static Ad ad = new Ad("interstitial", true, "show", "hide");

        public static void SetDisplayListener(Action<string, string> displayListener) { ad.listener = displayListener; }
        public static void Fetch() { ad.Fetch(); }
        public static bool IsAvailable() { return ad.IsAvailable(); }
        public static void Show() { ad.Show(); }
    }

    public static class HZIncentivizedAd
    {
        internal static Ad ad = new Ad("rewarded video", false, "show", "incentivized_result_complete", "hide");

        public static void SetDisplayListener(Action<string, string> displayListener) { ad.listener = displayListener; }
        public static void Fetch() { ad.Fetch(); }
        public static bool IsAvailable() { return ad.IsAvailable(); }
        public static void Show() { ad.Show(); }
    }
}

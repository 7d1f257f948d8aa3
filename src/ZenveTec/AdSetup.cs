/*
 * Inspector-configured entry point that starts AdManager once the DatabaseManager on the same
 * GameObject finishes initializing, and also when it fails, so ads are initialized in either case.
 */
using UnityEngine;

namespace ZenveTec
{
    public class AdSetup : MonoBehaviour
    {
        [Tooltip("Whether to request ad for children.")]
        public bool isTargetingChild = false;
        [Tooltip("Auto fetch interstitial ads from the start, and after every ad show.")]
        public bool autoLoadInterstitial = false;
        [Tooltip("Want to use Rewarded Video Ad for your game?")]
        public bool useRewardedVideo = false;

        [Tooltip("Wait time (in seconds) before showing ad.")]
        [RangeAttribute(1, 10)]
        public float adTimeout = 4;

        DatabaseManager databaseManager;

        // Use this for initialization
        void Start()
        {
            // GetComponent returns null when no DatabaseManager is on this GameObject, and the
            // next line would then throw.
            databaseManager = GetComponent<DatabaseManager>();
            databaseManager.OnCompleteInitialize += InitializeAd;
            databaseManager.OnFailInitialize += DatabaseManager_OnFailInitialize;
            Log("Load id values from database...");
        }

        private void DatabaseManager_OnFailInitialize()
        {
            Log("Fail to initialize database. Initialize with saved values...");
            // If both events were to fire, AdManager ignores the second Initialize call.
            InitializeAd();
        }

        private void InitializeAd()
        {
            AdManager.Initialize(isTargetingChild, autoLoadInterstitial, useRewardedVideo);
            // Must follow Initialize, since SetAdTimeOut writes to the instance that Initialize
            // creates.
            AdManager.SetAdTimeOut(adTimeout);
        }

        void Log(string text)
        {
            Debug.Log("[AdSetup] " + text);
        }
    }
}

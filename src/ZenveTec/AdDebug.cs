/*
 * Test panel that drives ads through buttons: every button starts disabled, the load buttons turn
 * on once AdManager reports it is ready, and each request or callback hands interactivity to the
 * next step, so load enables show and show or close enables load again. The interstitial and
 * rewarded-video flows run side by side with the same pattern, and rewarded video also tracks
 * whether a reward arrived before the ad closed. Status text goes to the console and, when
 * assigned, to debugText.
 */
using UnityEngine;
using UnityEngine.UI;
using static JalmevanAPI;

namespace ZenveTec
{
    public class AdDebug : MonoBehaviour
    {
        public Button loadInterstitialButton, showInterstitialButton, loadRewardedVideoButton, showRewardedVideoButton;
        public Text debugText;

        /// <summary>
        /// Reset to false before each rewarded show and set by the success callback, so the close
        /// callback can report whether a reward was granted during that show.
        /// </summary>
        bool successShowRewardedVideo;

        // Use this for initialization
        void Start()
        {
            SetButtonInteractable(false, loadInterstitialButton, showInterstitialButton, loadRewardedVideoButton, showRewardedVideoButton);

            // AdManager raises OnInitialized only once, from inside its constructor, so a panel
            // started after that would never hear it; in that case the handler is run directly
            // instead.
            if (!AdManager.Initialized)
            {
                AdManager.OnInitialized += AdManager_OnInitialized;
                Log("Waiting for AdManager to initialize...");

                if (Application.isEditor)
                {
                    Log("Ad Manager can't run in Editor.");
                }
            }
            else
                AdManager_OnInitialized();
        }

        void AdManager_OnInitialized()
        {
            Log("Ad initialized");
            SetButtonInteractable(true, loadInterstitialButton, loadRewardedVideoButton);

            //for testing More Games button & house ads
            InitMoreGamesComponents();
        }

        void InitMoreGamesComponents()
        {
            Debug.Log("Init more games components");
            // GameObject.Find returns only an active object with exactly this name, so an inactive
            // or renamed object is not found.
            MoreGames.SyncActiveState(GameObject.Find("ButtonMoreGames"));
            MoreGames.SyncActiveState(GameObject.Find("HouseAds"));
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Every button passed must be assigned; a null entry throws when its interactable flag is
        /// set.
        /// </summary>
        void SetButtonInteractable(bool interactable, params Button[] buttons)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].interactable = interactable;
            }
        }

        public void Log(string text)
        {
            Debug.Log("[AdDebug] " + text);

            if (debugText != null)
            {
                debugText.text = text;
            }
        }

        public void LoadInterstitialAd()
        {
            Log("Loading interstitial ad");

            Ads.LoadInterstitial(OnCompleteLoadInterstitial, OnFailedLoadInterstitial);

            SetButtonInteractable(false, loadInterstitialButton);
        }

        void OnFailedLoadInterstitial()
        {
            Log("Fail to load interstitial ad");

            SetButtonInteractable(true, loadInterstitialButton);
        }

        void OnCompleteLoadInterstitial()
        {
            Log("Complete loading interstitial ad");

            SetButtonInteractable(true, showInterstitialButton);
        }

        public void ShowInterstitialAd()
        {
            Log("Show interstitial ad");

            Ads.ShowInterstitial(OnCloseInterstitial, null);

            SetButtonInteractable(false, showInterstitialButton);
        }

        void OnCloseInterstitial()
        {
            Log("Close interstitial ad");

            SetButtonInteractable(true, loadInterstitialButton);
        }

        public void LoadRewardedVideo()
        {
            Log("Load rewarded video");

            // Disabled before the request, so if the failure callback runs during the call its
            // re-enable comes after this line and the button stays usable.
            SetButtonInteractable(false, loadRewardedVideoButton);

            Ads.LoadRewardedVideo(OnCompleteLoadRewardedVideo, OnFailLoadRewardedVideo);
        }

        void OnCompleteLoadRewardedVideo()
        {
            Log("Complete load rewarded video");

            SetButtonInteractable(true, showRewardedVideoButton);
        }

        void OnFailLoadRewardedVideo()
        {
            Log("Fail to load rewarded video");

            SetButtonInteractable(true, loadRewardedVideoButton);
        }

        public void ShowRewardedVideo()
        {
            successShowRewardedVideo = false;
            Ads.ShowRewardedVideo(OnSuccessRewardedVideo, OnCloseRewardedVideo, null);

            SetButtonInteractable(false, showRewardedVideoButton);
        }

        void OnSuccessRewardedVideo(int amount, string type)
        {
            successShowRewardedVideo = true;
        }

        /// <summary>
        /// AdManager's handler runs the success callback before the close callback, so
        /// successShowRewardedVideo is already final when it is logged here.
        /// </summary>
        void OnCloseRewardedVideo()
        {
            Log("Close rewarded video with success state? " + successShowRewardedVideo);

            SetButtonInteractable(true, loadRewardedVideoButton);
        }

        //test showing more games
        public void ShowMoreGames()
        {
            JalmevanAPI.ShowMoreGames();
        }

        public void ShowTestSuite()
        {
            AdManager.ShowTestSuite();
        }
    }
}

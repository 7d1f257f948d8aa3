/*
 * Base for promoted apps: holds the bundle ID and URLs, caches the downloaded banner texture, and
 * caches whether the app is installed, querying Android's PackageManager only on first access or
 * when CheckInstallState is called directly.
 */
using System;
using System.Collections;
using UnityEngine;

namespace ZenveTec
{
    public class Banner
    {
        public string bundleID;
        public string bannerURL;
        public string marketURL;

        Texture bannerTexture;

        bool hasCheckedInstallState = false, installed = false;

        public bool Installed
        {
            get
            {
                if (!hasCheckedInstallState)
                    CheckInstallState();

                return installed;
            }
        }

        public bool CheckInstallState()
        {
            var newValue = IsAppInstalled(bundleID);
            // The event is logged only on a change after the first check, e.g. false at load and
            // then true after the player installs the app; the first check never logs.
            if (hasCheckedInstallState && installed != newValue)
                JalmevanAPI.LogEvent("install_from_banner", "install", newValue.ToString());

            installed = newValue;
            hasCheckedInstallState = true;

            return installed;
        }

        public static bool IsAppInstalled(string bundleID)
        {
            try
            {
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
                // getPackageInfo throws when the package is not installed, and any exception lands
                // in the catch and yields false.
                packageManager.Call<AndroidJavaObject>(
                    "getPackageInfo", bundleID, packageManager.GetStatic<int>("GET_ACTIVITIES"));
                //if it doesnt thow exception, the app is installed.
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void LoadBannerIcon(UnityEngine.UI.RawImage target, Action callback = null)
        {
            if (bannerTexture != null)
            {
                target.texture = bannerTexture;
                if (callback != null) callback();
                return;
            }

            // Calls made before the first download finishes each start their own download; the
            // last to finish sets the cached texture.
            RezTween.StartCoroutine(GetImage(bannerURL, texture =>
            {
                target.texture = bannerTexture = texture;
                if (callback != null) callback();
            }));
        }

        public static IEnumerator GetImage(string url, Action<Texture2D> callback)
        {
            WWW img = new WWW(url);
            yield return img;

            // On a download error the callback is never called, so a caller of LoadBannerIcon does
            // not get its callback in that case.
            if (string.IsNullOrEmpty(img.error))
                callback(img.texture);
        }
    }
}

/*
 * Downloads the config XML for BannerData.SenderID once on Start, copies the elements it finds
 * into EasyConfigFile.Instance and MoreGamesManager.enabledOnServer, then raises the success or
 * failure event. A static flag and a static queue let other code wait for the load through
 * CallOnComplete, whether it asks before or after the load. On success the queue is run once and
 * emptied. A failed download or unparsable document leaves the defaults in place and never sets
 * the flag, so queued actions stay waiting.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Linq;
using UnityEngine;

namespace ZenveTec {
    /// <summary>
    /// Reads the publisher config from the server into EasyConfigFile
    /// </summary>
    public class DatabaseManager : MonoBehaviour
    {
        const string configURL = "http://www.promo.example/API/config.php?bid=";

        /// <summary>
        /// Shared by every instance and never cleared once set.
        /// </summary>
        static bool completed;
        static Action onComplete;

        public event Action OnCompleteInitialize, OnFailInitialize;

        /// <summary>
        /// Runs the action once the config has been read (at once if it already has)
        /// </summary>
        public static void CallOnComplete(Action action) {
            if (completed) {
                action();
            }
            else {
                // Queued actions run only after a successful load.
                onComplete += action;
            }
        }

        void Start() {
            StartCoroutine(GetConfig());
        }

        IEnumerator GetConfig() {
            string url = configURL + BannerData.SenderID;
            Log("Getting config with SenderID: " + BannerData.SenderID);

            WWW xmldoc = new WWW(url);
            yield return xmldoc;

            if (!string.IsNullOrEmpty(xmldoc.error)) {
                Log("Error: " + xmldoc.error);
                Fail();
            }
            else if (!ProcessDoc(xmldoc.text)) {
                Fail();
            }
            else {
                Complete();
            }
        }

        /// <summary>
        /// Returns false only when the text is not well-formed XML; the root's name isn't checked,
        /// and absent elements keep the value the field already had.
        /// </summary>
        static bool ProcessDoc(string data) {
            XElement root;
            try {
                root = XDocument.Parse(data).Root;
            }
            catch (XmlException e) {
                Log("Invalid config: " + e.Message);
                return false;
            }

            var config = EasyConfigFile.Instance;
            config.hzReady = ReadBool(root, "hzReady", config.hzReady);
            config.hzPublisherID = Read(root, "hzPublisherID", config.hzPublisherID);
            config.appLovinSdkKey = Read(root, "appLovinSdkKey", config.appLovinSdkKey);
            config.replaceInterstitialAdWithBanner = ReadBool(root, "replaceInterstitialAdWithBanner", config.replaceInterstitialAdWithBanner);
            config.bundleIdAndroid = Read(root, "bundleIdAndroid", config.bundleIdAndroid);
            config.bundleIdIOS = Read(root, "bundleIdIOS", config.bundleIdIOS);
            config.androidPublisherURL = Read(root, "androidPublisherURL", config.androidPublisherURL);
            config.iosPublisherURL = Read(root, "iosPublisherURL", config.iosPublisherURL);
            MoreGamesManager.enabledOnServer = ReadBool(root, "moregames", MoreGamesManager.enabledOnServer);
            return true;
        }

        // Value of the element, or the current value when the element is missing
        static string Read(XElement root, string name, string value) {
            XElement element = root.Element(name);
            return element != null ? element.Value.Trim() : value;
        }

        static bool ReadBool(XElement root, string name, bool value) {
            string text = Read(root, name, null);
            if (text == null) {
                return value;
            }
            // Read has trimmed the text, so a padded 1 still counts; any present text other than 1
            // or true in any case, such as yes or 0, gives false rather than the fallback.
            return text == "1" || text.ToLowerInvariant() == "true";
        }

        void Complete() {
            Log("Config loaded. More games enabled on server: " + MoreGamesManager.enabledOnServer);
            StartCoroutine(ApplyConfig(MoreGamesManager.Instance));

            // Set before the handlers run, so a CallOnComplete made from inside them runs at once
            // instead of joining the queue being drained.
            completed = true;
            if (OnCompleteInitialize != null) {
                OnCompleteInitialize();
            }

            // The queue is detached before it runs, so each queued action runs exactly once.
            Action queued = onComplete;
            onComplete = null;
            if (queued != null) {
                queued();
            }
        }

        // A manager made just now syncs with its prefab in its Start, so the config goes on a frame later
        IEnumerator ApplyConfig(MoreGamesManager manager) {
            yield return null;
            manager.ApplyConfig(EasyConfigFile.Instance);
        }

        void Fail() {
            Log("Fail to load config.");
            if (OnFailInitialize != null) {
                OnFailInitialize();
            }
        }

        static void Log(string text) {
            Debug.Log("[DatabaseManager] " + text);
        }
    }
}

/*
 * Sends one tracking hit per call: Log formats the banner id, type, impression and
 * BannerData.SenderID into the query string and fires a GET from a coroutine started through
 * RezTween, since Analytics is not a MonoBehaviour.
 */
using System.Collections;
using UnityEngine;

namespace ZenveTec
{
    public class Analytics
    {
        const string apiURL = "http://promo.example/API/track.php?bid={0}&type={1}&impression={2}&sender={3}";

        public static void Log(string id, AnalyticsType type, AnalyticsImpression impression)
        {
            RezTween.StartCoroutine(SendData(id, type, impression));
        }

        static IEnumerator SendData(string id, AnalyticsType type, AnalyticsImpression impression)
        {
            string url = string.Format(apiURL, id, type, impression, BannerData.SenderID);
            WWW target = new WWW(url);

            yield return target;

            if (!string.IsNullOrEmpty(target.error))
            {
                Debug.Log("Error occurred when sending data to server");
            }
        }
    }
}

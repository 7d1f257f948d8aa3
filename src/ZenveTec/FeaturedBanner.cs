/*
 * Same click path as BannerItem, but for the large banner. SetData loads the banner image through
 * the data; a click opens the market URL, logs open_market_url with banner_featured and records a
 * click tagged with the MoreGamesManager orientation. Clicks before SetData do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace ZenveTec {
    /// <summary>
    /// The big banner of the more games panel
    /// </summary>
    public class FeaturedBanner : MonoBehaviour, IPointerClickHandler
    {
        public RawImage image;

        BannerData data;

        public void SetData(BannerData data) {
            this.data = data;
            data.LoadBannerIcon(image);
        }

        public void OnPointerClick(PointerEventData eventData) {
            if (data == null) {
                return;
            }

            Application.OpenURL(data.marketURL);
            JalmevanAPI.LogEvent("open_market_url", "banner_featured", data.bundleID);
            if (MoreGamesManager.Instance.orientation == CommonOrientation.Landscape) {
                Analytics.Log(data.bundleID, AnalyticsType.landscape, AnalyticsImpression.click);
            }
            else {
                Analytics.Log(data.bundleID, AnalyticsType.portrait, AnalyticsImpression.click);
            }
        }
    }
}

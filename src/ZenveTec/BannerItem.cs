/*
 * Shows one BannerData as a title and an icon loaded through the data. On a click it opens the
 * data's market URL, logs an open_market_url event and records an Analytics click tagged landscape
 * or portrait after the MoreGamesManager orientation. Clicks before SetData are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace ZenveTec {
    /// <summary>
    /// One small banner (icon and title) of the more games panel
    /// </summary>
    public class BannerItem : MonoBehaviour, IPointerClickHandler
    {
        public RawImage icon;
        public Text title;

        BannerData data;

        public void SetData(BannerData data) {
            this.data = data;
            title.text = data.title;
            data.LoadIcon(icon);
        }

        public void OnPointerClick(PointerEventData eventData) {
            if (data == null) {
                return;
            }

            Application.OpenURL(data.marketURL);
            JalmevanAPI.LogEvent("open_market_url", "banner_item", data.bundleID);
            if (MoreGamesManager.Instance.orientation == CommonOrientation.Landscape) {
                Analytics.Log(data.bundleID, AnalyticsType.landscape, AnalyticsImpression.click);
            }
            else {
                Analytics.Log(data.bundleID, AnalyticsType.portrait, AnalyticsImpression.click);
            }
        }
    }
}

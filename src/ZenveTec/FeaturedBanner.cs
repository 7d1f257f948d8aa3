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
            BannerItem.OpenMarket(data, "banner_featured");
        }
    }
}

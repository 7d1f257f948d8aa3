/*
 * Click handler that uses the Android product name by default and the iOS name on iPhone and macOS
 * players. It asks the Purchaser singleton to buy that product; the outcome arrives later through
 * Purchaser's store callbacks.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.EventSystems;

public class PurchaserButton : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] string androidProductName;
    [SerializeField] string iOSProductName;

    public void OnPointerClick(PointerEventData eventData) {
        string productName = androidProductName;
        if(Application.platform == RuntimePlatform.Android) {
            productName = androidProductName;
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer) {
            productName = iOSProductName;
        }
            Purchaser.instance.BuyProduct(productName);
    }
}

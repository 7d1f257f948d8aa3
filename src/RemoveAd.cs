/*
 * Keeps the remove-ads control visible only while ads are not blocked, checking every frame. It is
 * hidden 0.5 s after start if an ID is set and the store returns no metadata for it; once
 * inactive, Update no longer runs, so it stays hidden.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class RemoveAd : MonoBehaviour {

    [SerializeField]
    private string removeAdsID = string.Empty;

    void Start () {
        RezTween.DelayedCall(0.5f, CheckIfRemoveAdItemAvailable);

    }

    void CheckIfRemoveAdItemAvailable(){
        if (removeAdsID != string.Empty && (Purchaser.instance.GetProductMetadata(removeAdsID) == null)) {
            this.gameObject.SetActive(false);
        }
    }

	void Update () {
        this.gameObject.SetActive(!JalmevanAPI.Purchaser.blockAd); 
	}
}

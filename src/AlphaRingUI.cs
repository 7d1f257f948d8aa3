using Stores;
using UnityEngine;

public class AlphaRingUI : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        ReadyToAlpha();
        
    }
    /// <summary>
    /// Fades to 0 and back to 1, half a second each way, repeating with no end.
    /// </summary>
    void ReadyToAlpha(){
        LeanTween.alpha(gameObject.GetComponent<RectTransform>(), 0f, .5f).setOnComplete(returnOpacity);
    }
    void returnOpacity(){
        LeanTween.alpha(gameObject.GetComponent<RectTransform>(), 1f, .5f).setOnComplete(ReadyToAlpha);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

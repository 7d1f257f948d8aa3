/*
 * Pulses a UI element by scaling it to scaleTO and then back to ScaleGO, one second each; each
 * tween's completion starts the other.
 */
using UnityEngine;

public class scaleRingUI : MonoBehaviour
{
   
    [SerializeField]
    private Vector3 scaleTO;
    [SerializeField]
    private Vector3 ScaleGO;
    void Start()
    {
        ScaleDown();
    }
    void ScaleDown(){
        LeanTween.scale(gameObject.GetComponent<RectTransform>(), scaleTO, 1f).setOnComplete(ScaleUp);
    }
    void ScaleUp(){
        LeanTween.scale(gameObject.GetComponent<RectTransform>(), ScaleGO, 1f).setOnComplete(ScaleDown);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

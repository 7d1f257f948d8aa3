/*
 * Stops the alarm and, behind a panel that fades in and then out, destroys jam, sets
 * Reg.coklatSudahBeku and re-enables taps in the pantry scene before removing the panel and hiding
 * parentJam. SoundAlram starts the alarm sound.
 */
using UnityEngine.UI;
using UnityEngine;

public class Jam : MonoBehaviour
{
    public GameObject parentJam;
    public GameObject jam;
    public GameObject panels;

    [SerializeField]
    private ScenePantry sceneManager;

    public void TurnOffAlram(){
        Resound.StopSFX("Alarm2");
        LeanTween.alpha(panels.GetComponent<RectTransform>(), 1f, .5f).setOnComplete(()=>
        {
            Destroy(jam);
            Reg.coklatSudahBeku = true;

            // Nested in the first callback, so the fade-out starts only after the panel is fully
            // shown and the object is gone.
            LeanTween.alpha(panels.GetComponent<RectTransform>(), 0f, .5f).setOnComplete(()=>
        {
            sceneManager.EnableTaps();
            Destroy(panels);
            parentJam.SetActive(false);
            
        });
        });
        
    }

    public void SoundAlram(){
        Resound.PlaySFX("Alarm2", false);
        print("call");
    }
}

/*
 * Loads the upper and lower sprites of the mold named by Reg.cetakanSelected. On taps, it either
 * shrinks the mold once while setting Reg.chocoInFreezer, or moves or destroys the spawned
 * tanganTaps(Clone) object.
 */
using UnityEngine;

public class Cetakan : MonoBehaviour
{
    public SpriteRenderer spritecetakanUp,spritecetakanDown,Coklat;

   

    void Start()
    {
        spritecetakanUp.sprite = Resources.Load<Sprite>("Cetakan/" + Reg.cetakanSelected + " up");
        spritecetakanDown.sprite = Resources.Load<Sprite>("Cetakan/" + Reg.cetakanSelected + " down");

    }
    public void CheckCoklat()
    {
        // The flag guards this block, so the instant shrink and the collider disable happen only
        // once, until something clears the flag.
        if (Reg.chocoInFreezer == false)
        {
            LeanTween.scale(this.gameObject, new Vector2(0.15f, 0.15f), 0f);
           this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            Reg.chocoInFreezer = true;

        }
    }
    public void CheckPanah(bool onDown)
    {
        GameObject panah = GameObject.Find("tanganTaps(Clone)");
        if (panah != null)
        {
            if (onDown)
            {
                LeanTween.moveLocal(panah, new Vector2(-4.37f, 1.61f), 0f);
            }
            else
            {
                Destroy(panah);
            }
        }
    }
}

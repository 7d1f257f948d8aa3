/*
 * Runs the sprinkle step. It shows the chosen chocolate in its mould and lets the player pick one
 * sprinkle jar at a time, then plays that jar's pour animation and a customer reaction.
 * HandleClick starts a pour and blocks further picks through tuangSprinkle. SparnkleUdahTuang ends
 * the pour: it applies the sprinkle sprite, fades it in and unblocks picks. The next button
 * appears when that fade finishes, and Btn_nextScene changes scene only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class DressupChocolate : Scene
{
    bool tuangSprinkle;

    [SerializeField]
    private Animator animChara;

    [SerializeField]
    private GameObject sprinklesTuang;
    [SerializeField]
    private Animator animSprinkles;
    [SerializeField]
    private GameObject sprinkle;

    [SerializeField]
    private SpriteRenderer coklat;
    [SerializeField]
    private SpriteRenderer imageSprikle;

    [SerializeField]
    private GameObject btn_next;

    [SerializeField]
    private GameObject glitterCoklat;

    [SerializeField]
    private GameObject[] glowPiring;
    bool gantiScene = false;

    static Dictionary<string, int> ef;

    // Start is called before the first frame update
    void Start()
    {
        // When firstPlay is false the plate glow hints are shown; otherwise they are destroyed so
        // they cannot appear later.
        if (!Reg.firstPlay)
        {
            for (int i = 0; i < glowPiring.Length; i++)
            {
                glowPiring[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < glowPiring.Length; i++)
            {
                Destroy(glowPiring[i]);
            }
        }

        coklat.sprite = Resources.Load<Sprite>("kumpulan coklat/" + Reg.coklatSelected + "/" + Reg.cetakanSelected);
        imageSprikle.sprite = Resources.Load<Sprite>("Sprinkles/" + Reg.SprinklesSelected + "/" + Reg.cetakanSelected);
        
    }

    public override void HandleClick(string id, string value)
    {
        Resound.StopSFX("click");
        // A click during a pour is ignored, so a second jar cannot restart the animation before
        // the first one finishes.
        if (!tuangSprinkle)
        {
            sprinklesTuang.SetActive(true);
            glitterCoklat.SetActive(false);
            // A zero-length tween hides the sprinkle layer at once, so it can fade back in after
            // the pour.
            LeanTween.alpha(sprinkle, 0f, 0f);
            Reg.SprinklesSelected = id;
            animSprinkles.Play(id);
            tuangSprinkle = true;
            switch (UnityEngine.Random.Range(1, 3))
            {
                case 1:
                    animChara.Play("terkejut");
                    break;

                case 2:
                    animChara.Play("seneng");
                    break;
                default:
                    break;
            }

            Resound.PlaySFX("Glitter", false);

            // The null check is needed because the glows may already be destroyed, either in Start
            // or by an earlier pick.
            for (int i = 0; i < glowPiring.Length; i++)
            {
                if (glowPiring[i] != null)
                {
                    Destroy(glowPiring[i]);
                }
            }
            GameObject stardust = Instantiate(Resources.Load<GameObject>("Prefab/Effect/stars 1"));
            // Each sprinkle id places the star effect at a fixed local spot; an unknown id leaves
            // it where it spawned.
            switch (id)
            {
                case "Sprinkles 1":
                    LeanTween.moveLocal(stardust, new Vector2(-6.6f, -1.9f), 0f);
                    break;
                case "Sprinkles 2":
                    LeanTween.moveLocal(stardust, new Vector2(-4.13f, -3.43f), 0f);
                    break;
                case "Sprinkles 3":
                    LeanTween.moveLocal(stardust, new Vector2(-2.11f, -1.6f), 0f);
                    break;
                case "Sprinkles 4":
                    LeanTween.moveLocal(stardust, new Vector2(0f, -3.3f), 0f);
                    break;
                case "Sprinkles 5":
                    LeanTween.moveLocal(stardust, new Vector2(2f, -1.6f), 0f);
                    break;
                case "Sprinkles 6":
                    LeanTween.moveLocal(stardust, new Vector2(4.07f, -3.4f), 0f);
                    break;
                case "Sprinkles 7":
                    LeanTween.moveLocal(stardust, new Vector2(5.9f, -1.6f), 0f);
                    break;

            }
        }

    }

    public void SparnkleUdahTuang()
    {
        LeanTween.alpha(sprinkle, 1f, .5f).setOnComplete(() =>
        {
            btn_next.SetActive(true);
        });
        // Reloads with the id that HandleClick stored in Reg, so the sprinkles shown match the
        // last jar picked.
        imageSprikle.sprite = Resources.Load<Sprite>("Sprinkles/" + Reg.SprinklesSelected + "/" + Reg.cetakanSelected);
        sprinklesTuang.SetActive(false);
        tuangSprinkle = false;
        Resound.StopSFX("Glitter");
        glitterCoklat.SetActive(true);
    }

    public void Btn_nextScene(){
        if(!gantiScene){
            SceneSwitchR.To("Scenefruit", false);
            btn_next.GetComponent<ImageSwitcher>().ActiveImage = 1;
            gantiScene = true;
        }
    }
}

/*
 * Runs the pantry step. A chosen chocolate type is poured, and the cetakan sprite is swapped for
 * that type and shape; the freezer then opens, and closing it after the cetakan is placed shows
 * jamWeker. Progress is shared through Reg: coklatSelected and cetakanSelected build the sprite
 * path, StepMakeChocolate gates closing the door, and coklatSudahBeku gates reopening it. After
 * reopening, Update keeps retargeting the cetakan's drag, and the next button leads to
 * SceneSparkle.
 */
using System.Collections;
using System.Collections.Generic;
using Lean.Touch;
using UnityEngine;

public class ScenePantry: Scene
{
    [SerializeField]
    private GameObject cetakan;

    [SerializeField]
    private GameObject coklatCetak;


    /// <summary>
    /// True from the start of a pour until the cetakan's scale tween completes, which blocks a
    /// second pour in between.
    /// </summary>
    private bool tuangCoklat;
    string idPlayAnim;
    [SerializeField]
    private GameObject coklatMangkok;
    [SerializeField]
    private Animator animCoklat;
    [SerializeField]
    private GameObject btn_next;
    [SerializeField]
    private GameObject jamWeker;
    private bool sudahBukaKulkas;
    private GameObject tangantaps;
    private bool kulkasBuka;
    private Vector2 scaleCoklat;
    private Vector2 posCoklat;
    [SerializeField]
    private Animator animKulkas;
    [SerializeField]
    private GameObject tutupKulkas;
    bool coklatsudahbeku;
    private bool clickNextScene;

    private void Start()
    {
        if(Reg.firstPlay == false)
        {
            tangantaps = Instantiate(Resources.Load<GameObject>("Prefab/tanganTaps"));
            LeanTween.moveLocal(tangantaps, new Vector2(-6.05f, -2.9f), 0);
        }
    }

    /// <summary>
    /// Fungsi untuk menuangkan coklat ke dalam cetakan
    /// </summary>
    /// <param name="id"></param>
    public void TuangCoklat(string id)
    {
        // Pours are refused while one is in progress or while Reg.chocoInFreezer is set. The id
        // must match a case exactly, capitals included. An id that matches no case leaves
        // coklatSelected empty and idPlayAnim unchanged.
        if(tuangCoklat == false && Reg.chocoInFreezer == false)
        {
            LeanTween.scale(coklatCetak,new Vector2(0,0), 0);
            coklatMangkok.SetActive(true);
            Reg.coklatSelected = string.Empty;
            GameObject gliter = Instantiate(Resources.Load<GameObject>("Prefab/glitercoklat"));
            switch (id)
            {
                case "coklat":
                idPlayAnim = "coklat idle";
                Reg.coklatSelected = "Coklat";
                LeanTween.moveLocal(gliter, new Vector2(-5.58f, -2.14f), 0);
                break;
                case "vanila":
                idPlayAnim = "vanilla idle";
                Reg.coklatSelected = "Vanila";
                LeanTween.moveLocal(gliter, new Vector2(-4f, -3.97f), 0);
                break;
                case "marble":
                idPlayAnim = "marble idle";
                Reg.coklatSelected = "Marble";
                LeanTween.moveLocal(gliter, new Vector2(-0.15f, -1.79f), 0);
                break;
                case "Matcha":
                idPlayAnim = "matcha idle";
                Reg.coklatSelected ="Matcha";
                LeanTween.moveLocal(gliter, new Vector2(-1.3f, -3.8f), 0);
                break;
                case "starwberry":
                idPlayAnim = "strawberry idle";
                Reg.coklatSelected = "Strawberry";
                LeanTween.moveLocal(gliter, new Vector2(-2.8f, -1.87f), 0);
                break;

            }
            Resound.PlaySFX("pour", false);
            animCoklat.Play(idPlayAnim);
            tuangCoklat = true;
            if(tangantaps != null)
            {
                Destroy(tangantaps);
            }
        }
    }
    /// <summary>
    /// Fungsi setelah mengisi cetakan coklat
    /// </summary>
    public void CoklatUdahTuang()
    {
        // The sprite path combines chocolate type and shape; pouring "vanila" into the love
        // cetakan gives "kumpulan coklat/Vanila/love". If the shape matches no case below, the
        // previous scale and position stay in use.
        coklatCetak.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("kumpulan coklat/" + Reg.coklatSelected + "/" + Reg.cetakanSelected );
        GameObject obj = Instantiate(Resources.Load<GameObject>("Prefab/SprinkleStar"));
        switch (Reg.cetakanSelected)
        {
            case "box" :
            scaleCoklat = new Vector2(1.9f,1.9f);
            posCoklat = new Vector2(0.12f, -2.54f);
            break;
            case "love" :
            scaleCoklat = new Vector2(1.9f,1.9f);
            posCoklat = new Vector2(0.12f, -2.21f);
            break;
            case "round" :
            scaleCoklat = new Vector2(1.9f,1.9f);
            posCoklat = new Vector2(-0.11f, -2);
            break;
            case "star" :
            scaleCoklat = new Vector2(1.8f,1.8f);
            posCoklat = new Vector2(0.17f, -1.9f);
            break;
            case "cat" :
            scaleCoklat = new Vector2(1.9f,1.9f);
            posCoklat = new Vector2(0.2f, -2.5f);
            break;
        }
            LeanTween.moveLocal(coklatCetak,posCoklat, 0); 
            LeanTween.scale(coklatCetak, scaleCoklat, 1.5f)
            .setOnComplete(()=>
            {
                // The door opens only the first time a pour finishes, because kulkasBuka stays
                // true afterwards. Later pours only hide the bowl and release the pour lock.
                if(kulkasBuka == false)
                {
                    Resound.PlaySFX("kulkasBuka", false);
                    animKulkas.Play("kulkas buka");
                    kulkasBuka = true;
                    // PlayAnimTutupKulkas checks for this exact step value before it will close
                    // the door.
                    Reg.StepMakeChocolate = "chocoInFreezer";
                    cetakan.GetComponent<BoxCollider2D>().enabled = true;
                    if(Reg.firstPlay == false)
                    {
                        tangantaps = Instantiate(Resources.Load<GameObject>("Prefab/tanganTaps"));
                        LeanTween.moveLocal(tangantaps, new Vector2(2.9f, -3.9f), 0);
                    }
                }
                coklatMangkok.SetActive(false);
                tuangCoklat = false;
                
            });
    }
    
    /// <summary>
    /// Once coklatsudahbeku is set, every frame restarts a 0.2 s scale tween and rewrites the drag
    /// target to (3.55, -1.85) with the name "coklatdiplate". The collider is re-enabled only while
    /// it still exists.
    /// </summary>
    void Update()
    {
        if (coklatsudahbeku)
        {
            LeanTween.scale(cetakan,new Vector2(0.28f,0.28f),0.2f);
            cetakan.GetComponent<DraggedObject>().targetPos = new Vector3(3.55f, -1.85f);
            cetakan.GetComponent<DraggedObject>().nameGameObject = "coklatdiplate";
            if (cetakan.GetComponent<BoxCollider2D>() != null)
            {
                cetakan.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
    }
    /// <summary>
    /// Fungsi player menutup kulkas
    /// </summary>
    public void TutupKulkas()
    {
       StartCoroutine(PlayAnimTutupKulkas(1));
    }

    /// <summary>
    /// After a 1 s wait, the door closes only if the step is still "chocoInFreezer"; the step then
    /// moves on, so further calls do nothing. Sorting order 12 draws the door over lower-ordered
    /// sprites, and jamWeker appears 0.5 s later.
    /// </summary>
    private IEnumerator PlayAnimTutupKulkas(float v)
    {
        yield return new WaitForSeconds(v);
        if(Reg.StepMakeChocolate == "chocoInFreezer")
        {
            animKulkas.Play("kulkas nutup");
            Resound.PlaySFX("kulkastutup", false);
            tutupKulkas.GetComponent<SpriteRenderer>().sortingOrder = 12;
            StartCoroutine(AlramActived(0.5f));
            Reg.StepMakeChocolate = "tutup pintu freezer";
        }
    }
    /// <summary>
    /// fungsi player membuka kulkas
    /// </summary>
    public void BukaKulkas()
    {
        // Reopening works only after Reg.coklatSudahBeku is set. It removes the door's collider so
        // the door cannot be closed again, drops the door to sorting order 2, and makes the
        // cetakan draggable.
        if (Reg.coklatSudahBeku)
        {
            GameObject exe = Instantiate(Resources.Load<GameObject>("Prefab/Effect/Exe"));
        LeanTween.moveLocal(exe, new Vector2(-3.86f, 2.12f), 0);
        
        animKulkas.Play("kulkas buka");
        Destroy(tutupKulkas.GetComponent<BoxCollider2D>());
        tutupKulkas.GetComponent<SpriteRenderer>().sortingOrder = 2;
        cetakan.GetComponent<BoxCollider2D>().enabled = true;

        print("buka kulkas");
        Destroy(tangantaps);
        btn_next.SetActive(true);
        coklatsudahbeku = true;
        }
        
    }
    private IEnumerator AlramActived(float v)
    {
        yield return new WaitForSeconds(v);
        jamWeker.SetActive(true);
    }

    /// <summary>
    /// Re-enables the door collider and spawns a tanganTaps object, whatever the value of
    /// Reg.firstPlay.
    /// </summary>
    public void EnableTaps()
    {
        tutupKulkas.GetComponent<BoxCollider2D>().enabled = true;
        tangantaps = Instantiate(Resources.Load<GameObject>("Prefab/tanganTaps"));
        LeanTween.moveLocalX(tangantaps, -3.8f, 0);
        LeanTween.scale(tangantaps, new Vector2(1,1), 0);
    }

    public void Btn_nextStep()
    {
        if(clickNextScene == false)
        {
            btn_next.GetComponent<ImageSwitcher>().ActiveImage = 1;
            SceneSwitchR.To("SceneSparkle", false);
            clickNextScene = true; 
        }
    }
}

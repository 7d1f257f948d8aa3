/*
 * Runs the order counter. After delaySelectCetakan seconds, balonKata shows a random order drawn
 * from the unlocked shapes and chocolate types, and that order is written to Reg.ordercetakan and
 * Reg.orderCoklat. HandleClick takes the player's shape choice, stores it in Reg.cetakanSelected,
 * plays the customer's reaction and switches to Pantry after 1 s. sudahPilihCetakan is true only
 * between the order appearing and the first accepted click, so clicks outside that window are
 * ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lean.Touch;
using UnityEngine;

public class SceneResepsionis: Scene
{
    string ordersCetakan;
    [SerializeField]
    private GameObject selectCetakan;
    [SerializeField]
    private float delaySelectCetakan;
    [SerializeField]
    private CheckUnlock checkUnlock;
    [SerializeField]
    private GameObject balonKata;
    [SerializeField]
    private GameObject cetakanUp;
    [SerializeField]
    private GameObject cetakanDown;
    [SerializeField]
    private GameObject coklat;
    /// <summary>
    /// Placed in the scene. It is destroyed in Start when Reg.firstPlay is set, and otherwise shown
    /// together with the order.
    /// </summary>
    [SerializeField]
    private GameObject tanganTaps;
    [SerializeField]
    private GameObject canvasStory;

    private bool sudahPilihCetakan;
    void Start()
    {

        StartCoroutine(MunculCetakan(delaySelectCetakan));

        if (Reg.firstPlay)
        {
            Destroy(tanganTaps);
        }
    }

    public void TestUnlock()
    {
        ItemManager.UnlockItem();

    }

    /// <summary>
    /// Delay menunjukkan pemilihan cetakan dan menunjukkan pesanan
    /// </summary>
    /// <param name="delaySelectCetakan"></param>
    /// <returns></returns>
    private IEnumerator MunculCetakan(float delaySelectCetakan)
    {
        yield return new WaitForSeconds(delaySelectCetakan);
        balonKata.SetActive(true);
        RandomWish();
        sudahPilihCetakan = true;

        if(Reg.firstPlay == false)
        {
            tanganTaps.SetActive(true);
        }
    }
    /// <summary>
    /// Memilih pesanan secara acak
    /// </summary>
    public void RandomWish()
    {
        // Both lists collect the ids 0 to 4 that ItemManager reports as unlocked. If either list
        // is empty, the method returns without touching the previous order or sprites.
        var allUnlockedShape = new List<int>();
        var allUnlockedChoco = new List<int>();
        for(int i = 0; i < 5; i++)
        {
            if(ItemManager.ItemUnlocked(ItemType.Shapes, i))
            {
                allUnlockedShape.Add(i);
            }
            if(ItemManager.ItemUnlocked(ItemType.Chocolates, i))
            {
                allUnlockedChoco.Add(i);
            }
        }
        if(allUnlockedShape.Count <= 0)
        {
            return;
        }
        if(allUnlockedChoco.Count <= 0)
        {
            return;
        }

        // The int Random.Range excludes its top, so each index is a valid list position. For
        // example, unlocked shapes {0, 2} give index 0 or 1, and index 1 selects shape 2, round.
        int shapeIndex = UnityEngine.Random.Range(0, allUnlockedShape.Count);
        int chocoIndex = UnityEngine.Random.Range(0, allUnlockedChoco.Count);
        
        int shapeId = allUnlockedShape[shapeIndex];
        int chocoId = allUnlockedChoco[chocoIndex];
        // A first play always orders shape 0 with chocolate 0, which is box with "Coklat",
        // whatever was drawn above.
        if(Reg.firstPlay == false)
        {
            shapeId = 0;
            chocoId = 0;
        }

        // Shape ids 0 to 4 map to box, love, round, cat and star. Each case sets both cetakan
        // halves, nudges the coklat preview to fit that shape, and records the shape name.
        switch (shapeId)
        {
            case 0:
            cetakanUp.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Cetakan/box up");
            cetakanDown.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Cetakan/box down");
            LeanTween.moveLocal(coklat, new Vector2(0.03f, -0.05f), 0);
            Reg.ordercetakan = "box";
            break;
            case 1:
            cetakanUp.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Cetakan/love up");
            cetakanDown.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Cetakan/love down");
            LeanTween.moveLocal(coklat, new Vector2(0.05f, -0.02f), 0);
            Reg.ordercetakan = "love";
            break;
            case 2:
            cetakanUp.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Cetakan/round up");
            cetakanDown.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Cetakan/round down");
            LeanTween.moveLocal(coklat, new Vector2(0.06f, 0f), 0);
            Reg.ordercetakan = "round";
            break;
            case 3:
            cetakanUp.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Cetakan/cat up");
            cetakanDown.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Cetakan/cat down");
            LeanTween.moveLocal(coklat, new Vector2(0.05f, -0.05f), 0);
            Reg.ordercetakan = "cat";
            break;
            case 4:
            cetakanUp.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Cetakan/star up");
            cetakanDown.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Cetakan/star down");
            LeanTween.moveLocal(coklat, new Vector2(0.06f, 0f), 0);
            Reg.ordercetakan = "star";
            break;

        }

        // Chocolate ids map to the same names ScenePantry stores in Reg.coklatSelected.
        switch (chocoId)
        {
            case 0:
            Reg.orderCoklat = "Coklat";
            break;
            case 1:
            Reg.orderCoklat = "Strawberry";
            break;
            case 2:
            Reg.orderCoklat = "Marble";
            break;
            case 3:
            Reg.orderCoklat = "Vanila";
            break;
            case 4:
            Reg.orderCoklat = "Matcha";
            break;
        }

        // The path follows "kumpulan coklat/<type>/<shape>"; for example, shape 4 with chocolate 4
        // loads "kumpulan coklat/Matcha/star".
        coklat.GetComponent<SpriteRenderer>().sprite =  Resources.Load<Sprite>("kumpulan coklat/" + Reg.orderCoklat + "/" + Reg.ordercetakan);     
    }

    /// <summary>
    /// id is the chosen shape name. The Control prefab is parented to canvasStory and moved to a
    /// fixed x for each shape at y -212, for example -178 for love. Clearing sudahPilihCetakan
    /// makes only the first click count.
    /// </summary>
    public override void HandleClick(string id, string value)
    {
        if(sudahPilihCetakan)
        {
            GameObject control = Instantiate(Resources.Load<GameObject>("Prefab/Control"));
            control.SetParent(canvasStory, false);
            StartCoroutine(GantiScene(1));
            Reg.cetakanSelected = id;
            Resound.PlaySFX("click", false);
            ExpressionCustomer();
            if(tanganTaps != null)
            {
                tanganTaps.SetActive(false);
            }
            sudahPilihCetakan = false;
            switch (id)
            {
                case "box":
                LeanTween.move(control.GetComponent<RectTransform>(), new Vector2(-357, -212), 0);
                break;
                case "love":
                LeanTween.move(control.GetComponent<RectTransform>(), new Vector2(-178, -212), 0);
                break;
                case "round":
                LeanTween.move(control.GetComponent<RectTransform>(), new Vector2(9, -212), 0);
                break;
                case "cat":
                LeanTween.move(control.GetComponent<RectTransform>(), new Vector2(195, -212), 0);
                break;
                case "star":
                LeanTween.move(control.GetComponent<RectTransform>(), new Vector2(361, -212), 0);
                break;
            }
        }
    }

    /// <summary>
    /// The switch to Pantry comes 1 s after the click. tanganTaps is destroyed afterwards if it
    /// still exists.
    /// </summary>
    private IEnumerator GantiScene(float v)
    {
        yield return new WaitForSeconds(v);
        SceneSwitchR.To("Pantry", false);
        if(tanganTaps!= null)
        {
          Destroy(tanganTaps);  
        }
    }
    /// <summary>
    /// ekspresi customer
    /// </summary>
    private void ExpressionCustomer()
    {
        GameObject animPengunjung = GameObject.Find("Anim pengunjung");
        // Only the shape is compared: a match plays "seneng" and anything else plays "sedih".
        if(Reg.cetakanSelected != Reg.ordercetakan)
        {
           animPengunjung.GetComponent<Animator>().Play("sedih");
        }else
        {
            animPengunjung.GetComponent<Animator>().Play("seneng");
        }
    }

}

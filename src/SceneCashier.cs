/*
 * Runs the cashier step: the chocolate carried over from the fruit scene is put in the box, then
 * the box goes into the bag and the bag to the customer, who pays with a random number of coins.
 * InputBoxToBag, BoxIntoBag and BagToBuyer each remove or enable drag components so that only the
 * next object in the chain can be moved. When SudahBayar has counted pay coins, CustomerLeave
 * clears the coins and shows the next button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lean.Touch;
using UnityEngine;
using UnityEngine.UI;

public class SceneCashier: Scene
{
    [SerializeField]
    private GameObject box;
    [SerializeField]
    private GameObject tutup_box;

    [SerializeField]
    private GameObject bag;

    [SerializeField]
    private GameObject bagDlm;

    [SerializeField]
    private Animator animMesinKasir;

    [SerializeField]
    private GameObject customer;

    [SerializeField]
    private Animator animCustomer;

    [SerializeField]
    private GameObject btn_next;

    [SerializeField]
    private Text harga;

    [SerializeField]
    private GameObject[] coinCustomer;
    [SerializeField]
    private Vector2[] PosCoin;
    [SerializeField]
    private GameObject congrate;
    [SerializeField]
    private GameObject rainingStar;

    /// <summary>
    /// Created in Start only when Reg.firstPlay is false, which is why every use below checks it
    /// for null first.
    /// </summary>
    private GameObject tanganTaps;


    /// <summary>
    /// Number of coins the customer hands over, set by CustomerPay. SudahBayar counts the coins
    /// received in totalCoin and compares that count with pay.
    /// </summary>
    private int pay;
    private int totalCoin;
    private int duit;
    private bool sudahKlik;
    void Start()
    {
        ChocolateInBox();
        if(!Reg.firstPlay)
        {
            tanganTaps = Instantiate(Resources.Load<GameObject>("Prefab/tanganTaps"));
            LeanTween.scale(tanganTaps, new Vector2(0.8f, 0.8f), 0);
            LeanTween.moveLocal(tanganTaps, new Vector2(0.82f, -3.72f), 0);
        }
    }

    void ChocolateInBox()
    {
        // Finds the chocolate by its shape name and removes its PolygonCollider2D so it can no
        // longer be touched. It is then parented to the box, and the zero-duration tweens apply
        // scale 0.2 and the position at once.
        GameObject obj = GameObject.Find(Reg.cetakanSelected);
        Destroy(obj.GetComponent<PolygonCollider2D>());
        obj.SetParent(box, false);
        LeanTween.scale(obj, new Vector2(0.2f, 0.2f), 0);
        LeanTween.moveLocal(obj, new Vector2(0f, -0.25f), 0);
    }
    /// <summary>
    /// fungsi untuk men set ke kotak
    /// </summary>
    public void InputBoxToBag()
    {
        // Removing the lid's drag components leaves the lid fixed once it is closed. Only after
        // that does the box get its collider and smooth dragging, which makes the box the next
        // object that can be dragged.
        Destroy(tutup_box.GetComponent<LeanTranslateSmooth>());
        Destroy(tutup_box.GetComponent<LeanSelectable>());
        box.GetComponent<BoxCollider2D>().enabled = true;
        box.GetComponent<LeanTranslateSmooth>().enabled = true;
        GameObject star = Instantiate(Resources.Load<GameObject>("Prefab/Effect/starsChange"));
        LeanTween.moveLocal(star, new Vector2(-1.77f, -2.95f), 0);
    }
    /// <summary>
    /// fungsi utuk memasukkan kotak kedalam tas
    /// </summary>
    public void BoxIntoBag()
    {
        // Three chained tweens run in order: slide over the bag in 0.5 s, scale to 0.8 instantly,
        // then drop for 0.5 s. Each one starts in the previous one's callback, so the bag becomes
        // draggable only after the box is destroyed.
        LeanTween.moveLocal(box, new Vector2(-5.27f, 1.1f), 0.5f)
            .setOnComplete(() =>
            {
                Destroy(box.GetComponent<LeanTranslateSmooth>());
                Destroy(box.GetComponent<LeanSelectable>());
                LeanTween.scale(box, new Vector2(0.8f, 0.8f), 0)
                    .setOnComplete(() =>
                    {
                        bag.GetComponent<SpriteRenderer>().sortingOrder = 22;
                        LeanTween.moveLocalY(box, -1.78f, 0.5f)
                        .setOnComplete(() =>
                        {
                           Destroy(box);
                           bag.GetComponent<BoxCollider2D>().enabled = true;
                           bag.GetComponent<LeanTranslateSmooth>().enabled = true;
                            
                            GameObject star = Instantiate(Resources.Load<GameObject>("Prefab/Effect/starsChange"));
                            LeanTween.moveLocal(star, new Vector2(-4.8f, -2.3f), 0);
                        });
                    });
            });
    }
    /// <summary>
    /// Fungsi untuk memberikan coklat kepada customer
    /// </summary>
    public void BagToBuyer()
    {
        Destroy(bag.GetComponent<BoxCollider2D>());
        Destroy(bag.GetComponent<LeanTranslateSmooth>());
        // CustomerPay runs only once the 0.2 s shrink has finished, and the bag is destroyed in
        // that same callback.
        LeanTween.scale(bag, new Vector2(0, 0), 0.2f)
        .setOnComplete(()=>
        {
             CustomerPay();
             Destroy(bag);
        });

        GameObject animPengunjung = GameObject.Find("Anim pengunjung");
        // Only the shape is compared, not the chocolate type. For example, a love chocolate for a
        // box order plays "sedih".
        if (Reg.cetakanSelected != Reg.ordercetakan)
        {
           animPengunjung.GetComponent<Animator>().Play("sedih");
        }else
        {
            animPengunjung.GetComponent<Animator>().Play("seneng");
        }
        GameObject star = Instantiate(Resources.Load<GameObject>("Prefab/Effect/starsChange"));
        LeanTween.moveLocal(star, new Vector2(-4.2f, 0.8f), 0);

    }
    /// <summary>
    /// Fungsi berisikan customer membayar
    /// </summary>
    void CustomerPay()
    {
        if(tanganTaps != null)
        {
            tanganTaps.SetActive(false);
        }

        // The int Random.Range excludes its upper bound, so pay is 3 to 6, and coinCustomer and
        // PosCoin need at least six entries. With pay 4, coins 0 to 3 tween to their slots and the
        // rest stay where they are.
        pay = UnityEngine.Random.Range(3,7);
        for(int i = 0; i < pay; i++)
        {
            LeanTween.scale(coinCustomer[i], new Vector2(1.3f, 1.3f), 0.5f);
            LeanTween.moveLocal(coinCustomer[i], PosCoin[i], 0.5f);
        }
        animMesinKasir.Play("buka");
        Resound.PlaySFX("kasir", false);
    }
    /// <summary>
    /// Fungsi dari sent coin
    /// </summary>
    public void SudahBayar()
    {
        if(tanganTaps!=null)
        {
            Destroy(tanganTaps);
        }
        // The customer leaves only on the call where the count exactly reaches pay, for example
        // the fourth call when pay is 4.
        totalCoin++;
          if(totalCoin == pay)
          {
              StartCoroutine(CustomerLeave(0.5f));
              animCustomer.Play("jalan");
          }
    }
    /// <summary>
    /// Fungsi tampil harga total
    /// </summary>
    /// <param name="JenisCoin"></param>
    public void HargaTotal(string JenisCoin)
    {
        // Any coin other than "emas" counts as 5. For example, two "emas" coins and one other coin
        // show 25.
        if(JenisCoin == "emas")
        {
            duit += 10;
        }else
        {
            duit += 5;
        }
        harga.text = duit.ToString();
    }
    /// <summary>
    /// fungsi customer pergi
    /// </summary>
    /// <param name="v"></param>
    /// <returns></returns>
    private IEnumerator CustomerLeave(float v)
    {
        yield return new WaitForSeconds(v);
        // Every coin is destroyed, including those beyond pay, before the customer moves to x
        // 12.41 over 5 s.
        for(int i = 0; i<coinCustomer.Length; i++)
        {
            Destroy(coinCustomer[i]);
        }
        
        animMesinKasir.Play("tutup");
        LeanTween.moveLocalX(customer, 12.41f, 5)
       .setOnComplete(()=>
        {
            Destroy(customer);
            btn_next.SetActive(true);
            congrate.SetActive(true);
            rainingStar.SetActive(true);
        });
    }
    /// <summary>
    /// Fungsi untuk kembali ke resepsionis
    /// </summary>
    public void Btn_nextScene()
    {
        if (sudahKlik == false)
        {
            btn_next.GetComponent<ImageSwitcher>().ActiveImage = 1;
            ItemManager.UnlockItem();
            sudahKlik = true;
            // Reg.firstPlay is set and saved only on the first finished order, so later scenes
            // skip their tanganTaps objects.
            if (Reg.firstPlay == false)
            {               
                Reg.firstPlay = true;
                Savegame.Save();
            }
            Savegame.Reset();
            // servingOrder alternates between two paths. From 0 it becomes 1 and the switch gets
            // false; from 1 it resets to 0 and the switch gets true, so every second order takes
            // the true path.
            if (Reg.servingOrder == 1)
            {
                SceneSwitchR.To("Resepsionis", true);
                Reg.servingOrder = 0;
            }
            else
            {
                Reg.servingOrder++;
                SceneSwitchR.To("Resepsionis", false);
            }
        }
    }
    public GameObject panels;
    public GameObject backgroundUI;
    public void CloseUIReward()
    {
        panels.SetActive(false);
        backgroundUI.SetActive(false);
    }
    /// <summary>
    /// step untuk packing coklat
    /// </summary>
    public void StepPackingCoklat(int step)
    {
        // Steps 1 to 3 move tanganTaps to the next packing target. Step 4 reactivates it, because
        // CustomerPay hid it, and places it near the coins; any other step value does nothing.
        if(tanganTaps != null)
        {
            if(step==1)
            {
               LeanTween.moveLocal(tanganTaps, new Vector2(-2.1f, -2.92f), 0);
            }
            if(step == 2)
            {
               LeanTween.moveLocal(tanganTaps, new Vector2(-5.37f, -1.65f), 0);
            }
            if(step == 3)
            {
               LeanTween.moveLocal(tanganTaps, new Vector2(-5.09f, 0.5f), 0);
            }
            if(step == 4)
            {
                print("dragCoin");
                tanganTaps.SetActive(true);
               LeanTween.moveLocal(tanganTaps, new Vector2(4.28f, -3.77f), 0);
            }
        }
    }
}

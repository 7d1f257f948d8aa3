// The SceneCashier scene: the box with its lid, the bag, the till, the customer with six coins
// (gold "emas" and silver) to drag into the till, the price, congratulations and star rain, the
// reward panels; the star effect.
using Lean.Touch;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Host
{
    static partial void RegisterCashier()
    {
        // The scene name and BuildCashier are handed to Engine together; the prefab below is
        // registered beside it.
        Engine.RegisterScene("SceneCashier", BuildCashier);
        Prefab("Prefab/Effect/starsChange", () => Effect("starsChange", 1f));
    }

    static void BuildCashier()
    {
        MainCamera();
        // The customer is built first, because its position is copied to every coin below.
        var customer = Customer("idle", new Vector3(-4.2f, 0.5f, 0));
        var box = Sprite("kotak", null, "Cashier/kotak", typeof(BoxCollider2D), typeof(LeanTranslateSmooth), typeof(LeanSelectable));
        box.transform.localPosition = new Vector3(-2.1f, -2.92f, 0);
        // The chained assignment turns off the box's collider and smooth translation together. The
        // lid, its child, keeps both of its own enabled.
        box.GetComponent<BoxCollider2D>().enabled = box.GetComponent<LeanTranslateSmooth>().enabled = false;
        var lid = Sprite("tutup kotak", box, "Cashier/tutup kotak", typeof(BoxCollider2D), typeof(LeanTranslateSmooth), typeof(LeanSelectable));
        lid.transform.localPosition = new Vector3(2.9f, -0.8f, 0);
        var bag = Sprite("tas", null, "Cashier/tas", typeof(BoxCollider2D), typeof(LeanTranslateSmooth));
        bag.transform.localPosition = new Vector3(-5.27f, -1.78f, 0);
        bag.GetComponent<BoxCollider2D>().enabled = bag.GetComponent<LeanTranslateSmooth>().enabled = false;
        var bagIn = Sprite("tas dalam", bag, "Cashier/tas dalam");
        var till = Sprite("mesin kasir", null, "Cashier/mesin kasir", typeof(Animator), typeof(AnimationEvent));
        till.transform.localPosition = new Vector3(4.5f, -2.5f, 0);
        var canvas = Ui("Canvas");
        var next = Button("btn_next", canvas);
        next.SetActive(false);
        var price = Ui("harga", canvas, typeof(Text)).GetComponent<Text>();
        price.text = "0";
        var coins = new GameObject[6];
        var held = new Vector2[6];
        for (int i = 0; i < 6; i++)
        {
            // Even indexes are emas and odd ones perak, so coins 1, 3 and 5 are emas and coins 2,
            // 4 and 6 are perak.
            string kind = i % 2 == 0 ? "emas" : "perak";
            coins[i] = Sprite("coin " + (i + 1), null, "Cashier/koin " + kind, typeof(BoxCollider2D), typeof(LeanTranslateSmooth), typeof(dragCoin));
            // Every coin starts at the customer's position with zero scale.
            coins[i].transform.localPosition = customer.transform.localPosition;
            coins[i].transform.localScale = Vector3.zero;
            Set(coins[i].GetComponent<dragCoin>(), ("shine", Sprite("shine", coins[i], "Cashier/shine")),
                ("posTarget", new Vector2(3.9f + 0.3f * i, -3.5f)), ("jenisCoin", kind));
            // Held positions step 0.6, from (-3.5, -0.8) to (-0.5, -0.8), and sit at the same
            // indexes as the coins.
            held[i] = new Vector2(-3.5f + 0.6f * i, -0.8f);
        }
        var congrate = Ui("congrate", canvas);
        var panels = Ui("panels", congrate, typeof(Image), typeof(Button));
        var background = Ui("backgroundUI", congrate, typeof(Image));
        congrate.SetActive(false);
        var rain = Obj("rainingStar", null, typeof(ParticleSystem));
        rain.SetActive(false);
        // Each tuple names a SceneCashier member; panels and backgroundUI are assigned directly
        // after.
        var cashier = Set(Obj("SceneManager").AddComponent<SceneCashier>(), ("box", box), ("tutup_box", lid), ("bag", bag), ("bagDlm", bagIn),
            ("animMesinKasir", till.GetComponent<Animator>()), ("customer", customer), ("animCustomer", customer.GetComponent<Animator>()),
            ("btn_next", next), ("harga", price), ("coinCustomer", coins), ("PosCoin", held), ("congrate", congrate), ("rainingStar", rain));
        cashier.panels = panels;
        cashier.backgroundUI = background;
        OnClick(next, cashier.Btn_nextScene);
        OnClick(panels, cashier.CloseUIReward);
        // Each touch-up runs its action first and then StepPackingCoklat with 1, 2 or 3. Step 4
        // comes from the till's animation completing.
        OnTouch(lid, up: () => { cashier.InputBoxToBag(); cashier.StepPackingCoklat(1); }, lean: true);
        OnTouch(box, up: () => { cashier.BoxIntoBag(); cashier.StepPackingCoklat(2); }, lean: true);
        OnTouch(bag, up: () => { cashier.BagToBuyer(); cashier.StepPackingCoklat(3); }, lean: true);
        // Down and up go to each coin's own dragCoin.
        foreach (var coin in coins) OnTouch(coin, down: coin.GetComponent<dragCoin>().Drag, up: coin.GetComponent<dragCoin>().Undrag, lean: true);
        // Both events are created before the listener is added, and onComplete is reached through
        // the value Set returns.
        Set(till.GetComponent<AnimationEvent>(), ("onStart", new UnityEvent()), ("onComplete", new UnityEvent()))
            .onComplete.AddListener(() => cashier.StepPackingCoklat(4));
    }
}

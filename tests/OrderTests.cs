/*
 * Plays the order scenes one at a time, with Reg preset as the earlier scenes would leave it:
 * sprinkles, fruit toppings, packing and payment at the cashier, the tutorial hints and a full
 * recorded order. Begin starts the host, so it must come first in each test. Drop imitates a drag
 * by pressing a fruit, moving the mouse and releasing, with a contact to the love mould in between
 * when the fruit should land. Asserts read scene objects, animator states, Reg and PlayerPrefs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Lean.Touch;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OrderTests : TestBase
{
    /// <summary>Starts the host and loads the scene with Reg as the reception and pantry leave it.</summary>
    static void Begin(string scene, bool tutorialDone = false)
    {
        Host.Start();
        Reg.cetakanSelected = Reg.ordercetakan = "love";
        Reg.coklatSelected = "Vanila";
        Reg.customerCome = true;
        Reg.idBaju = "Baju 2";
        Reg.idRambutDpn = "Rambut depan 5";
        Reg.idFace = "6 Muka senyum";
        // firstPlay true marks the tutorial as done, which hides the hints.
        Reg.firstPlay = tutorialDone;
        Run("load " + scene);
    }

    static void Drop(string fruit, bool onChocolate)
    {
        // The release point is the same either way; only the contact with love decides whether the
        // fruit lands on the chocolate.
        Run($"press \"buah {fruit}\"", "mouse -1 -1");
        if (onChocolate) Run($"contact {fruit} love");
        Run("mouse -1 -1 up");
    }

    [Fact]
    public void SprinklesPourOnceThenShowOnTheChocolate()
    {
        Begin("SceneSparkle");
        // The second tap is ignored while the first pour plays, so Sprinkles 3 stays selected.
        Run("tap \"Sprinkles 3\"", "tap \"Sprinkles 5\"");
        Assert.True(Find("sprinkles tuang").activeSelf);
        Assert.Equal("Sprinkles 3", Get<Animator>("sprinkles tuang").state);
        Assert.Equal("Sprinkles 3", Reg.SprinklesSelected);

        // Firing the animation event by hand ends the pour and puts that sprinkle's love sprite on
        // the chocolate.
        Run("call \"sprinkles tuang\" AnimationEvent.OnCompleteAnimation");
        Assert.Equal("Sprinkles/Sprinkles 3/love", Get<SpriteRenderer>("sprinkle").sprite.path);
        Assert.False(Find("sprinkles tuang").activeSelf);
        Assert.False(Find("btn_next").activeSelf);
        // btn_next appears only after about 0.6 s.
        Run("wait 0.6");
        Assert.True(Find("btn_next").activeSelf);
        Run("tap btn_next");
        Assert.Contains("[scene] Scenefruit", output.ToString());
    }

    [Fact]
    public void FruitDroppedOnTheChocolateStaysAndGoesToTheCashier()
    {
        Begin("Scenefruit");
        Drop("stroberi", true);
        Assert.Equal("ParentTopping", Find("stroberi").transform.parent.name);
        // The landed fruit is moved under ParentTopping and loses its DragTopping, so it can no
        // longer be dragged.
        Assert.Null(Get<DragTopping>("stroberi"));
        Assert.True(Find("btn_next").activeSelf);

        Drop("ceri", false);
        // A fruit let go away from the chocolate is gone within 0.6 s.
        Run("wait 0.6");
        Assert.Null(Find("ceri"));

        Run("tap btn_next", "wait 0.1");
        Assert.Equal("SceneCashier", Engine.CurrentScene);
        Assert.Equal("kotak", Find("love").transform.parent.name);
        Assert.Equal("stroberi", Find("ParentTopping").transform.GetChild(0).name);
    }

    [Fact]
    public void CashierPacksAndIsPaidThenTheNextItemUnlocks()
    {
        Begin("Scenefruit");
        Drop("stroberi", true);
        // The bag and the box are pressed before the lid is on. Neither has an active collider
        // yet, which gives two refusals in the log.
        Run("tap btn_next", "wait 0.1", "press tas", "mouse -4.2 0.5 up", "press kotak", "mouse -5.27 -1.78 up");
        Assert.Equal(2, Regex.Matches(output.ToString(), "no touch: (tas|kotak) has no collider on").Count);
        Run("press \"tutup kotak\"", "mouse -2.1 -2.92 up");
        // Closing the lid turns on the box's collider and removes the lid's LeanSelectable.
        Assert.True(Get<BoxCollider2D>("kotak").enabled);
        Assert.Null(Get<LeanSelectable>("tutup kotak"));
        Run("press kotak", "mouse -5.27 -1.78 up", "wait 1.2");
        Assert.Null(Find("kotak"));
        Assert.True(Get<BoxCollider2D>("tas").enabled);
        Run("press tas", "mouse -4.2 0.5 up", "wait 0.8");
        Assert.Null(Find("tas"));

        // Coins scaled above 1.29 are the paid ones. There must be 3 to 6, and always the first
        // ones in order, 1 to n.
        var paid = Enumerable.Range(1, 6).Where(i => Find("coin " + i).transform.localScale.x > 1.29f).ToList();
        Assert.InRange(paid.Count, 3, 6);
        Assert.Equal(Enumerable.Range(1, paid.Count), paid);
        int price = 0;
        foreach (int i in paid)
        {
            Assert.NotEqual("jalan", Get<Animator>("Anim pengunjung").state);
            // A sprite path ending in emas adds 10 and any other adds 5; for example, two such
            // coins and one other give 25.
            price += Get<SpriteRenderer>("coin " + i).sprite.path.EndsWith("emas") ? 10 : 5;
            // Each coin is dragged twice, and the shown price rises only by that coin's value, so
            // a second drag of the same coin is not counted.
            Run($"press \"coin {i}\"", "mouse 4.5 -2.5 up", $"press \"coin {i}\"", "mouse 4.5 -2.5 up");
            Assert.Equal(price.ToString(), Get<Text>("harga").text);
        }
        // The customer walks off only after the last coin.
        Assert.Equal("jalan", Get<Animator>("Anim pengunjung").state);
        Assert.False(Find("btn_next").activeSelf);
        // Within 6 s the customer is gone, and btn_next and congrate appear.
        Run("wait 6");
        Assert.Null(Find("Anim pengunjung"));
        Assert.True(Find("btn_next").activeSelf && Find("congrate").activeSelf);

        Run("tap btn_next");
        // Finishing the order unlocks item (0, 2) and stores FIrstPlay as 1.
        Assert.True(ItemManager.ItemUnlocked(0, 2));
        Assert.Equal(1, PlayerPrefs.GetInt("FIrstPlay"));
        Assert.Contains("[scene] Resepsionis", output.ToString());
    }

    [Fact]
    public void HintsShowOnlyUntilTheTutorialIsDone()
    {
        foreach (bool done in new[] { false, true })
        {
            Begin("SceneSparkle", done);
            // Hints are looked up with ?. because one may be absent, and == true turns null into
            // false.
            Assert.Equal(!done, Find("glow piring 1")?.activeSelf == true);
            Run("load Scenefruit");
            Assert.Equal(!done, Find("tangan").activeSelf);
            Drop("stroberi", true);
            Assert.True(Get<SpriteRenderer>("tangan") == null && Find("tangandrag")?.activeInHierarchy != true);
            Run("tap btn_next", "wait 0.1");
            // The tap hint is cloned into the cashier scene only while the tutorial is not done.
            Assert.Equal(!done, Find("tanganTaps(Clone)") != null);
            // A Restart between rounds makes the second run start clean.
            Restart();
        }
    }

    [Fact]
    public void OnlyUnlockedFruitsOpenAndTheChocolateHoldsNineToppings()
    {
        // With these items unlocked, kiwi's lock plays Open and its animation event destroys it,
        // while anggur stays locked with its collider off.
        ItemManager.itemList[2][2] = ItemManager.itemList[2][3] = 1;
        Begin("Scenefruit");
        Assert.Null(Find("gembok jeruk"));
        Assert.True(Get<BoxCollider2D>("buah kiwi").enabled);
        Assert.False(Get<BoxCollider2D>("buah anggur").enabled);
        Assert.NotNull(Find("gembok anggur"));
        Assert.Equal("Open", Get<Animator>("anim gembok kiwi").state);
        Run("call \"anim gembok kiwi\" DestroyGembok.DestroyIt");
        Assert.Null(Find("gembok kiwi"));
        Run("press \"buah anggur\"", "mouse -1 -1 up");
        Assert.Contains("no touch: buah anggur has no collider on", output.ToString());
        Assert.Null(Find("anggur"));

        Drop("kiwi", true);
        var first = Find("kiwi");
        // Nine drops after the kiwi push it out: the chocolate keeps at most nine toppings.
        for (int i = 0; i < 9; i++) Drop("jeruk", true);
        Assert.True(first == null);
        Assert.Equal(9, Find("ParentTopping").transform.childCount);
    }

    [Fact]
    public void AWholeOrderIsKeptForTheNextStart()
    {
        Host.Start();
        int start = output.ToString().Length;
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "example", "order.txt"))) dir = dir.Parent;
        Run(File.ReadAllLines(Path.Combine(dir.FullName, "example", "order.txt")));
        string played = output.ToString().Substring(start);
        // "rror" matches both Error and error anywhere in the replayed part of the log.
        Assert.DoesNotContain("rror", played);
        Assert.Contains("[anim] mesin kasir: tutup", played);
        // The reception must load after the cashier scene.
        Assert.Contains("[scene] Resepsionis", played.Substring(played.IndexOf("[scene] SceneCashier")));

        Restart();
        // After Restart nothing is loaded yet, and the next Host.Start reads both the unlock and
        // firstPlay from the save.
        Assert.False(ItemManager.ItemUnlocked(0, 2) || Reg.firstPlay);
        Host.Start();
        Assert.True(ItemManager.ItemUnlocked(0, 2) && Reg.firstPlay);
        Run("tap btn_start", "wait 0.1");
        Assert.Equal("Open", Get<Animator>("anim gembok round").state);
    }
}

/*
 * Tests single components on objects built with the host helpers, driving frames, time, contacts
 * and method calls by hand. Each test sets serialized fields with Set and runs a frame before use,
 * so the components are set up. It then checks transforms, colliders, events and Reg.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host;

public class ComponentTests : TestBase
{
    [Fact]
    public void DropAreaKeepsItsOccupantWhenAnotherLeavesAndReportsEnterFirst()
    {
        // The area has a Rigidbody2D and a trigger collider, while a and b carry only colliders.
        // Contacts between them are what the area reports.
        var area = Obj("area", null, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(DropArea)).GetComponent<DropArea>();
        area.GetComponent<BoxCollider2D>().isTrigger = true;
        var a = Obj("a", null, typeof(BoxCollider2D));
        var b = Obj("b", null, typeof(BoxCollider2D));
        Engine.Frame();
        var seen = new List<(GameObject, GameObject)>();
        var left = new List<GameObject>();
        // This records the occupant at the moment of each enter. The pairs show that OnEnter fires
        // before CurrentGameObject changes: b enters while a is still current.
        area.OnEnter = go => seen.Add((go, area.CurrentGameObject));
        area.OnLeave = left.Add;

        Run("contact a area", "contact b area");
        Assert.Equal(new[] { (a, (GameObject)null), (b, a) }, seen);
        // When a leaves while b is still inside, occupancy passes to b rather than to null.
        Run("contact a area end");
        Assert.Same(b, area.CurrentGameObject);
        Run("contact b area end");
        Assert.Null(area.CurrentGameObject);
        Assert.Equal(new[] { a, b }, left);
    }

    [Fact]
    public void ClickEffectKeepsOneInstanceAcrossASceneLoad()
    {
        Host.Start();
        var first = Get<ClickEffect>("ClickEffect");
        Run("load Home");
        // Single fails if the scene load left a second ClickEffect among the objects, so one
        // instance survives the load.
        Assert.Same(first, Engine.Objects.Select(o => o.GetComponent<ClickEffect>()).Single(c => c != null));
    }

    [Fact]
    public void EfekBintangIsDestroyedOrOnlyHiddenAfterItsTime()
    {
        var gone = Obj("gone", null, typeof(EfekBintang));
        var kept = Obj("kept", null, typeof(EfekBintang));
        // Both expire after 1 s. At 0.9 s both are alive, and after another 0.2 s (1.1 s in all)
        // the default one is destroyed while the one with dontDestroyGameobject is only
        // deactivated.
        gone.GetComponent<EfekBintang>().currentTime = 1;
        Set(kept.GetComponent<EfekBintang>(), ("currentTime", 1f), ("dontDestroyGameobject", true));
        Engine.Run(0.9f);
        Assert.True(gone != null && gone.activeSelf && kept.activeSelf);
        Engine.Run(0.2f);
        // Unity's overloaded == makes a destroyed object compare equal to null.
        Assert.True(gone == null);
        Assert.True(kept != null && !kept.activeSelf);
    }

    [Fact]
    public void ParentToppingMakesOneStickerACall()
    {
        // The Topping prefab is registered as a UI image so the sticker can be instantiated from
        // Prefab/Topping.
        Prefab("Prefab/Topping", () => Ui("Topping", null, typeof(Image)));
        var fruit = Obj("fruit");
        var parent = Ui("ParentTopping", null, typeof(ParentTopping)).GetComponent<ParentTopping>();
        Set(parent, ("parentFruit", fruit), ("idName", "Topping buah/strawberry"));
        Engine.Frame();

        // After CheckCanMake and InputSticker one sticker exists. The later CheckCanMake alone
        // adds the second.
        parent.CheckCanMake();
        parent.InputSticker();
        Assert.Equal(1, fruit.transform.childCount);
        var sticker = fruit.transform.GetChild(0).gameObject;
        Assert.Equal("Topping buah/strawberry", sticker.name);
        // The sticker takes idName both as its object name and as its sprite path.
        Assert.Equal("Topping buah/strawberry", sticker.GetComponent<Image>().sprite.path);
        parent.CheckCanMake();
        Assert.Equal(2, fruit.transform.childCount);
    }

    [Fact]
    public void DragCetakanReleaseDisablesOrRemovesTheCollider()
    {
        GameObject Mould(string name, bool back) => Set(Sprite(name, null, null, typeof(BoxCollider2D), typeof(DragCetakan))
            .GetComponent<DragCetakan>(), ("nameGameObject", name), ("backOnDrop", back)).gameObject;
        void Release(GameObject mould) { mould.GetComponent<DragCetakan>().Unclicked(); Engine.Frame(); }
        var coklat = Mould("coklat", true);
        var tutup = Mould("tutup", false);
        var other = Mould("other", true);
        Engine.Frame();

        // other only has its collider disabled; tutup and coklat have theirs removed. Only
        // coklat's release sets StepMakeChocolate to Choco Ready.
        Release(other);
        Assert.False(other.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal("", Reg.StepMakeChocolate);
        Release(tutup);
        Assert.Null(tutup.GetComponent<BoxCollider2D>());
        Assert.Equal("", Reg.StepMakeChocolate);
        Release(coklat);
        Assert.Null(coklat.GetComponent<BoxCollider2D>());
        Assert.Equal("Choco Ready", Reg.StepMakeChocolate);
    }

    [Fact]
    public void LoopingTweensStillMoveAfterSeveralRounds()
    {
        var ring = Ui("ring", null, typeof(RotateUi));
        var hand = Obj("tangan", null, typeof(Tangan));
        Set(hand.GetComponent<Tangan>(), ("PosTarget", new Vector2(2, 0)), ("ScaleGameObject", Vector2.one), ("lowScale", new Vector2(0.5f, 0.5f)));
        Engine.Frame();
        hand.GetComponent<Tangan>().MoveToTarget();
        // 6.5 s covers several rounds of both loops. The ring angle stays within ±15 and the hand
        // stays between 0 and its target x of 2. One more frame still changes both, so neither
        // loop has stopped.
        Run("wait 6.5");
        float z = ring.transform.localEulerAngles.z, x = hand.transform.localPosition.x;
        Assert.InRange(z, -15f, 15f);
        Assert.InRange(x, 0f, 2f);
        Engine.Frame();
        Assert.NotEqual(z, ring.transform.localEulerAngles.z);
        Assert.NotEqual(x, hand.transform.localPosition.x);
    }
}

/*
 * xUnit tests that drive the Resepsionis and Pantry scenes through text commands on Host, then
 * check the shared static state in Reg and ItemManager, the sprites, the animator states and the
 * log in output. Each test starts the host fresh in the constructor and feeds command strings
 * through Run. Resepsionis produces an order and a picked mould. Pantry pours a flavour into that
 * mould, freezes it in the fridge and plates it. The tests also pin down which taps are ignored at
 * each stage.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ReceptionPantryTests : TestBase
{
    /// <summary>
    /// Pick and Pour are the same tap prefix. Poured fires the animation-complete event directly
    /// instead of waiting for the clip. ToFridge and ToPlate each hold two commands: press the
    /// mould, then release the mouse at a position.
    /// </summary>
    const string Pick = "tap ", Pour = "tap ", Poured = "call \"anim coklat\" AnimationEvent.OnCompleteAnimation",
        ToFridge = "press cetakan|mouse -3.9 1.5 up", ToPlate = "press cetakan|mouse 3.55 -1.85 up";

    /// <summary>
    /// Joining and re-splitting on "|" expands composite constants, so Run("load Pantry", ToFridge)
    /// becomes three commands.
    /// </summary>
    static void Run(params string[] lines) => TestBase.Run(string.Join("|", lines).Split('|'));

    public ReceptionPantryTests() => Host.Start();

    /// <summary>
    /// A null sprite gives an empty entry, so comparing two Look strings compares the whole
    /// customer appearance.
    /// </summary>
    static string Look() => string.Join(",", new[] { "baju", "muka", "rambut depan", "rambut belakang" }
        .Select(n => Get<SpriteRenderer>(n).sprite?.path));

    [Fact]
    public void ReceptionTakesAnOrderAndTheCustomerReacts()
    {
        Reg.firstPlay = true;
        // The tap comes before the order appears, and cetakanSelected stays null, so early picks
        // do not count.
        Run("load Resepsionis", Pick + "box");
        Assert.Null(Reg.cetakanSelected);
        Run("wait 3.6");
        Assert.Null(Find("tanganTaps"));
        Assert.Contains(Reg.ordercetakan, new[] { "box", "love" });
        Assert.Contains(Reg.orderCoklat, new[] { "Coklat", "Strawberry" });
        Assert.Equal("kumpulan coklat/" + Reg.orderCoklat + "/" + Reg.ordercetakan, Get<SpriteRenderer>("coklat").sprite.path);
        string order = Reg.ordercetakan, look = Look();
        Assert.Contains("dress/" + Reg.idBaju, look);
        Run(Pick + "cat");
        Assert.Contains("no touch: cat is a button that is off", output.ToString());
        Assert.Contains("disabled", Host.Show(Find("cat")));
        Assert.Null(Reg.cetakanSelected);
        // Only the first pick counts: the second, wrong mould neither changes the mood nor
        // replaces cetakanSelected.
        Run(Pick + order, Pick + (order == "box" ? "love" : "box"));
        Assert.Equal("seneng", Get<Animator>("Anim pengunjung").state);
        Assert.Equal(order, Reg.cetakanSelected);
        // The switch to Pantry happens between 0.8 and 1.1 seconds after the pick.
        Run("wait 0.8");
        Assert.Equal("Resepsionis", Engine.CurrentScene);
        Run("wait 0.3");
        Assert.Equal("Pantry", Engine.CurrentScene);
        Assert.Equal(look, Look());

        // The same customer look survives a reload, and a wrong pick makes them sad.
        Run("load Resepsionis", "wait 3.6");
        Run(Pick + (Reg.ordercetakan == "box" ? "love" : "box"));
        Assert.Equal("sedih", Get<Animator>("Anim pengunjung").state);
        Assert.Equal(look, Look());
    }

    [Fact]
    public void PantryPoursFreezesAndPlatesTheChocolate()
    {
        Reg.cetakanSelected = "love";
        // Dragging before pouring and tapping btn_next are both rejected, giving the two no-touch
        // lines, and the mould stays at its start position.
        Run("load Pantry", ToFridge, "tap btn_next");
        Assert.Equal(new Vector3(1.5f, -1f), Find("cetakan").transform.localPosition);
        Assert.Equal(2, Regex.Matches(output.ToString(), "no touch: (cetakan has no collider on|btn_next is not shown)").Count);
        // The object named starwberry stores "Strawberry".
        Run(Pour + "starwberry", Poured, "wait 1.6");
        Assert.Equal("Strawberry", Reg.coklatSelected);
        Assert.Equal("kumpulan coklat/Strawberry/love", Get<SpriteRenderer>("coklat cetak").sprite.path);
        Assert.Equal("kulkas buka", Get<Animator>("kulkas").state);
        // A second pour repaints the mould, but the fridge open animation is logged only once.
        Run(Pour + "coklat", Poured, "wait 1.6");
        Assert.Equal("kumpulan coklat/Coklat/love", Get<SpriteRenderer>("coklat cetak").sprite.path);
        Assert.Single(Regex.Matches(output.ToString(), "kulkas: kulkas buka"));

        Run(ToFridge, "wait 0.3", "tap kulkas", "wait 1.6");
        Assert.Equal("kulkas nutup", Get<Animator>("kulkas").state);
        Assert.True(Find("jamWeker").activeSelf);
        // Tapping the ringing clock stops Alarm2, marks the chocolate frozen and hides the clock.
        Run("call jam Jam.SoundAlram", "tap jam", "wait 1.1");
        Assert.Contains("[sound stop] Alarm2", output.ToString());
        Assert.True(Reg.coklatSudahBeku);
        Assert.False(Find("jamWeker").activeSelf);

        // Once plated, the mould loses its collider and a stars button appears, and btn_next leads
        // on to SceneSparkle.
        Run("tap \"tutup kulkas\"", "wait 0.3", ToPlate, "wait 0.3");
        Assert.Equal("kulkas buka", Get<Animator>("kulkas").state);
        Assert.Equal(new Vector3(3.55f, -1.85f), Find("cetakan").transform.localPosition);
        Assert.Null(Get<BoxCollider2D>("cetakan"));
        Assert.NotNull(Find("starsButton(Clone)"));
        Run("tap btn_next");
        Assert.Contains("SceneSparkle", output.ToString());
    }

    [Fact]
    public void LocksOpenExactlyForWhatIsUnlocked()
    {
        // After two unlocks, four moulds show Open with enabled buttons, while the fifth has a
        // null state and a disabled button.
        ItemManager.UnlockItem();
        ItemManager.UnlockItem();
        Run("load Resepsionis");
        Assert.Equal(new[] { "Open", "Open", "Open", "Open", null }, Host.moulds.Select(m => Get<Animator>("anim gembok " + m).state));
        Assert.Equal(new[] { true, true, true, true, false }, Host.moulds.Select(m => Get<Button>(m).enabled));
        Assert.Null(Find("gembok round"));
        // DestroyIt removes only the cat lock.
        Run("call \"anim gembok cat\" DestroyGembok.DestroyIt");
        Assert.Null(Find("gembok cat"));
        Assert.NotNull(Find("gembok star"));

        Run("load Pantry");
        string[] flavours = { "coklat", "starwberry", "marble", "vanila", "Matcha" };
        // Pantry opens only the first two flavours.
        Assert.Equal(new[] { "Open", "Open", null, null, null }, flavours.Select(f => Get<Animator>("anim gembok " + f).state));
        Assert.Equal(new[] { true, true, false, false, false }, flavours.Select(f => Get<BoxCollider2D>(f).enabled));
    }

    [Fact]
    public void PoursAndTheFridgeKeepTheirOrder()
    {
        Reg.cetakanSelected = "box";
        // Matcha is still locked, so its pour is refused.
        Run("load Pantry", Pour + "Matcha");
        Assert.Contains("no touch: Matcha has no collider on", output.ToString());
        Assert.Null(Reg.coklatSelected);
        // While a pour is pending, a second pour is ignored, and after the move to the fridge it
        // is ignored as well.
        Run(Pour + "starwberry", Pour + "coklat");
        Assert.Equal("Strawberry", Reg.coklatSelected);
        Run(Poured, "wait 1.6", ToFridge, Pour + "coklat");
        Assert.Equal("Strawberry", Reg.coklatSelected);

        // Closing the fridge before the alarm leaves btn_next hidden and spawns no Exe clone.
        Run("tap kulkas", "wait 1.6", "tap \"tutup kulkas\"");
        Assert.Equal("kulkas nutup", Get<Animator>("kulkas").state);
        Assert.False(Find("btn_next").activeSelf);
        Assert.Null(Find("Exe(Clone)"));
    }

    [Fact]
    public void TheFirstOrderIsAPlainBoxWithTheHintHandWhateverIsUnlocked()
    {
        // With these entries zeroed, the first order is always box Coklat with the hint hand,
        // which any pick hides.
        ItemManager.itemList[0][0] = ItemManager.itemList[1][0] = 0;
        Run("load Resepsionis", "wait 3.6");
        Assert.Equal("box Coklat", Reg.ordercetakan + " " + Reg.orderCoklat);
        Assert.True(Find("tanganTaps").activeSelf);
        Run(Pick + "love");
        Assert.False(Find("tanganTaps").activeSelf);
    }
}

/*
 * Drives the home menu through the host: reading the save and first-play flag at start, a single
 * transition from the start button, the scale animation of the credits popup, the language picker,
 * and the one error line the command runner prints for each bad command.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : TestBase
{
    [Fact]
    public void MenuLoadsTheSaveAndStartGoesToTheReceptionOnce()
    {
        // This is the same string ItemManager.UnlockItem writes, so item (0, 2) reads as unlocked
        // after start. FIrstPlay is the key the game reads and writes.
        PlayerPrefs.SetString("ITEMS", "1,1,1,0,0-1,1,0,0,0-1,1,0,0,0,0,0");
        PlayerPrefsX.SetBool("FIrstPlay", true);
        Host.Start();
        Assert.Contains("[sound] MainMenu", output.ToString());
        Assert.True(ItemManager.ItemUnlocked(0, 2));
        Assert.True(Reg.firstPlay);

        var home = Get<SceneHome>("SceneManager");
        var image = Get<Image>("btn_start");
        // GotoStart is called twice, yet only one click sound plays, so the second press is
        // ignored. The scene change comes on the next frame.
        home.GotoStart();
        home.GotoStart();
        Assert.Equal("UI/btn_start pressed", image.sprite.path);
        Engine.Frame();
        Assert.Single(Regex.Matches(output.ToString(), @"\[sound\] click"));
        // Either form of the scene-load log line is accepted.
        Assert.Matches(@"\[scene\] Resepsionis|Scene 'Resepsionis'", output.ToString());
    }

    [Fact]
    public void CreditsOpenAndClose()
    {
        Host.Start();
        var card = Find("credit").transform;
        Run("tap btn_credit");
        Assert.True(Find("panel").activeSelf);
        // Right after the tap the card is still scaling up, and within 0.5 s it reaches 0.8 on
        // both axes.
        Assert.True(card.localScale.x < 0.8f);
        Run("wait 0.5");
        Assert.Equal(0.8f, card.localScale.x, 3);
        Assert.Equal(0.8f, card.localScale.y, 3);
        // The open panel covers btn_start, so the tap is refused and no scene loads.
        Run("tap btn_start");
        Assert.Contains("no touch: btn_start is under panel", output.ToString());
        Assert.DoesNotContain("[scene] Resepsionis", output.ToString());

        Run("tap panel");
        Assert.False(Find("panel").activeSelf);
        Run("wait 0.5");
        Assert.Equal(0f, card.localScale.x, 3);
        Assert.Equal(0f, card.localScale.y, 3);
    }

    [Fact]
    public void PickingALanguageMarksItAndShowsItOnTheButton()
    {
        Host.Start();
        Run("tap btn_language", "tap \"Bahasa Indonesia\"");
        Assert.Equal(Language.BahasaIndonesia, LanguageManager.currentLanguange);
        var popup = Find("popup").transform;
        // Child 0 of each option is its mark; after the pick only the second option's mark is on.
        Assert.False(popup.GetChild(1).GetChild(0).gameObject.activeSelf);
        Assert.True(popup.GetChild(2).GetChild(0).gameObject.activeSelf);

        Run("wait 0.5");
        // The popup closes by itself within 0.5 s, and the button's children switch to show the
        // picked language.
        Assert.False(Find("popup panel").activeSelf);
        var button = Find("btn_language").transform;
        Assert.False(button.GetChild(0).gameObject.activeSelf);
        Assert.True(button.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void BadCommandsPrintOneErrorLineEach()
    {
        Host.Start();
        // Each of the six commands is wrong in some way. Multiline makes ^ match at every line
        // start, so the count is the number of lines that begin with "error: ".
        Run("call nobody SceneHome.GotoStart", "call SceneManager SceneHome.GotoStart", "tap nobody", "mouse 1 x", "show nobody", "frob");
        Assert.Equal(6, Regex.Matches(output.ToString(), "^error: ", RegexOptions.Multiline).Count);
    }
}

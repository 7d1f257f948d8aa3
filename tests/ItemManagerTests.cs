/*
 * Checks that unlocking writes both the item save and the unlock counter to PlayerPrefs, and that
 * after a restart the unlock shows only once LoadItems reads the save back.
 */
using UnityEngine;
using Xunit;

public class ItemManagerTests : TestBase
{
    [Fact]
    public void UnlockSavesTheNextItemAndLoadBringsItBack()
    {
        ItemManager.UnlockItem();
        Assert.Equal("1,1,1,0,0-1,1,0,0,0-1,1,0,0,0,0,0", PlayerPrefs.GetString("ITEMS"));
        Assert.Equal(1, PlayerPrefs.GetInt("UNLOCKED_ITEMS"));

        Restart();
        Assert.False(ItemManager.ItemUnlocked(0, 2));
        ItemManager.LoadItems();
        Assert.True(ItemManager.ItemUnlocked(0, 2));
    }
}

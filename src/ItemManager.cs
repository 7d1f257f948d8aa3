/*
 * Keeps which moulds, chocolates and fruits are unlocked, and unlocks the next one in a fixed
 * order each time UnlockItem passes its checks. The state lives in static fields and is saved to
 * PlayerPrefs as a count plus a packed string; LoadItems reads both back. If UnlockItem runs
 * before LoadItems, it counts from the starting list. newItemUnlocked and newUnlockedItemData hold
 * the most recent unlock.
 */
using UnityEngine;

public class ItemManager {

    /// <summary>
    /// The rows are moulds, chocolates and fruits, and 1 means unlocked. The first two entries of
    /// each row start unlocked.
    /// </summary>
    public static int[][] itemList = {
        new int[]{1,1,0,0,0}, // moulds
        new int[]{1,1,0,0,0}, // chocolates
        new int[]{1,1,0,0,0,0,0}, // fruits
    };
    public static Vector2 newUnlockedItemData;
    public static bool newItemUnlocked = false;

    /// <summary>
    /// Each entry is a row and an index into itemList; the guard against itemToUnlock (11, the
    /// number of entries) keeps unlockedItems inside this sequence.
    /// </summary>
    public static Vector2[] unlockSequence = {
        new Vector2(0,2), new Vector2(0,3), new Vector2(0,4),
        new Vector2(1,2), new Vector2(1,3), new Vector2(1,4),
        new Vector2(2,2), new Vector2(2,3), new Vector2(2,4), new Vector2(2,5),new Vector2(2,6),
    };

    private const int itemToUnlock = 11;
    
    public static bool ItemUnlocked(int itemType, int id){
        return itemList[itemType][id] == 1;
    }
    private static int playCount = 0;
    public static void UnlockItem(){
        playCount += 1;
        
        if (playCount < 1)
            return;
        
        Debug.Log(playCount);
        if (unlockedItems >= itemToUnlock)
            return;

        // Example: with unlockedItems at 3 the entry is (1,2), so the third chocolate is unlocked
        // and the count becomes 4.
        Vector2 toUnlockItem = unlockSequence[unlockedItems];
        itemList[(int)toUnlockItem.x][(int)toUnlockItem.y] = 1;
        unlockedItems += 1;
        playCount = 0;
        
        newUnlockedItemData = toUnlockItem;
        newItemUnlocked = true;
        SaveItems();
    }
    private static int unlockedItems = 0;
    
    private const string ITEMS = "ITEMS";
    private const string UNLOCKED_ITEMS = "UNLOCKED_ITEMS";

    public static void SaveItems(){
        PlayerPrefs.SetInt(UNLOCKED_ITEMS, unlockedItems);

        // Values are joined with commas and rows with dashes, trimming each trailing separator;
        // the starting list saves as 1,1,0,0,0-1,1,0,0,0-1,1,0,0,0,0,0.
        string itemSaveString = string.Empty;

        for (int i = 0; i < itemList.Length; i++){
            for (int j = 0; j < itemList[i].Length; j++){
                itemSaveString += itemList[i][j] + ",";
            }
            itemSaveString = itemSaveString.Substring(0, itemSaveString.Length - 1);
            itemSaveString += "-";
        }
        itemSaveString = itemSaveString.Substring(0, itemSaveString.Length-1);
        PlayerPrefs.SetString(ITEMS, itemSaveString);
    }

    public static void LoadItems(){
        if (PlayerPrefs.HasKey(UNLOCKED_ITEMS)){
            unlockedItems = PlayerPrefs.GetInt(UNLOCKED_ITEMS);
        }

        if (PlayerPrefs.HasKey(ITEMS)){
            string wholeData = PlayerPrefs.GetString(ITEMS);
            string[] everyItemType = wholeData.Split('-');
            
            for (int i = 0; i < everyItemType.Length; i++){
                string[] eachType = everyItemType[i].Split(',');
                for (int j = 0; j < eachType.Length; j++){
                    // Values are written back by row and position, so the saved string must have
                    // the same shape as itemList.
                    itemList[i][j] = int.Parse(eachType[j]);
                }
                
            }
        }
    }

}

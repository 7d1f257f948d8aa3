/// <summary>
/// Kinds of unlockable items, passed to ItemManager.ItemUnlocked as an int.
/// </summary>
public class ItemType
{
    public const int Shapes = 0;
    public const int Chocolates = 1;
}

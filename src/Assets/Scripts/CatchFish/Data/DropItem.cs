/*
 * Pairs an item id with a count kept in anti-cheat ObscuredInt storage.
 */
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 掉落道具
/// </summary>
public class DropItem
{
    public int itemId;
    public ObscuredInt itemCount;

    public override string ToString()
    {
        // Joins id and count with one space, e.g. id 5, count 3 gives "5 3".
        return itemId + " " + itemCount;
    }
}

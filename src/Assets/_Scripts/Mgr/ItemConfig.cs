// Kinds of items by the "items_type" column of the items table (5 = timed weapon, as GameDefine.EN_ItemType.TimeWeapon;
// 7 = pve debris and 9 = weapon debris are tested by number in GetObjectMgr).
public class ItemConfig
{
    public enum item_type
    {
        TIMECARD = 5,
        EXP = 6,
        HONOL = 8,
        SKINBOOK = 10,
        DRONEBOOK = 11,
        SKINBOOK_UPGRADE = 12,
        KETTLE = 13
    }
}

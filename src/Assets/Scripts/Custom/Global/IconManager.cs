/*
 * Resolves UI sprites from Resources by name. The name comes either from fixed special cases or
 * from config tables (items, weapons, active objects) looked up by id as a string. Every sprite
 * path ends in GetSpriteByImgName, which logs an error and returns null when nothing loads. The
 * single instance is created eagerly and holds no state.
 */
using UnityEngine;

public class IconManager {

    static IconManager m_instance = new IconManager();

    public static IconManager Instance
    {
        get
        {
            return m_instance;
        }
    }

    private Sprite GetSpriteOfDiamond()
    {
        return GetSpriteByImgName("z_zuanshi");
    }

    private Sprite GetSpriteOfGold()
    {
        return GetSpriteByImgName("z_jingbi");
    }


    /// <summary>
    /// Six ids are matched before the table lookup, and 5555 and 4444 yield the same sprite. Any
    /// other id reads items_pic from the items table, e.g. 123 looks up row "123".
    /// </summary>
    public Sprite GetSpriteOfItemByItemId(int id)
    {
        if (id == 8888)
        {
            return GetSpriteOfDiamond();
        }
        else if (id == 9999)
        {
            return GetSpriteOfGold();
        }
        else if (id == 7777)
        {
            return GetSpriteByImgName("shop_shengwang_coin");
        }
        else if (id == 7001)
        {
            return GetSpriteByImgName("luckBag");
        }
        else if (id == 5555)
        {
            return GetSpriteByImgName("icon_honor");
        }
        else if (id == 4444)
        {
            return GetSpriteByImgName("icon_honor");
        }
        string picName = items.Instance().getById(id.ToString(), "items_pic");
        return GetSpriteByImgName(picName);

    }

    public Sprite GetSpriteOfWeaponByWeaponIDIco(int id)
    {
        string picName = wpnConfig.Instance().getById(id.ToString(), "wpn_icon");
        return GetSpriteByImgName(picName);
    }

    public Sprite GetSpriteOfWeaponByWeaponID(int id)
    {
        string picName = wpnConfig.Instance().getById(id.ToString(), "wpn_config");
        return GetSpriteByImgName(picName);
    }

    public Sprite GetSpriteOfTruthAwardName(int id)
    {
        string picName = active_object.Instance().getById(id.ToString(), "object_pic");
        return GetSpriteByImgName(picName);
    }

    /// <summary>
    /// Returns the picture name itself rather than a sprite, read from the same column that
    /// GetSpriteOfTruthAwardName loads.
    /// </summary>
    public string GetSpriteOfTruthAwardID(int id)
    {
        string picName = active_object.Instance().getById(id.ToString(), "object_pic");
        return picName;
    }

    public string GetNameOfTruthAward(int id)
    {
        string picName = active_object.Instance().getById(id.ToString(), "object_name");
        return picName;
    }


    /// <summary>
    /// Only item-type objects whose items_type is ItemComponent get a quality frame, read from
    /// items_value. Every other type and item falls through to -1, the normal frame.
    /// </summary>
    public Sprite GetSpriteOfBoardByTypeAndId(GameDefine.EN_ObjectType type, int objId)
    {
        if (type == GameDefine.EN_ObjectType.ObjectItem)
        {
            GameDefine.EN_ItemType itemType = (GameDefine.EN_ItemType)items.Instance().getIntById(objId.ToString(), "items_type");
            if (itemType == GameDefine.EN_ItemType.ItemComponent)
            {
                int quality = items.Instance().getIntById(objId.ToString(), "items_value");
                return GetSpriteOfColorById(quality);
            }
        }
        return GetSpriteOfColorById(-1);
    }

    /// <summary>
    /// Qualities 0 to 3 pick the normal, green, blue and perpul frames. Any other value, including
    /// -1, returns the normal one.
    /// </summary>
    private Sprite GetSpriteOfColorById(int qualityId)
    {
        switch (qualityId)
        {
            case 0: return GetSpriteByImgName("contianer_bag_normal");
            case 1: return GetSpriteByImgName("contianer_bag_green");
            case 2: return GetSpriteByImgName("contianer_bag_blue");
            case 3: return GetSpriteByImgName("contianer_bag_perpul");
            default: return GetSpriteByImgName("contianer_bag_normal");
        }
    }

    public Sprite GetSpriteByImgName(string name)
    {
        Sprite image = Resources.Load(name, typeof(Sprite)) as Sprite;
        if (image == null)
        {
            LogSystem.Logger.LogError("can not load <" + name + ">");
        }
        return image;
    }
}

/*
 * Looks up the special bullet tied to a weapon and copies that bullet's row from the
 * item_special_bullet table into public fields. The first LoadSpecialBulletItem call on an
 * instance fills a private map from weapon id to item id using every table row, and later calls
 * reuse that map. Each call then cuts the weapon id down to its base form, finds the item id and
 * reads each column by that id.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class SpecialBulletItem
{
    public ObscuredInt item_ID;	//道具id
    public ObscuredInt item_type;	//道具类型
    public ObscuredInt wpn_ID;  //对应武器id
    public string item_name;	//名称
    public string items_pic;	//道具图片地址
    public ObscuredInt fixed_damage;	//固定伤害，伤害减去固定伤害
    public ObscuredFloat Percent_damage;//百分比伤害，伤害减去百分比伤害
    public ObscuredInt item_number;	//购买道具时，可购买的数量
    public ObscuredFloat item_price;   //购买道具时，所需的美金
    public string item_word;	//道具文字描述

    /// <summary>
    /// Per-instance map from wpn_ID to item_ID; Dictionary.Add throws if two table rows share a
    /// wpn_ID.
    /// </summary>
    private Dictionary<ObscuredInt, ObscuredInt> m_IDDictory = new Dictionary<ObscuredInt, ObscuredInt>();

    public SpecialBulletItem() { }

    public SpecialBulletItem(ObscuredInt _weaponID)
    {
        LoadSpecialBulletItem(_weaponID); 
    }

    void LoadIDList()
    {
        for (int i = 0; i < item_special_bullet.Instance().num(); ++i)
        {
            m_IDDictory.Add(item_special_bullet.Instance().getInt(i, "wpn_ID"), item_special_bullet.Instance().getInt(i, "item_ID"));
        }
    }
    /// <summary>
    /// 加载特殊子弹数据 
    /// </summary>
    /// <param name="_weaponID">武器Id</param>
    public void LoadSpecialBulletItem(ObscuredInt _weaponID)
    {
        // An id longer than four characters is treated as an id*1000+level composite and cut back
        // by integer division, e.g. 12005 becomes 12.
        if (_weaponID.ToString().Length > 4)
        {
            _weaponID = _weaponID / 1000;
        }

        // Built lazily; if the table has no rows the map stays empty and is rebuilt on every call.
        if (m_IDDictory.Count <= 0)
            LoadIDList();
       
        // TryGetValue writes straight into item_ID, so a miss resets it to its default before
        // returning, while the other fields keep their earlier values.
        if(m_IDDictory.TryGetValue(_weaponID,out item_ID)) 
        {
            item_ID = m_IDDictory[_weaponID];
        }
        else
        {
            return;
        }
        // A mapped item id of 0 also stops here, before any column is read.
        if ((int)item_ID == 0)
        {
            return;
        }
        item_type = item_special_bullet.Instance().getIntById(item_ID.ToString(), "item_type");
        items_pic = item_special_bullet.Instance().getById(item_ID.ToString(), "items_pic");
        item_name = item_special_bullet.Instance().getById(item_ID.ToString(), "item_name");
        fixed_damage = item_special_bullet.Instance().getIntById(item_ID.ToString(), "fixed_damage");
        Percent_damage = item_special_bullet.Instance().getFloatById(item_ID.ToString(), "Percent_damage");
        item_number = item_special_bullet.Instance().getIntById(item_ID.ToString(), "item_number");
        item_price = item_special_bullet.Instance().getFloatById(item_ID.ToString(), "item_price");
        item_word = item_special_bullet.Instance().getById(item_ID.ToString(), "item_word");
    }
}

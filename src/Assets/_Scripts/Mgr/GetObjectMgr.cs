/*
 * Applies a reward or cost entry to the player's state by switching on its object type and handing
 * the id and signed amount to the manager that owns that kind of value. Some branches also send an
 * analytics report, and these reports carry the caller's reason code. The class holds no state of
 * its own and is used through one shared instance. The list method applies each entry in order
 * with the same reason.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using static GameDefine;

public class AddObjectManager
{
    /// <summary>
    /// Created eagerly by the static field initializer, so every caller shares this one instance
    /// from first use.
    /// </summary>
    private static AddObjectManager m_instance = new AddObjectManager();
    public static AddObjectManager Instance { get { return m_instance; } }
    /// <summary>
    /// The reason defaults to -1 when the caller gives none and is only passed on to reporting and
    /// honor calls. An object type with no case below is ignored without error.
    /// </summary>
    public void AddObjectByObjectInfo(ObjectInfo info, int reason = -1)
    {
        GameDefine.EN_ObjectType type = info.objectType;

        switch (type)
        {
            case GameDefine.EN_ObjectType.ObjectDiamond:
                {
                    // The amount is signed, so a negative value spends diamonds. The report reads
                    // the balance after this change call, so it shows the resulting total, not the
                    // earlier one.
                    PlayerDataManager.GetInstance().DiamondsChange(info.objectNum);

                    // Only gains are reported, so zero or negative amounts change the balance
                    // without a report.
                    if (info.objectNum > 0)
                    {
                        DataReportManager.instance.getDiamondNew(reason, info.objectNum, PlayerDataManager.GetInstance().Diamonds);
                    }
                }
                break;
            // Same pattern as diamonds: the signed amount changes the gold balance, and only gains
            // are reported with the resulting gold total.
            case GameDefine.EN_ObjectType.ObjectGold:
                {
                    PlayerDataManager.GetInstance().MoneyChange(info.objectNum);

                    if (info.objectNum > 0)
                    {
                        DataReportManager.instance.getGoldNew(reason, info.objectNum, PlayerDataManager.GetInstance().GoldMoney);
                    }
                }
                break;
            case GameDefine.EN_ObjectType.ObjectItem:
                {
                    // The item is added to the inventory before anything else. Its type and name
                    // are then read from the item table, which is looked up by the id as a string.
                    ItemManager.instance.AddItem(info.objectId, info.objectNum);

                    int itemType = items.Instance().getIntById(info.objectId.ToString(), "items_type");
                    string itemName = items.Instance().getById(info.objectId.ToString(), "items_name");

                    // Types 9 and 7 are compared as bare numbers while the later branches use
                    // ItemConfig.item_type. Each of these two branches records the id and amount
                    // in its own store.
                    if (itemType == 9)
                    {
                        WeapoCompositionData.Instance.save(info.objectId, info.objectNum);
                    }
                    else if (itemType == 7)
                    {
                        PveManager.Instance.SaveDebris(info.objectId, info.objectNum);
                    }
                    else if (itemType == (int)ItemConfig.item_type.EXP || itemType == (int)ItemConfig.item_type.HONOL)
                    {
                        // Gains and spends go to separate reports. A spend of -30 is negated and
                        // reported as 30 consumed. An amount of zero falls into the consume branch
                        // with 0.
                        if (info.objectNum > 0)
                        {
                            DataReportManager.instance.GetItemForUp(itemName, info.objectNum, reason);
                        }
                        else
                        {
                            DataReportManager.instance.ConsumItemForUp(itemName, -info.objectNum, reason);
                        }
                    }
                    else if (itemType ==(int) ItemConfig.item_type.TIMECARD)
                    {
                        // Only the id is passed, so the amount in the entry has no effect on this
                        // call.
                        TimedWpnMgr.Instance.GetTimedWpn(info.objectId);
                    }
                    else if (itemType == (int)ItemConfig.item_type.SKINBOOK || itemType == (int)ItemConfig.item_type.DRONEBOOK 
                        || itemType == (int)ItemConfig.item_type.SKINBOOK_UPGRADE || itemType == (int)ItemConfig.item_type.KETTLE)
                    {
                        int icon = 0;
                        int card_num_icon = 0;
                        if (itemType == (int)ItemConfig.item_type.SKINBOOK)//皮肤
                        {
                            if (info.objectId == 403) { icon = 31;  card_num_icon = 4; }
                            else if (info.objectId == 402) { icon = 32; card_num_icon = 4; }
                            else if (info.objectId == 401) { icon = 30; card_num_icon = 4; }
                            else if (info.objectId == 901) { icon = 47; card_num_icon = 4; }
                            else if (info.objectId == 404) { icon = 118; card_num_icon = 4; }
							else if (info.objectId == 8012) { icon = 119; card_num_icon = 4; }

                            else
                            {
                                icon = 171;
                                card_num_icon = 13;
                            }
                        }
                        else if (itemType == (int)ItemConfig.item_type.KETTLE)
                        {
                            icon = 95;
                            card_num_icon = 4;
                            string descp = items.Instance().getById(info.objectId.ToString(), "items_name");
                        }
                        else
                        {
                            if (info.objectId == 901)
                            {
                                icon = 47;
                                card_num_icon = 10;
                            }
                            else if (info.objectId == 7001)
                            {
                                icon = 74;
                                card_num_icon = 4;
                            }
                            else {
                                icon = 171;
                                card_num_icon = 13;
                            }
                        }
                        
                        if (info.objectNum > 0)
                        {
                            string descp = items.Instance().getById(info.objectId.ToString(), "items_name");
                        }
                    }


                }
                break;
            case GameDefine.EN_ObjectType.ObjectEnergy:
                {
                    // The amount is cast to int before it goes to the energy manager.
                    EnergyMgr.Instance.AddEnergy((int)info.objectNum);
                }
                break;
            case GameDefine.EN_ObjectType.ObjectWeapen:
                {
                    // For weapon 1201 the guide mode is set before the unlock runs.
                    if (info.objectId == 1201)
                    {
                        GuideManager.Instance().SetGuideModeStatus((int)GuideManager.GuideMode.PVEWeapon);
                    }
                    
                    // The unlock uses only the id, so the amount in the entry is ignored here.
                    WeaponDataManager.instance.weaponUnLock(info.objectId);
                    string descp = wpnConfig.Instance().getById(info.objectId.ToString(), "wpn_name");
                }
                break;
            case GameDefine.EN_ObjectType.ObjectHonor:
                {
                    // Honor is the only currency here whose manager receives the reason code
                    // directly.
                    CurrencyManager.Instance.AddHonor((int)info.objectNum, reason);
                }
                break;
            case GameDefine.EN_ObjectType.ObjectModel:
                {
                    SaveManager.Instance.SaveRoleData(info.objectId);
                }
                break;
            case GameDefine.EN_ObjectType.ObjectDrone:
                {
                    SaveManager.Instance.IntializeDrone(info.objectId);
                    // The refresh event is sent only when the drone canvas exists and is active.
                    // DontRequireReceiver lets the send go ahead when nothing on that transform
                    // listens for it.
                    if (MainFunc.m_droneCanvas != null && MainFunc.m_droneCanvas.activeInHierarchy)
                    {
                        vp_TargetEvent<ObscuredInt>.Send(MainFunc.m_droneCanvas.transform, EventName.REFRESH_DRONE, SaveManager.Instance.CurDrone(), vp_TargetEventOptions.DontRequireReceiver);
                    }
                    
                    // A lottery report is sent only when the reason equals the DRONEGET reward
                    // type. Other drone grants are saved without a report.
                    if (reason == (int)RewardsConfig.type.DRONEGET)
                    {
                        DataReportManager.instance.LotteryGet("无人机", info.objectNum, reason);
                    }
                }
                break;
            case GameDefine.EN_ObjectType.ObjectCredit:
                {
                    SaveManager.Instance.AddCredit(info.objectNum);
                }
                break;
        }
    }

    public void AddObjectByObjectInfoList(List<ObjectInfo> infoArr, int reason)
    {
        // The list must not be null. Entries are applied one by one, so an exception stops the
        // loop and later entries are not applied.
        foreach (ObjectInfo info in infoArr)
        {
            AddObjectByObjectInfo(info, reason);
        }
    }
}

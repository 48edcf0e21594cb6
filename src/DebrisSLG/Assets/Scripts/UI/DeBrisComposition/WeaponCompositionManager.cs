/*
 * Holds the debris list shown in the composition screen, together with the rules for composing and
 * selling debris. On first entry, InitData(res) converts the server list, moves composable entries
 * to the front, prunes it, pushes the counts into WeapoCompositionData and then marks localization
 * done. Later calls, and the PVE overload, rebuild the list from the local pvp_gun_debris table
 * instead. SyntheticWeapons and SellDebris check counts in WeapoCompositionData before spending
 * debris or granting honor.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using pvp;
using CodeStage.AntiCheat.ObscuredTypes;

public class WeaponCompositionManager  {

    private static WeaponCompositionManager m_instance = null;
    private static readonly object lockHelper = new object();
    public static WeaponCompositionManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                    {
                        m_instance = new WeaponCompositionManager();
                    }
                }
            }
            return m_instance;
        }
    }

    public List<Debris> debrisList = new List<Debris>();




    /// <summary>
    /// Copies each server field into the local record as an ObscuredInt.
    /// </summary>
    public Debris NodeNetToLocal(pvp.Debris _debris)
    {
        Debris temp = new Debris();
        temp.id  = (ObscuredInt)_debris.id;
        temp.num = (ObscuredInt)_debris.num;
        temp.price = (ObscuredInt)_debris.price;
        temp.compound_num = (ObscuredInt)_debris.compound_num;
        return temp;
    }

    public  List<Debris> ListNetToLocal(List<pvp.Debris> _debris)
    {
        List<Debris> info = new List<Debris>();
        for (int i = 0; i < _debris.Count; i++)
        {
            info.Add(NodeNetToLocal(_debris[i]));
        }
        return info;
    }

    public void InitData(pvp.GetGunDebrisRes res)
    {

        if (SaveManager.Instance.GetDebrisLocalize())//已经本地化
        {

            // UpDateDebris's return value is not used on this path.
            debrisList = WeapoCompositionData.Instance.BaseGetLocalInfo();
            if (UpDateDebris())
            {
            }
        }

        else//第一次进入
        {
            debrisList.Clear();
            debrisList = ListNetToLocal( res.debris);
            // Descending by count, so counts 3, 12 and 7 become 12, 7 and 3.
            debrisList.Sort((left, right) => {return ((int)right.num).CompareTo((int)left.num);});
            List<Debris> tempList= new List<Debris>();
           
            for (int i = 0; i < debrisList.Count; i++)
            {
                int temp_weaponid = GunDebris.Instance().getIntById(debrisList[i].id.ToString(), "compound_id");
                // First pass: entries whose weapon is not owned and whose count reaches
                // compound_num go first, still in count order.
                if (GunDataManager.Instance.GetSameGun(temp_weaponid)<1&&(int)debrisList[i].num>= (int)debrisList[i].compound_num)
                {
                    
                    tempList.Add(debrisList[i]);

                }
            }

            for (int i = 0; i < debrisList.Count; i++)
            {
                // Second pass appends the rest. Contains compares references, so an entry already
                // moved is skipped.
                if(tempList.Contains(debrisList[i]))
                {
                    continue;
                }
                else
                {
                    tempList.Add(debrisList[i]);
                }
            }
            debrisList = tempList;



            // Pruning runs before the counts are pushed, so abandoned or unnamed entries are not
            // granted. The localization flag is saved only after the counts are pushed.
            UpDateDebris();
            
            WeapoCompositionData.Instance.NetDebrisToLocal(debrisList);
            SaveManager.Instance.SaveDebrisLocalize();
        }
    }

    public void InitData() //PVE初始化函数
    {

        debrisList = WeapoCompositionData.Instance.BaseGetLocalInfo();
            UpDateDebris();
    }


    public  bool SyntheticWeapons(ObscuredInt DebrisId)
    {
        ObscuredInt needNum = (ObscuredInt)pvp_gun_debris.Instance().getIntById(DebrisId.ToString(), "total_num");

        ObscuredInt num = WeapoCompositionData.Instance.GetDebris(DebrisId);
   

        if (num >= needNum)
        {
            // Spends by granting a negative count through source 59. For example, holding 12 with
            // 10 needed adds -10. When short, nothing changes and it returns false.
            WeapoCompositionData.Instance.AddDebris(DebrisId, -needNum, 59);
            return true;
        }
        return false;
    }

    public  bool SellDebris(ObscuredInt DebrisId, ObscuredInt Num )
    {

        ObscuredInt NumHave = WeapoCompositionData.Instance.GetDebris(DebrisId);
        ObscuredInt price = (ObscuredInt)(GunDebris.Instance().getIntById(DebrisId.ToString(), "price"));

        // Fails when nothing is held or more is asked than held. Honor is the GunDebris price
        // times Num, so a price of 5 and 4 pieces give 20, and save then subtracts Num.
        if (NumHave != 0 && NumHave >= Num)
        {

            ObscuredInt HonorToAdd = (ObscuredInt)(pvp_gun_debris.Instance().getIntById(DebrisId.ToString(), "price"));
            CurrencyManager.Instance.AddHonor(price * Num, 58);
            WeapoCompositionData.Instance.save(DebrisId, -Num);
            return true;
        }
        return false;
    }

    private bool UpDateDebris()
    {
        if (debrisList == null || debrisList.Count <= 0)
        {
            return true;
        }

        ushort flags = 0;
        Debris temp = null;

        int num = debrisList.Count;
        // Walks backwards so RemoveAt does not shift entries that have not been visited yet.
        for (int i = num - 1; i >= 0; i--)
        {
            temp = debrisList[i];
            // int.Parse throws if IsAbandon is not an integer. Abandoned entries are removed, and
            // any pieces still held are sold for honor.
            if (int.Parse(GunDebris.Instance().getById(temp.id.ToString(), "IsAbandon")) == 1)
            {
                flags++;
                debrisList.RemoveAt(i);

                ObscuredInt debrisNum = WeapoCompositionData.Instance.GetDebris(temp.id);

                if (debrisNum <= 0)
                {
                    continue;
                }

                SellDebris(temp.id, debrisNum);
            }
            else if (GunDebris.Instance().getById(temp.id.ToString(), "name") == "-1")
            {
                debrisList.RemoveAt(i);
            }
        }
        // True only if an abandoned entry was removed; an empty or null list also returns true
        // early.
        if (flags > 0) return true;
        return false;

    }


}

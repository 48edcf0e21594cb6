using System.Collections.Generic;

//枪械、技能、碎片
public partial class SaveManager
{
    public List<GunData> LoadGunData()
    {
        List<GunData> list = new List<GunData>();
        foreach (int id in GetInts("GunList"))
        {
            int[] v = GetInts("Gun" + id);
            GunData data = new GunData();
            data.UniqueID = id;
            data.WeaponID = v[0];
            data.WeaponStar = v[1];
            data.Status = v[2];
            data.WeaponBreak = v[3];
            data.SkillUniqueID = v[4];
            list.Add(data);
        }
        return list;
    }

    public void SaveGunData(GunData data)
    {
        AddToList("GunList", data.UniqueID);
        SetInts("Gun" + (int)data.UniqueID, new int[] { data.WeaponID, data.WeaponStar, data.Status, data.WeaponBreak, data.SkillUniqueID });
    }

    public void DelGunData(GunData data)
    {
        RemoveFromList("GunList", data.UniqueID);
        Delete("Gun" + (int)data.UniqueID);
    }

    public int LoadGunDataIndex()
    {
        return GetInt("GunIndex");
    }

    public void SaveGunDataIndex(int index)
    {
        SetInt("GunIndex", index);
    }

    public List<SkillData> LoadGunSkillData()
    {
        List<SkillData> list = new List<SkillData>();
        foreach (int id in GetInts("SkillList"))
        {
            int[] v = GetInts("Skill" + id);
            SkillData data = new SkillData();
            data.UniqueID = id;
            data.SkillID = v[0];
            data.WeaponID = v[1];
            data.SkillLevel = v[2];
            list.Add(data);
        }
        return list;
    }

    public void SaveGunSkillData(SkillData data)
    {
        AddToList("SkillList", data.UniqueID);
        SetInts("Skill" + (int)data.UniqueID, new int[] { data.SkillID, data.WeaponID, data.SkillLevel });
    }

    public int LoadGunSkillDataIndex()
    {
        return GetInt("SkillIndex");
    }

    public void SaveGunSkillDataIndex(int index)
    {
        SetInt("SkillIndex", index);
    }

    public int GetDefaultWpnidx()
    {
        return GetInt("DefaultWpnidx");
    }

    public void SetDefaultWpnidx(int index)
    {
        SetInt("DefaultWpnidx", index);
    }

    public int GetDebris(int debrisId)
    {
        return GetInt("Debris" + debrisId);
    }

    public void SaveDebris(int debrisId, int num)
    {
        SetInt("Debris" + debrisId, num);
    }

    public int GetPVEDebris(int debrisId)
    {
        return GetDebris(debrisId);
    }

    public bool GetDebrisLocalize()
    {
        return GetBool("DebrisLocalize");
    }

    public void SaveDebrisLocalize()
    {
        SetBool("DebrisLocalize", true);
    }
}

using System.Collections.Generic;

//排行榜和战力阶段
public partial class SaveManager
{
    public RankData LoadRankData()
    {
        RankData data = new RankData();
        string file = GetString("RankData");
        if (!string.IsNullOrEmpty(file))
        {
            data.StringToData(file.Split(','));
        }
        return data;
    }

    public void SaveRankData(RankData data)
    {
        SetString("RankData", data.ToString());
    }

    public ST_POWERSTAGE[] LoadPowerStage()
    {
        int[] v = GetInts("PowerStage");
        ST_POWERSTAGE[] stages = new ST_POWERSTAGE[v.Length / 3];
        for (int i = 0; i < stages.Length; i++)
        {
            ST_POWERSTAGE stage = new ST_POWERSTAGE();
            stage.m_wave = v[i * 3];
            stage.m_state = v[i * 3 + 1];
            stage.m_rewardID = v[i * 3 + 2];
            stages[i] = stage;
        }
        return stages;
    }

    public void SavePowerStage(ST_POWERSTAGE[] stages)
    {
        List<int> v = new List<int>();
        foreach (ST_POWERSTAGE stage in stages)
        {
            v.AddRange(new int[] { stage.m_wave, stage.m_state, stage.m_rewardID });
        }
        SetInts("PowerStage", v);
    }

    public string loadIdRanking()
    {
        return GetString("IdRanking");
    }

    public void saveIdRanking(string id)
    {
        SetString("IdRanking", id);
    }
}

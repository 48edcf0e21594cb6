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

    // The endless mode's power stages are endless_level_reward's rows (id, wave, describe); the save keeps each
    // stage's state and reward, and a stage not saved yet is unreached with the first reward of its endless_reward range.
    public ST_POWERSTAGE[] LoadPowerStage()
    {
        int[] v = GetInts("PowerStage");
        CSVReader table = endless_level_reward.Instance();
        ST_POWERSTAGE[] stages = new ST_POWERSTAGE[table.num()];
        for (int i = 0; i < stages.Length; i++)
        {
            string id = (i + 1).ToString();
            ST_POWERSTAGE stage = new ST_POWERSTAGE();
            stage.m_id = i + 1;
            stage.m_wave = table.getIntById(id, "wave");
            stage.m_describe = table.getById(id, "describe");
            bool saved = v.Length >= i * 2 + 2;
            stage.m_state = saved ? v[i * 2] : (int)PowerStageState.NotReach;
            stage.m_rewardID = saved ? v[i * 2 + 1] : endless_reward.Instance().getIntById(id, "reward_ID1");
            stages[i] = stage;
        }
        return stages;
    }

    public void SavePowerStage(ST_POWERSTAGE[] stages)
    {
        List<int> v = new List<int>();
        foreach (ST_POWERSTAGE stage in stages)
        {
            v.AddRange(new int[] { stage.m_state, stage.m_rewardID });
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

//活动任务配置（active_mission 表的一行，UDActMgr.GetConfig）
public struct ST_ACTTASK
{
    public int m_chapter;
    public int m_chapterCount;
    public string m_Desciption;
    public string m_Name;
    public int m_readType;
    public int m_cdtType;
    public int m_cdtCount;
    public int m_cdtCondition;
}

/*
 * Lazily created singleton that copies each row of the StateTranslate table into four parallel
 * lists. The lists hold behaviour id, event id, follow-up action and condition id. Index i in
 * every list comes from row i, so the lists stay the same length and must be read with a shared
 * index.
 */
using System.Collections.Generic;

public class StateData
{
    public List<int> m_ActionList = new List<int>();         // 条件1
    public List<int> m_EventList = new List<int>();         // 条件2
    public List<GameDefine.RoleActionType> m_EndActionList = new List<GameDefine.RoleActionType>(); // 指令结束后下个指令
    public List<GameDefine.ConditiopnID> m_ConditionIDList = new List<GameDefine.ConditiopnID>();   // 条件id

    static StateData m_StateData;

    public StateData()
    {
        initAllData();
    }

    public static StateData GetInstance()
    {
        if (m_StateData == null)
        {
            m_StateData = new StateData();
        }

        return m_StateData;
    }

    public void initAllData()
    {
        // Runs once per construction. Calling it again appends a second copy of every row instead
        // of replacing the rows.
        for (int i = 0; i < StateTranslate.Instance().num(); ++i )
        {
            m_ActionList.Add(StateTranslate.Instance().getInt(i, "BehaveID"));
            m_EventList.Add(StateTranslate.Instance().getInt(i, "EventID"));           
            m_EndActionList.Add((GameDefine.RoleActionType)StateTranslate.Instance().getInt(i, "EndBehaveID"));
            m_ConditionIDList.Add((GameDefine.ConditiopnID)StateTranslate.Instance().getInt(i, "ConditionID"));
        }
    }

}

/*
 * Debug overlay that shows per-role PvP data in a player column and an enemy column, with a button
 * that shows or hides it. Awake activates entries and stores them in m_data, players first and
 * then enemies. Start fills every entry from the AllTeam list and hides the panel.
 * REFRESH_PVP_DEBUG events then update single entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PvpDebugPanel : MonoBehaviour
{
    private Transform m_playerTeamRoot;
    private Transform m_enemyTeamRoot;
    private GameObject m_panel;
    private Button m_button;
    private Text m_text;
    private bool m_active;
    List<PvpDebugRoleData> m_data = new List<PvpDebugRoleData>();
    /// <summary>
    /// Used only as a temporary while the loops in Awake collect entries.
    /// </summary>
    PvpDebugRoleData roleData = new PvpDebugRoleData();

    void Awake()
    {
        m_playerTeamRoot = transform.Find("Panel/PlayerTeam");
        m_enemyTeamRoot = transform.Find("Panel/EnemyTeam");
        m_panel = transform.Find("Panel").gameObject;
        m_button = transform.Find("Button").GetComponent<Button>();
        m_text = transform.Find("Button/Text").GetComponent<Text>();

        // The integer value of CurPvpType is used as the team size, so each team root needs at
        // least that many children.
        for (int i = 0; i < (int)PvpManager.CurPvpType; i++)
        {
            roleData = m_playerTeamRoot.GetChild(i).GetComponent<PvpDebugRoleData>();
            roleData.gameObject.SetActive(true);
            m_data.Add(roleData);
        }

        for (int i = 0; i < (int)PvpManager.CurPvpType; i++)
        {
            roleData = m_enemyTeamRoot.GetChild(i).GetComponent<PvpDebugRoleData>();
            roleData.gameObject.SetActive(true);
            m_data.Add(roleData);
        }

        m_button.onClick.AddListener(SwitchStatus);

        vp_GlobalEvent<RobotData>.Register(EventName.REFRESH_PVP_DEBUG, RefreshSingleData);
    }

    void Start()
    {
        RefreshData();
        m_panel.SetActive(false);
    }

    void OnDestroy()
    {
        m_button.onClick.RemoveAllListeners();
        vp_GlobalEvent<RobotData>.Unregister(EventName.REFRESH_PVP_DEBUG, RefreshSingleData);
    }

    private void RefreshData()
    {
        // Entry i is filled from AllTeam index i, so AllTeam must be ordered to match m_data:
        // players, then enemies.
        for (int i = 0; i < PvpManager.PvpTeamDic[PvpManager.PVP_Team.AllTeam].Count; i++)
        {
            m_data[i].RefreshData(PvpManager.PvpTeamDic[PvpManager.PVP_Team.AllTeam][i]);
        }
    }

    private void RefreshSingleData(RobotData _data)
    {
        // The robot's m_id is used directly as the index into m_data.
        m_data[(int)_data.m_id].RefreshData(_data);
    }

    private void SwitchStatus()
    {
        // m_active starts false and Start hides the panel, so the first click opens it.
        m_active = !m_active;
        m_panel.SetActive(m_active);
        m_text.text = m_active ? "关闭PVP面板" : "打开PVP面板";
    }
}

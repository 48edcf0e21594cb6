/*
 * Debug overlay that lists one PveDebugRoleData row per PveManager player team member. A button
 * toggles the list. The whole list fills in Start, and single rows update when REFRESH_PVE_DEBUG
 * sends a RobotData.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PveDebugPanel : MonoBehaviour {

    private GameObject m_panel;
    private Button m_button;
    private Text m_text;
    private bool m_active;
    private List<PveDebugRoleData> m_data = new List<PveDebugRoleData>();
    private PveDebugRoleData roleData = new PveDebugRoleData();
	void Awake () {

        transform.name = "PveDebugPanel";
        m_panel = transform.Find("Panel").gameObject;
        m_button = transform.Find("Button").GetComponent<Button>();
        m_text = transform.Find("Button/Text").GetComponent<Text>();
        m_button.onClick.AddListener(SwitchStatus);


        // Binds row i to child i of Panel, so Panel needs at least as many children as the team
        // has members.
        for (int i = 0; i < PveManager.Instance.PlayerTeam.Count; i++)
        {
            roleData = m_panel.transform.GetChild(i).GetComponent<PveDebugRoleData>();
            roleData.zAwake();
            m_data.Add(roleData);
        }
   
    }
	
    void OnEnable()
    {
        vp_GlobalEvent<RobotData>.Register(EventName.REFRESH_PVE_DEBUG, RefreshSingleData);
    }
    void OnDisable()
    {
        vp_GlobalEvent<RobotData>.Unregister(EventName.REFRESH_PVE_DEBUG, RefreshSingleData);
    }

    void Start()
    {
        RefreshData();
        m_panel.SetActive(false);
    }

    void OnDestory()
    {
        m_button.onClick.RemoveAllListeners();
    }


    void RefreshData()
    {
        for (int i = 0; i < PveManager.Instance.PlayerTeam.Count; i++)
        {
            m_data[i].RefreshData(PveManager.Instance.PlayerTeam[i]);
        }
    }

    void RefreshSingleData(RobotData _data)
    {
		if (!transform)
			return;
        // Indexes rows by m_id, which must fall within the team count bound in Awake.
        m_data[_data.m_id].RefreshData(_data);
    }

    void SwitchStatus()
    {
        m_active = !m_active;
        m_panel.SetActive(m_active);
        // Flips the visibility and the button caption together; the panel starts hidden from
        // Start.
        m_text.text = m_active == true ? "关闭PVP面板" : "打开PVP面板";
    }
}

/*
 * Shows one activity entry in a list. Awake caches the child objects. Refresh sets the name and
 * the badges for the given activity, and Select and CancelSelect toggle the highlight. While
 * enabled, the item listens for the player-data-change event and redraws from the activity it last
 * received, so Refresh must run before that event arrives.
 */
using UnityEngine;
using UnityEngine.UI;

//入口item
public class UIActItem : MonoBehaviour
{
    /// <summary>
    /// This holds the last activity passed to Refresh, and DataChange redraws from it.
    /// </summary>
    public UDAct m_data;

    private Transform m_trans;
    private Text m_nameText;

    private GameObject m_newGo;
    private GameObject m_hotGo;
    private GameObject m_limitGo;
    private GameObject m_returnGo;
    private GameObject m_pastGo;
    private GameObject m_redGo;
    private GameObject m_selectGo;

    void Awake()
    {
        m_trans = transform;
        // Each child must exist under these exact names; a missing one makes Find return null and
        // Awake throw.
        m_nameText = m_trans.Find("NameText").GetComponent<Text>();
        m_selectGo = m_trans.Find("Select").gameObject;
        m_newGo = m_trans.Find("New").gameObject;
        m_hotGo = m_trans.Find("Hot").gameObject;
        m_limitGo = m_trans.Find("Limit").gameObject;
        m_returnGo = m_trans.Find("Return").gameObject;
        m_pastGo = m_trans.Find("Past").gameObject;
        m_redGo = m_trans.Find("Red").gameObject;
        m_selectGo.SetActive(false);
    }

    private void DataChange()
    {
        Refresh(m_data);
    }

    private void OnEnable()
    {
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE,new vp_GlobalCallback(DataChange));
    }

    private void OnDisable()
    {
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, new vp_GlobalCallback(DataChange));
    }

    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="activity">活动数据</param>
    public void Refresh(UDAct activity)
    {
        // Every badge is cleared first, so a reused item shows only the badges of the new
        // activity.
        m_newGo.SetActive(false);
        m_hotGo.SetActive(false);
        m_limitGo.SetActive(false);
        m_returnGo.SetActive(false);
        m_redGo.SetActive(false);
        m_pastGo.SetActive(false);
        m_data = activity;

        if (UDActMgr.Instance.IsActPast(activity))
        {
            // Marks 1 to 4 show New, Hot, Limit or Return in that order; any other value leaves
            // all four hidden.
            m_newGo.SetActive(m_data.m_mark == 1);
            m_hotGo.SetActive(m_data.m_mark == 2);
            m_limitGo.SetActive(m_data.m_mark == 3);
            m_returnGo.SetActive(m_data.m_mark == 4);
        }
        else
        {
            m_pastGo.SetActive(true);
        }
        m_nameText.text = activity.m_name;
        // The red dot is only turned on here. It was cleared above, so it stays off when the check
        // fails.
        if (UDActMgr.CheckActTask(m_data.m_mode,m_data))
        {
            m_redGo.SetActive(true);
        }       
    }

    /// <summary>
    /// 选中
    /// </summary>
    public void Select()
    {
        m_selectGo.SetActive(true);
    }

    /// <summary>
    /// 取消选中
    /// </summary>
    public void CancelSelect()
    {
        m_selectGo.SetActive(false);
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 幸运值宝箱：0 未达到，1 可领取，2 已领取
/// </summary>
public class LuckBoxItem : MonoBehaviour
{
    private Text m_pointText;
    private GameObject m_lightGo;
    private GameObject m_getedGo;

    private TurnTableData m_tableData;
    private LuckBoxData m_data;
    private int m_reason;

    void Awake()
    {
        m_pointText = transform.Find("Text").GetComponent<Text>();
        m_lightGo = transform.Find("Light").gameObject;
        m_getedGo = transform.Find("Geted").gameObject;
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void UpdateItem(TurnTableData tableData, LuckBoxData data, int state, int reason)
    {
        m_tableData = tableData;
        m_data = data;
        m_reason = reason;
        m_pointText.text = data.RequestPoint.ToString();
        m_lightGo.SetActive(state == 1);
        m_getedGo.SetActive(state == 2);
    }

    private void OnClick()
    {
        if (m_data == null || m_data.State != 1)
        {
            return;
        }
        TurnTableManager.Instance.RefreshLuckBoxState(m_data, 2);
        UpdateItem(m_tableData, m_data, m_data.State, m_reason);
        RewardManager.ShowReward(m_data, m_data.NickName, EN_REWARDSHOW.e_ShowAndGet, m_data.PicName, m_reason);
    }
}

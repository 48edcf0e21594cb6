/*
 * Shows one timed activity reward row: a hidden template award item is cloned once per reward into
 * a horizontal grid, and either a button or the time label is shown to match an activity state.
 * Callers pass the state and an id through UpdateUI, and the remaining seconds through UpdateTime.
 * While the row is enabled, clicking the unget button grants every reward, stores state 3 for the
 * id in the save data and refreshes the row.
 */
using UnityEngine;
using UnityEngine.UI;
using static GameDefine;

public class ActivityItem : MonoBehaviour 
{


    Transform m_trans;

    AwardItem m_item;
    Text m_timeText;
    HorizontalLayoutGroup m_grid;
    Button m_ungetButton;
    Button m_waitButton;
    Button m_getButton;

    void Awake()
    {
        m_trans = transform;
        m_item = m_trans.Find("awardItem").GetComponent<AwardItem>();
        // The template stays inactive, so only its clones appear in the grid.
        m_item.gameObject.SetActive(false);
        m_timeText = m_trans.Find("TimeText").GetComponent<Text>();
        m_grid = m_trans.Find("Grid").GetComponent<HorizontalLayoutGroup>();
        m_ungetButton= m_trans.Find("UnGetButton").GetComponent<Button>();
        m_waitButton = m_trans.Find("WaitButton").GetComponent<Button>();
        m_getButton = m_trans.Find("GetButton").GetComponent<Button>();
        m_ungetButton.gameObject.SetActive(false);
        m_getButton.gameObject.SetActive(false);
        m_waitButton.gameObject.SetActive(false);
        m_timeText.text = string.Format("未开始");
    }

    int m_awardID;
    /// <summary>
    /// Fetches the reward list for award_id and appends one clone per entry; earlier clones are not
    /// removed.
    /// </summary>
    public void CreateAward(int award_id)
    {
        m_awardID = award_id;
        m_awards = RankManager.Instance.GetReward(m_awardID);

        for (int i = 0; i < m_awards.Length; i++)
        {
            m_item.gameObject.SetActive(false);
            go = Instantiate(m_item.gameObject);
            go.SetActive(true);
            go.transform.SetParent(m_grid.transform);
            // The local transform is reset after parenting, so each clone sits at the grid's own
            // position, rotation and scale.
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            AwardItem item = go.GetComponent<AwardItem>();
            item.UpdateUI(m_awards[i]);
        }

    }

    EN_ACTIVITYSTATE m_state;


    int m_id;
    public void UpdateUI(int state,int id)
    {
        // Acts only when the state differs from the stored one, so repeated calls with the same
        // state leave the widgets alone. Everything is hidden first, and then the matching case
        // turns on its own widgets.
        if ((int)m_state != state)
        {
            m_waitButton.gameObject.SetActive(false);
            m_ungetButton.gameObject.SetActive(false);
            m_getButton.gameObject.SetActive(false);
            m_timeText.gameObject.SetActive(false);
            m_state = (EN_ACTIVITYSTATE)state;
            m_id = id;
            switch (m_state)
            {
                case EN_ACTIVITYSTATE.UnBegin:
                        m_waitButton.gameObject.SetActive(false);
                        m_timeText.gameObject.SetActive(true);
                        m_timeText.text = string.Format("未开始");
                    break;
                case EN_ACTIVITYSTATE.Begin:
                    m_waitButton.gameObject.SetActive(true);
                    m_timeText.gameObject.SetActive(true);
                    break;
                // Reaching CanGet shows the claim button and broadcasts a player data change.
                case EN_ACTIVITYSTATE.CanGet:
                    m_ungetButton.gameObject.SetActive(true);
                    vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
                    m_timeText.gameObject.SetActive(false);
                    break;
                case EN_ACTIVITYSTATE.GetOver:
                    m_getButton.gameObject.SetActive(true);
                    m_timeText.gameObject.SetActive(false);
                    break;
                
            }
        }
    }

    public void UpdateTime(float time)
    {
        // The time text is rewritten only during Begin, as minutes and seconds. For example, 125.7
        // gives 2 and 5, shown as 02:05.
        if (m_state == EN_ACTIVITYSTATE.Begin)
        {
            m_timeText.text = string.Format("剩余时间: <color=#00FF00>{0}:{1}</color>", ((int)(time / 60)).ToString("00"), ((int)(time % 60)).ToString("00"));
        }
    }

    GameObject go;
    ObjectInfo[] m_awards;


    /// <summary>
    /// Adds each reward, passing the value 11, then stores state 3 for this id. It then re-runs
    /// UpdateUI with the saved state so the buttons change.
    /// </summary>
    void GetAward()
    {
        for (int i = 0; i < m_awards.Length; i++)
        {
            AddObjectManager.Instance.AddObjectByObjectInfo(m_awards[i], 11);
        }
        SaveManager.Instance.SetOnlineStates(m_id, 3);
        UpdateUI(SaveManager.Instance.OnlineStates[m_id], m_id);
        AudioMusicManager.PlayEffectByID("UI_button");

        int[] indexs = BuyManager.GetInstance().GoodIsHaveWeapon(m_awards);
        // A weapon tip is shown when the lookup returns indexes; otherwise a generic success popup
        // appears.
        if (indexs.Length > 0)
        {
            PushManager.PushWeaponTip(indexs, EN_WEAPONTIPTYPE.e_GetSuccess);
        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomGet, "领取成功", false, 0);
        }

        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        vp_GlobalEvent.Send(EventName.ATTENDMONTHDAY);
    }

    void OnEnable()
    {
        // The listener is added on enable and cleared on disable, so re-enabling does not stack
        // handlers. RemoveAllListeners also drops any other handlers on the button.
        m_ungetButton.onClick.AddListener(GetAward);
    }

    void OnDisable()
    {
        m_ungetButton.onClick.RemoveAllListeners();
    }
}

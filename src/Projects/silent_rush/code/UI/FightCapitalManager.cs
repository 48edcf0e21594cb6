/*
 * Shows the player's fight capital in a Text child and animates it toward a new value whenever
 * FIGHTNUMCHANGE fires. Start writes the current value directly. ChangeFightVisible shows an up or
 * down sprite and starts a repeating UpdateFightNum, which steps the number every 0.05 seconds.
 * Once the number reaches the target, UpdateFightNum stops itself and hides the sprite. The event
 * handler is registered in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class FightCapitalManager : MonoBehaviour {

    public Sprite m_addPic;
    public Sprite m_minPic;
    //新的战力值
    int m_newFightNum = 0;
    //当前战力值
    int m_curFightNum = 0;

    /// <summary>
    /// Both children are looked up by name in Awake, so the object needs children called valueNum
    /// and fightStatus.
    /// </summary>
    Text m_valueNum;
    GameObject m_fightStatus;

    void Awake()
    {
        m_valueNum = transform.Find("valueNum").GetComponent<Text>();
        m_fightStatus = transform.Find("fightStatus").gameObject;
    }

    void OnEnable()
    {
        vp_GlobalEvent.Register(EventName.FIGHTNUMCHANGE, ChangeFightVisible);
    }

    void Start()
    {
        //初始化战力值
        RefreshFightVisible();
    }

    void OnDisable()
    {
        vp_GlobalEvent.Unregister(EventName.FIGHTNUMCHANGE, ChangeFightVisible);
    }
    
    /// <summary>
    /// 刷新战力值
    /// </summary>
    void RefreshFightVisible()
    {
        m_curFightNum = PVP_PublicMethod.GetFightCapital();
        m_valueNum.text = m_curFightNum.ToString();
    }
    /// <summary>
    /// 改变战力值
    /// </summary>
    void ChangeFightVisible()
    {
        m_newFightNum = PVP_PublicMethod.GetFightCapital();
        // Equal values do nothing, so an event with an unchanged capital neither shows the sprite
        // nor starts the timer.
        if (m_curFightNum !=m_newFightNum)
        {
            if (m_curFightNum > m_newFightNum)
            {
                m_fightStatus.GetComponent<Image>().sprite = m_minPic;
                m_fightStatus.SetActive(true);
            }
            else if (m_curFightNum < m_newFightNum)
            {
                m_fightStatus.GetComponent<Image>().sprite = m_addPic;
                m_fightStatus.SetActive(true);
            }
            // The IsInvoking guard stops a second event mid-animation from stacking another
            // repeater; the running one simply heads for the new target.
            if (!IsInvoking("UpdateFightNum"))
                InvokeRepeating("UpdateFightNum", 0.01f, 0.05f);
        }
    }
    /// <summary>
    /// 不断更新当前战力值
    /// </summary>
    void UpdateFightNum()
    {
        if (m_curFightNum != m_newFightNum)
        {
            int beginNum;                           //速度
            // Each step is smaller than the gap (over 10000 moves 5000, over 10 moves 5, otherwise
            // 1), so the value never overshoots and ends exactly on the target. A gap of 12245
            // first moves by 5000, leaving 7245, which then moves by 500.
            if (Mathf.Abs(m_newFightNum - m_curFightNum) > 10000)
                beginNum = 5000;
            else if (Mathf.Abs(m_newFightNum - m_curFightNum) > 1000)
                beginNum = 500;
            else if (Mathf.Abs(m_newFightNum - m_curFightNum) > 100)
                beginNum = 50;
            else if (Mathf.Abs(m_newFightNum - m_curFightNum) > 10)
                beginNum = 5;
            else
                beginNum = 1;

            if (m_curFightNum < m_newFightNum)
                m_curFightNum += beginNum;
            else
                m_curFightNum -= beginNum;

            m_valueNum.text = m_curFightNum.ToString();
        }
        else
        {
            CancelInvoke("UpdateFightNum");
            m_fightStatus.SetActive(false);
        }
    }
}

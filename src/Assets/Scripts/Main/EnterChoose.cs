/*
 * Shows a pointing hand over the battle button on levels 1 and 4 when MainUiControl allows it, and
 * reports battle-start clicks to the guide system. The public static m_isBattle is set false by
 * EnterChooseItem and true by EnterChooseItemInBattle. Only the in-battle path resets
 * GameStatistics, and only the main-screen path shows the shield panel.
 */
using UnityEngine;

public class EnterChoose : MonoBehaviour {
    public static bool m_isBattle = false;
    bool m_isShowHand = false;
    public GameObject m_handObj;

    void Start()
    {
        m_handObj = transform.Find("battleHand").gameObject;
       
    }

    void OnEnable()
    {
        if ((int)GlobalLevelData.Instance.levelNum == 1 || (int)GlobalLevelData.Instance.levelNum == 4)
        {
            // The hand is shown through TimerUtil with a delay of 0 instead of directly.
            TimerUtil.In(0, delegate()
            {
                showHand002();
            });
        }
    }

    public void showHand002()
    {
        m_isShowHand = MainUiControl.isShowHand();
        // On the first enable, OnEnable runs before Start has looked up battleHand, so m_handObj
        // may still be null.
        if (m_handObj != null)
        {
            m_handObj.SetActive(m_isShowHand);
        }
    }
    public void setShowHand(bool isShow)
    {
        // A request to show is dropped when MainUiControl says no hand should show, while hiding
        // is always applied.
        if (!MainUiControl.isShowHand())
        {
            if (isShow)
            {
                return;
            }
        }
        m_isShowHand = isShow;
        if (m_handObj != null)
        {
            m_handObj.SetActive(isShow);
        }
    }

    public void EnterChooseItem()
    {
        m_isBattle = false;
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 4);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "battleStart");
        AudioMusicManager.PlayEffectByID("UI_button");
        GameObject.Find("Code").GetComponent<MainSceneControl>().ShowShieldPanel(0.2f);
    }

    public void EnterChooseItemInBattle()
    {
        GameStatistics.ResetData();
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 4);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "battleStart");  
        m_isBattle = true;
        AudioMusicManager.PlayEffectByID("UI_button");      
    }
}

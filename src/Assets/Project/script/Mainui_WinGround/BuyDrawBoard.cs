/*
 * Popup for a lucky draw activity. Awake looks up its texts and buttons by child path, and Start
 * fills the texts from the activity's info. The buttons either close the popup or send the player
 * to the shop. Closing destroys the parent object, so the whole popup goes, not just this board.
 */
using UnityEngine;
using UnityEngine.UI;
using static GameDefine;

public class BuyDrawBoard : MonoBehaviour {

    Button m_CloseButton;
    Button m_shopButton;

    Text m_timeT;
    Text m_joinDesT;
    Text m_actDesT;
    Text m_awardDesT;

    void Awake()
    {
        m_CloseButton = transform.Find("TitleBg/CloseButton").GetComponent<Button>();
        m_shopButton = transform.Find("ShopButton").GetComponent<Button>();
        m_timeT = transform.Find("TimeText").GetComponent<Text>();
        m_joinDesT = transform.Find("JoinDes").GetComponent<Text>();
        m_actDesT = transform.Find("ActDes").GetComponent<Text>();
        m_awardDesT = transform.Find("scrollrect/AwardDes").GetComponent<Text>();

        m_CloseButton.onClick.AddListener(ResponseCloseButton);
        m_shopButton.onClick.AddListener(ResponseShopButton);
    }

    void OnDestroy()
    {
        m_CloseButton.onClick.RemoveAllListeners();
        m_shopButton.onClick.RemoveAllListeners();
    }

    void ResponseCloseButton()
    {
        // Destroys the parent rather than this object, so any sibling parts of the popup are
        // removed too.
        Object.Destroy(transform.parent.gameObject);
    }

    void ResponseShopButton()
    {
        DataReportManager.instance.RecordButton("常驻充值抽奖活动点击【前往商城】按钮");
        // The activity's mobilephone value is set to 1 only while it is still 0, so repeated shop
        // clicks leave it unchanged.
        if (PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveTypeFixLuckDraw).GetMobilephones() == 0)
        {
            PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveTypeFixLuckDraw).SaveMobilephone(1);
        }
        MainFunc.gotoShop(EN_GoodType.GoodPresent);
        ResponseCloseButton();
    }

	
	void Start () {
        Refresh();
	}

    void Refresh()
    {
        // Every text comes from the fixed lucky draw activity's info, read once when the board
        // starts.
        PopGiftManager.ActiveControl.ActiveControlInfo info = PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveTypeFixLuckDraw);
        //类型，开始，结束时间
        m_timeT.text = string.Format("活动时间：{0} - {1}", info.m_strart_time.ToString("yyyy/MM/dd"), info.m_end_time.ToString("yyyy/MM/dd"));
        m_joinDesT.text = info.m_active_name;
        m_actDesT.text = info.m_rule;
        m_awardDesT.text = info.m_reward_rule; 

    }

}

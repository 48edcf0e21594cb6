/*
 * Switches the shop's bottom panel among four boards and steps the guide flow along with it. Board
 * changes come from OnEnable's default, from the SCOLLCLICK event through ClickIcon, and from
 * LOCATIONGOODS, which also centers a goods kind. All three run through ShowCurrentScoll, which
 * shows one BoardN child and tells GoodScollManager which goods type to list. Update waits for the
 * entry animation to stop, and for a timer flag set after board 3 opens, before sending guide
 * events and lifting the touch shield.
 */
using UnityEngine;
using UnityEngine.UI;

public class BottomBoard : MonoBehaviour
{
    public static bool m_isTouch = true;
    private GameObject m_scoll;
    private GoodScollManager m_scollMgr;
    /// <summary>
    /// Entry animation on bottmBg. Update waits until it stops playing before it announces ShopUI
    /// to the guide system.
    /// </summary>
    private Animation m_ani;
    private bool m_isStartAni;
    /// <summary>
    /// Set by the timer that starts when board 3 opens. While it is true, Update sends the
    /// ShopWpnUI guide event and unshields touch on every frame.
    /// </summary>
    private bool m_canBuyAWP = false;//武器
    private GameObject m_lock;

    void Awake()
    {
        m_ani = transform.FindChild("bottmBg").GetComponent<Animation>();
        m_scoll = transform.Find("allScoll").gameObject;
        m_scollMgr = m_scoll.GetComponent<GoodScollManager>();
        // Registered in Awake and removed in OnDestroy, so these handlers stay active while the
        // object is disabled.
        vp_GlobalEvent<int>.Register(EventName.SCOLLCLICK, ClickIcon);
        vp_GlobalEvent<int, BuyManager.EN_KindType>.Register(EventName.LOCATIONGOODS, OnLocationGoods);

    }

    void OnLocationGoods(int type, BuyManager.EN_KindType kindID)
    {
        ShowCurrentScoll(type);
        // The manager receives type minus one: type 2 is passed as 1, together with the kind to
        // center on.
        m_scollMgr.Center(type - 1, kindID);
    }

    void Start()
    {
    }

    void Update()
    {
        if (m_isStartAni && !m_ani.isPlaying)
        {
            m_isStartAni = false;
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterUI", "ShopUI");
            GuideSystem.NoShieldTouch();
        }
        if (m_canBuyAWP){
            guideBuy();
            GuideSystem.NoShieldTouch();
           
        }
    }

    void OnEnable()
    {
        // Every enable re-arms the wait for the entry animation in Update.
        m_isStartAni = true;
        // Board 1 opens first when any rebate activity is listed; otherwise board 4 opens.
        if (UDActMgr.Instance.m_openRebateList.Count > 0)
        {
            ShowCurrentScoll(1);
            return;
        }
        ShowCurrentScoll(4);
    }

    public void ShowCurrentScoll(int iconId)
    {
        // Walks ids 1 to 4, showing the matching board and hiding the rest. An id outside 1..4
        // hides all four boards.
        for (int i = 1; i < 5; ++i)
        {
            if (i == iconId)
            {
                transform.Find("bottmBg/Board" + i.ToString()).gameObject.SetActive(true);
                if (iconId == 1 && SaveManager.Instance.CheckFirstBuyDiamond())
                {
                    PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_FirstBuyDiamond, true);
                }
                
                continue;
            }
            transform.Find("bottmBg/Board" + i.ToString()).gameObject.SetActive(false);
        }
        m_scollMgr.ShowCurrentScoll((GameDefine.EN_GoodType)iconId);

        // Board 3 reports guide step completion and blocks touch. After 0.8 seconds it sets
        // m_canBuyAWP, so Update can continue the guide.
        if (iconId == 3)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 31);
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "Icon3");
            GuideSystem.ShieldTouch();//屏蔽
            TimerUtil.In(0.8f, CanBuy);
        }
    }
    private void CanBuy()
    {
        m_canBuyAWP = true;
    }
    private void guideBuy()
    {
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterUI", "ShopWpnUI");
        return;
    }
    public void ClickIcon(int iconId)
    {
        // During guide start types 36 or 37, the shield panel is shown with argument 1.0 before
        // the board switches.
        if (GuideManager.Instance().getCurrStartType()==36||GuideManager.Instance().getCurrStartType()==37)
        {
            GameObject.Find("Code").GetComponent<MainSceneControl>().ShowShieldPanel(1.0f);
        }
        AudioMusicManager.PlayEffectByID("UI_button");
        ShowCurrentScoll(iconId);
    }
    void OnDestroy()
    {
        vp_GlobalEvent<int>.Unregister(EventName.SCOLLCLICK, ClickIcon);
        vp_GlobalEvent<int, BuyManager.EN_KindType>.Unregister(EventName.LOCATIONGOODS, OnLocationGoods);
    }
}

/*
 * Runs the PvP revive popup: a nine-second real-time countdown, plus one buy button and one end
 * button that Awake wires to Buy and CloseWindow. Timeout and CloseWindow both close the popup and
 * send the board event for the level type through AfterReborn. Buy may set m_isBuyIng, which
 * pauses the countdown until the BUYSTATE event reaches SetBuyState. Update sends RESURGENCE once
 * PopUiManager's m_isReborn flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPVPReborn : MonoBehaviour
{
    private int m_duringTime = 9;   //倒计时的总时间(s)
    private Text m_rebornTime;      //时间文本
    private float m_exeTime;        //时间戳
    private Button m_buyButton;
    private Button m_closeButton;
    //购买的准备状态锁
    public bool m_isBuyIng;

    void Awake()
    {
        vp_GlobalEvent.Register(EventName.BUYSTATE, SetBuyState);
        m_rebornTime = transform.Find("PanelBg/ImageBg/rebornClock/clockTime").GetComponent<Text>();
        m_buyButton = transform.Find("PanelBg/ImageBg/ButtonReborn").GetComponent<Button>();
        m_closeButton = transform.Find("PanelBg/ImageBg/ButtonEnd").GetComponent<Button>();
        m_buyButton.onClick.AddListener(Buy);
        m_closeButton.onClick.AddListener(CloseWindow);
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.BUYSTATE, SetBuyState);
    }

    void Start()
    {
        m_rebornTime.text = "0 0 : 0 " + m_duringTime.ToString() + " 自动关闭";
        m_exeTime = Time.realtimeSinceStartup;
        BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
    }

    void Update()
    {
        // When the shared revive flag is set, the popup closes, the flag is reset and RESURGENCE
        // is sent. The countdown is skipped for that frame.
        if (PopUiManager.GetInstance().m_isReborn)
        {
            RemoveSelf();
            PopUiManager.GetInstance().m_isReborn = false;
            vp_GlobalEvent.Send(EventName.RESURGENCE);
            return;
        }
        //计时器
        float temp = Time.realtimeSinceStartup;
        // Ticks at most once per frame, after at least one real second, while time remains and no
        // purchase is pending. For example, from 9 the label steps to 8 after a second, and at 0
        // the popup closes.
        if ((temp - m_exeTime) >= 1 && m_duringTime > 0 && m_isBuyIng == false)
        {
            m_exeTime = temp;
            m_duringTime -= 1;


            m_rebornTime.text = "0 0 : 0 " + m_duringTime.ToString() + " 自动关闭";
            if (m_duringTime <= 0)
            {
                RemoveSelf();
                AfterReborn();
            }
        }
    }

    /// <summary>
    /// Unlike the regular revive popup's version, only base levels fall through to POPFAILBOARD
    /// here. Level types not matched above send nothing.
    /// </summary>
    public void AfterReborn()
    {
        if(GlobalLevelData.Instance.IsStory())
        {
            //失败记录
            GlobalData.m_totalBattleFaile += 1;
            //剧情推送点
            PushManager.Instance.PushPoint("failPush", GlobalLevelData.Instance.levelNum.ToString(), true);

            vp_GlobalEvent.Send(EventName.POPFAILBOARD);
        }
        else if(GlobalLevelData.Instance.IsInfinite())
        {
            vp_GlobalEvent.Send(EventName.ENDLESS_BOARD);
        }
        else if(GlobalLevelData.Instance.IsGolden())
        {
            vp_GlobalEvent.Send(EventName.GOLDEN_BOARD);
        }
        else if (GlobalLevelData.Instance.IsBase())
        {
            vp_GlobalEvent.Send(EventName.POPFAILBOARD);
        }
    }

    private void CloseWindow()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        // Reports the close for the PvP revive kind, then ends the battle before the board is
        // sent. m_IsGameOver is set last.
        DataReportManager.instance.DataEyeForClose(BuyManager.EN_KindType.e_PVPReborn, 56);
        PlayerDataManager.GetInstance().BattleOver();
        RemoveSelf();
        AfterReborn();
        PlayerDataManager.GetInstance().m_IsGameOver = true;
    }

    private void Buy()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        //打点统计 点击购买按钮
        DataReportManager.instance.DataEyeForView(BuyManager.EN_KindType.e_PVPReborn, 56);
        // The countdown freezes only when FunctionSwitch.SDK is not 0.
        if (FunctionSwitch.SDK != 0)
        {
            m_isBuyIng = true;
        }
        PlayerDataManager.GetInstance().m_IsGameOver = false;
        BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_PVPReborn, SdkDataManager.pos_zhanDou, EN_PAYMENT.SDK);
        // Disabling the button blocks repeat purchases until SetBuyState re-enables it.
        m_buyButton.enabled = false;
        BattleUIManager.Instance.HideEventMask(true, BattleUIManager.HideMaskType.E_commom);
    }

    /// <summary> 关闭弹窗 </summary>
    public void RemoveSelf()
    {
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
    }

    public void SetBuyState()
    {
        m_isBuyIng = false;
        m_buyButton.enabled = true;
        // Adds one to the revive count for every BUYSTATE event received.
        GameStatistics.PlayerRebornCount += 1;
    }
}

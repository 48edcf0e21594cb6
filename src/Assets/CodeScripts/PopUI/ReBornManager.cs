/*
 * Runs the revive popup shown when the player falls in battle. It offers a paid revive and counts
 * down nine seconds on real time; on timeout or cancel it closes itself and sends the
 * end-of-battle board event that matches the level type. Awake reads whether the first-revive
 * offer applies, and OnEnable shows only the matching buy button. A purchase started from
 * ClickButton may set m_isBuyIng, which freezes the countdown until the BUYSTATE event calls
 * SetBuyState. Each frame, Update also polls PopUiManager's m_isReborn flag and, once it is set,
 * closes the popup and sends RESURGENCE.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReBornManager : MonoBehaviour
{
    /// <summary>
    /// Update lowers this by one per elapsed real second and closes the popup when it reaches 0.
    /// Starting from 9, the label shows 9, then 8, down to 0.
    /// </summary>
    private int m_duringTime = 9;   //倒计时的总时间(s)
    private Text m_rebornTime;      //时间文本
    /// <summary>
    /// Start sets this real-time stamp and each tick in Update moves it forward to the current
    /// time.
    /// </summary>
    private float m_exeTime;        //时间戳
    private Button m_button;
    private Button m_firstButton;
    private Text m_desText;
    //购买的准备状态锁
    public bool m_isBuyIng;
    /// <summary>
    /// True when the PlayerPrefs key GameFirstReBorn is 0 or absent. It picks the first-revive
    /// button and text, and it is read only once, in Awake.
    /// </summary>
    private bool m_first;

    void Awake()
    {
        // Registered here and unregistered in OnDestroy, so the handler is removed together with
        // the popup.
        vp_GlobalEvent.Register(EventName.BUYSTATE, SetBuyState);
        m_rebornTime = transform.Find("PanelBg/ImageBg/rebornClock/clockTime").GetComponent<Text>();
        m_button = transform.Find("PanelBg/ImageBg/ButtonReborn").GetComponent<Button>();
        m_firstButton = transform.Find("PanelBg/ImageBg/ButtonFirstReborn").GetComponent<Button>();
        m_first = PlayerPrefs.GetInt("GameFirstReBorn", 0) == 0;
        m_desText = transform.Find("PanelBg/ImageBg/curebag/TextIntro").GetComponent<Text>();
    }

    void OnEnable()
    {
        // Both buttons are hidden first so that exactly one of them ends up visible, chosen by
        // m_first.
        m_button.gameObject.SetActive(false);
        m_firstButton.gameObject.SetActive(false);
        if (m_first)
        {
            m_desText.text = "0.1元复活一次，额外赠送二个医疗包";
            m_firstButton.gameObject.SetActive(true);
        }else
        {
            m_desText.text = "2元复活一次，额外赠送二个医疗包";
            m_button.gameObject.SetActive(true);
        }
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.BUYSTATE, SetBuyState);
    }

    void Start()
    {
        m_rebornTime.text = "0 0 : 0 " + m_duringTime.ToString() + " 自动关闭";
        // Setting the stamp here makes the first tick land one real second after Start.
        // realtimeSinceStartup keeps counting while Time.timeScale is 0.
        m_exeTime = Time.realtimeSinceStartup;
        BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
    }

    void Update()
    {
        // When PopUiManager's shared m_isReborn flag is set, the popup closes and the flag is
        // reset before RESURGENCE is sent. The return skips the countdown for this frame.
        if (PopUiManager.GetInstance().m_isReborn)
        {
            RemoveSelf();
            PopUiManager.GetInstance().m_isReborn = false;
            vp_GlobalEvent.Send(EventName.RESURGENCE);
            return;
        }
        //计时器
        float temp = Time.realtimeSinceStartup;
        // Ticks at most once per frame, only after a full real second has passed, while time
        // remains and no purchase is pending. A long stall still counts as one second, because the
        // stamp is reset to the current time.
        if ((temp - m_exeTime) >= 1 && m_duringTime > 0 && m_isBuyIng == false)
        {
            m_exeTime = temp;
            m_duringTime -= 1;


            m_rebornTime.text = "0 0 : 0 " + m_duringTime.ToString() + " 自动关闭";
            // On reaching 0 the popup closes and AfterReborn sends the board. Unlike cancel, this
            // path does not call BattleOver or set m_IsGameOver.
            if (m_duringTime <= 0)
            {
                RemoveSelf();
                AfterReborn();
            }
        }
    }

    /// <summary>
    /// Picks the end board by level type, checked in order. Story levels also add one to the
    /// failure count and send a push point with the level number before POPFAILBOARD. Endless and
    /// golden levels get their own boards, and base, PvE and boss-challenge levels get
    /// POPFAILBOARD. Any other type sends nothing.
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
        else if (GlobalLevelData.Instance.IsBase() || GlobalLevelData.Instance.IsPve() || GlobalLevelData.Instance.IsBossCLG())
        {
            vp_GlobalEvent.Send(EventName.POPFAILBOARD);
        }
    }

    /// <summary>
    /// isBuy is 0 for cancel, or the int value of the BuyManager kind to buy. Any other value only
    /// plays the button sound.
    /// </summary>
    public void ClickButton(int isBuy)
    {
        switch (isBuy)
        {
            case 0://取消
                BuyManager.GetInstance().m_payWay = DataReportManager.EN_PAY_WAY.POPUP_RESURGENCE;
                if (m_first) {
                    // The close report names the cheap gift kind on a first revive and the regular
                    // revive kind otherwise.
                    DataReportManager.instance.DataEyeForClose(BuyManager.EN_KindType.e_CheapGift, 16);
                }else {
                    DataReportManager.instance.DataEyeForClose(BuyManager.EN_KindType.e_ReBornPre, 16);
                }
                // Cancel ends the battle in this order: BattleOver runs, the popup closes, the
                // result board is sent, and m_IsGameOver is set last.
                PlayerDataManager.GetInstance().BattleOver();
                RemoveSelf();
                AfterReborn();
                PlayerDataManager.GetInstance().m_IsGameOver = true;
                break;
            case (int)BuyManager.EN_KindType.e_ReBornPre:
                BuyManager.GetInstance().m_payWay = DataReportManager.EN_PAY_WAY.POPUP_RESURGENCE;
                //打点统计 点击购买按钮
                DataReportManager.instance.DataEyeForView(BuyManager.EN_KindType.e_ReBornPre, 16);
                if (FunctionSwitch.SDK != 0)
                {
                    // Freezes the countdown until SetBuyState runs on BUYSTATE. When SDK is 0, the
                    // timer keeps running during the purchase.
                    m_isBuyIng = true;
                }
                PlayerDataManager.GetInstance().m_IsGameOver = false;
                BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_ReBornPre, SdkDataManager.pos_zhanDou,EN_PAYMENT.SDK);
                // Disabling the Button component blocks repeat clicks until SetBuyState re-enables
                // it.
                m_button.enabled = false;
                BattleUIManager.Instance.HideEventMask(true, BattleUIManager.HideMaskType.E_commom);
                break;
            case (int)BuyManager.EN_KindType.e_CheapReborn:
                // Same steps as the regular revive, but with the cheap revive kind, its own pay
                // way and the first-revive button.
                BuyManager.GetInstance().m_payWay = DataReportManager.EN_PAY_WAY.POP_UP_CHEAPREBORN;
                //打点统计 点击购买按钮
                DataReportManager.instance.DataEyeForView(BuyManager.EN_KindType.e_CheapReborn, 16);
                if (FunctionSwitch.SDK != 0)
                {
                    m_isBuyIng = true;
                }
                PlayerDataManager.GetInstance().m_IsGameOver = false;
                BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_CheapReborn, SdkDataManager.pos_zhanDou, EN_PAYMENT.SDK);
                m_firstButton.enabled = false;
                BattleUIManager.Instance.HideEventMask(true, BattleUIManager.HideMaskType.E_commom);
                break;
            default:
                break;
        }
        // Reached by every case, including unknown values.
        AudioMusicManager.PlayEffectByID("UI_button");
    }

    /// <summary> 关闭弹窗 </summary>
    public void RemoveSelf()
    {
        // The script sits on a child of the popup root, so PopUiManager removes the parent object.
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
    }

    public void SetBuyState()
    {
        // Clears the lock and re-enables both buttons, whichever one was used, then adds one to
        // the revive count for every BUYSTATE event received.
        m_isBuyIng = false;
        m_button.enabled = true;
        m_firstButton.enabled = true;
        GameStatistics.PlayerRebornCount += 1;
    }
}

/*
 * Shows the PVP victory results panel. On Awake it finds its child Text and Button widgets, fills
 * the coin, head-count, combo and elapsed-time fields, adds this match's kills and head hits to
 * the saved player totals and daily counters, and starts timers that end the level and later
 * unlock the exit button. Honor, score and experience arrive afterwards through the
 * UPDATE_PVP_SUECCESS_HONOR global event. A successful SDK payment for the current push package
 * sends a paid-order request over HTTP, and a good reply grants the item and clears the local
 * order record. Both global handlers are registered in Awake and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SucessBoardPvpManager : MonoBehaviour
{
    Text m_coinValue;
    Text m_honorValue;
    Text m_headCountT;
    Text m_comboMaxT;
    Text m_IntegralNum;
    Text m_UseTimeNum;
    Text m_ExpNum;
    Button m_returnChoose;
    AudioSource m_audio;
    Text m_dedutedText;   //翻牌扣除积分

    void Awake()
    {
        initEvent();
        m_headCountT = this.transform.Find("endCounts/headCount").GetComponent<Text>();
        m_comboMaxT = this.transform.Find("endCounts/comboMax").GetComponent<Text>();
        m_coinValue = this.transform.Find("endCounts/goldImg/coin_value").GetComponent<Text>();
        m_honorValue = this.transform.Find("endCounts/honorImg/honor_value").GetComponent<Text>();
        m_IntegralNum = this.transform.Find("endCounts/Integral/IntegralNum").GetComponent<Text>();
        m_UseTimeNum = this.transform.Find("endCounts/time/UseTimeNum").GetComponent<Text>();
        m_ExpNum = this.transform.FindChild("endCounts/exp/ExpNum").GetComponent<Text>();
        m_dedutedText = this.transform.Find("endCounts/DeductedNotice").GetComponent<Text>();
        m_returnChoose = this.transform.Find("exit").GetComponent<Button>();
        // The exit button stays locked until EnableButton runs from the timer started in
        // showSucessBoard.
        m_returnChoose.interactable = false;
        m_audio = transform.GetComponent<AudioSource>();

        // These run after every Find above because they write straight into the looked-up fields.
        showMoney();
        showSucessBoard();
        showRatings();

        // The match statistics are added to the running totals before SaveGameData below, so the
        // saved data already includes this match.
        PlayerDataManager.GetInstance().P_gameData.m_KillNum += (ObscuredInt)GameStatistics.GetKillEnemyCount();
        PlayerDataManager.GetInstance().P_gameData.m_HeadShootNum += (ObscuredInt)GameStatistics.GetHitHeadCount();

        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_killNum, GameStatistics.GetKillEnemyCount());
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_headShoot, GameStatistics.GetHitHeadCount());

        SaveManager.Instance.SaveGameData(PlayerDataManager.GetInstance().P_gameData);
        vp_GlobalEvent<bool>.Send(EventName.MUSICSTOP, true);
        AudioMusicManager.PlayEffectByID("BG_sucess", this.audio);

        SaveManager.Instance.SavePlayCounts("maxPvp1");
        if (GlobalLevelData.Instance.IsBase())
            PvpNetManager.Instance.PvpAccount(1);
    }
    private void initEvent()
    {
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnSdkCallBack);
        vp_GlobalEvent<BaseBoardData, int>.Register(EventName.UPDATE_PVP_SUECCESS_HONOR, UpdatePvpResult);
    }
    /// <summary>
    /// Only a SUCCESS state for the kind held in PushManager.curPayInfo goes on; other kinds and
    /// states are ignored.
    /// </summary>
    void OnSdkCallBack(BuyManager.EN_KindType arg1, EN_PAYSTATE arg2)
    {
        if (arg2 == EN_PAYSTATE.SUCCESS)
        {
            if (arg1 == PushManager.Instance.curPayInfo.kindId)
            {
                SMSPaySuccess();
            }
        }
    }
    void SMSPaySuccess()
    {
        // The request is built from curPayInfo and CurInfoBuyNum. The order is saved locally as
        // unuploaded before sending, and only a status-0 reply in OnSMSPaySuccess deletes that
        // record.
        uint cmd = 100012u;
        pvp.RMBPaySuccessReq req = new pvp.RMBPaySuccessReq();
        //package info
        req.packge_info = new pvp.PackgeInfo();
        req.packge_info.packge_ID = (uint)PushManager.Instance.curPayInfo.kindId;
        req.packge_info.packge_num = 1;
        req.packge_info.cur_buy_num = PushManager.Instance.CurInfoBuyNum;
        req.packge_info.money_type = (uint)PushManager.Instance.curPayInfo.goodUnit;
        //statistics info
        req.statistics_info = new pvp.RMBStatisticsInfo();
        req.statistics_info.etatistics_uid = FunctionSwitch.UID;
        req.statistics_info.pay_platform_type = GlobalData.PayPlatform;
        req.statistics_info.total_money = (uint)SaveManager.Instance.LoadCostMoney();
        req.statistics_info.cur_money = (uint)SaveManager.Instance.LoadHonorCostMoney();

        SaveManager.Instance.SaveUnUploadOrder(req.packge_info.packge_ID, req.packge_info.cur_buy_num);
        HttpUtility.Instance.HttpRequest(3, false, true, cmd, req, OnSMSPaySuccess);

    }
    /// <summary>
    /// A null decode shows the error dialog. A non-zero status does nothing, so the local order
    /// stays saved. On status 0 the buy count is taken from the server, and the item is added only
    /// when the goods table's "net" value for the kind id is above 0.
    /// </summary>
    void OnSMSPaySuccess(uint cmd, byte[] content)
    {
        pvp.RMBPaySuccessRes res = Network.PackCodec.Deserialize<pvp.RMBPaySuccessRes>(content);
        if (res != null)
        {
            if (res.status == 0)
            {
                PushManager.Instance.CurInfoBuyNum = res.packge_info.cur_buy_num;
                int type = goods.Instance().getIntById(((int)PushManager.Instance.curPayInfo.kindId).ToString(), "net");
                if (type > 0)
                {
                    BuyManager.GetInstance().AddObject(PushManager.Instance.curPayInfo.kindId, DataReportManager.EN_ITEMSOURCE.ITEM_SHOP);
                }
                SaveManager.Instance.DeleteLocalOrder();
            }
            
        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "订单异常\n\n道具无法发放", false);
        }
    }
    public void OnDestroy()
    {
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnSdkCallBack);
        vp_GlobalEvent<BaseBoardData, int>.Unregister(EventName.UPDATE_PVP_SUECCESS_HONOR, UpdatePvpResult);
    }

    /// <summary>
    /// A _deduct of -1 or 0 hides the deduction notice. Any other value, for example 5, fills the
    /// format with 5 and shows the notice.
    /// </summary>
    internal void UpdatePvpResult(BaseBoardData data, int _deduct)
    {
        m_honorValue.text = data.Honor.ToString();
        m_IntegralNum.text = data.Score.ToString();
        m_ExpNum.text = data.Exp.ToString();
        if (_deduct == -1 || _deduct == 0)
        {
            m_dedutedText.gameObject.SetActive(false);
        }
        else
        {
            m_dedutedText.text = string.Format("(翻牌 -{0})", _deduct);
            m_dedutedText.gameObject.SetActive(true);
        }
    }

    void showRatings()
    {
	
        // The time is split into minutes and seconds; for example, 125 seconds gives temp_Min 2
        // and temp_Sec 5, shown as "02:05".
        int costTime = GameStatistics.GetCostTime();
         int temp_Min = costTime / 60;
         int temp_Sec = costTime - temp_Min * 60;     

         m_UseTimeNum.text = string.Format("{0:00}:{1:00}",temp_Min,temp_Sec);

         //星级计算
         bool temp_bRem = true;
         CSVReader temp_CSV = ConfigManager.GetCsvData("PVP_clearing");
         PlayerData tempPlayerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);

         // This is an integer health percentage. Multiplying by 100 before dividing keeps it from
         // truncating to 0; for example, 37 of 80 gives 3700 / 80 = 46.
         int curHp=100* (int)tempPlayerData.Hero_CurHP / tempPlayerData.HeroData1.GetHeroMaxHP();
         // temp_bRem turns false at the first CSV row whose atk_time is at least costTime and
         // whose life is at most curHp. Once it is false, later rows cannot change it.
         for (int i = 0; i < temp_CSV.num(); ++i)
         {
             int atk_time = temp_CSV.getInt(i, "atk_time");
             int life= temp_CSV.getInt(i, "life");
             if (temp_bRem && costTime <= atk_time && curHp>=life)
             {
                 temp_bRem = false;
            }
         }

        AudioMusicManager.PlayEffectByID("UI_score");
    }
    
    void showMoney()
    {
        m_headCountT.text = string.Format("要害消灭 : {0}", EndlessCalculation.Instance.HeadCount);
        m_comboMaxT.text = string.Format("最大连续消灭 : {0}", EndlessCalculation.Instance.ComboMax);

        // The coin field shows the drop count returned for the fixed type id passed here.
        ObscuredInt getNum = DropItemDataManger.Instance.GetDropRealItemNumByType(99999);
        m_coinValue.text = getNum.ToString();
    }

    void showSucessBoard()
    {
        // LevelEnd fires at 1.5 seconds and EnableButton at 1.6 seconds, so the exit button
        // unlocks only after PvpAsynEnd has been called.
        TimerUtil.In(1.5f, new TimerUtil.Callback(LevelEnd));
        TimerUtil.In(1.6f, new TimerUtil.Callback(EnableButton));
    }


    void LevelEnd()
    {
        GlobalLevelData.Instance.PvpAsynEnd();
    }

    void EnableButton()
    {
        m_returnChoose.interactable = true;
    }

    public void ExitButton()
    {
    }

    public void repeatButton()
    {
    }

    /// <summary>
    /// Maps ratings 1 to 5 onto the letters S to D; any other value returns an empty string.
    /// </summary>
    private string RefreshRating(int _rating)
    {
        string ret = string.Empty;
        switch (_rating)
        {
            case 1:
                ret = "S";
                break;
            case 2:
                ret = "A";
                break;
            case 3:
                ret = "B";
                break;
            case 4:
                ret = "C";
                break;
            case 5:
                ret = "D";
                break;
            default:
                break;
        }
        return ret;
    }
}

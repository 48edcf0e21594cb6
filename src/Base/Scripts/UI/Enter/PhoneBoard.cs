/*
 * Collects a phone number for a prize claim and uploads it over one of several request types,
 * chosen by the game feature that opened the board. After the board exists, feature code raises
 * one of the PHONE_UPLOAD_* global events. The matching handler stores the channel and any reward
 * context in fields. Commit later reads the input, checks its length and dispatches on that
 * channel to a request builder. Each response handler deserializes the reply, shows a success or
 * error dialog and usually closes the board. GlobalData.PhoneActive is set in Awake and cleared in
 * Close.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using pvp;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 手机板面
/// </summary>
public class PhoneBoard : MonoBehaviour
{
    /// <summary>
    /// Set only after the trimmed input passes the length check; every request builder sends this
    /// value.
    /// </summary>
    private string m_phoneNum = string.Empty;
    private Button m_commitButton;
    private Button m_cancelButton;
    private Button m_confirmButton;
    private Button m_closeButton;
    private InputField inputField;
    private Text m_inputText;
    /// <summary>
    /// Raw, untrimmed text from the input's display Text. The activity success dialog echoes it
    /// back.
    /// </summary>
    private string submitText;
    private GameObject m_mainPanel;
    private GameObject m_quitPanel;
    /// <summary>
    /// Starts as an empty object and is replaced by GetTurnData. CommitPhoneByTurn copies its grid
    /// and goods ids.
    /// </summary>
    private JackpotGoodsInfo m_item = new JackpotGoodsInfo();
    private TurntableRewardInfo m_RewardInfo = new TurntableRewardInfo();
    private List<GameDefine.ObjectInfo> m_Interimaward;
    /// <summary>
    /// Decides which request CommitPhone sends. It is written by whichever upload event arrived
    /// last.
    /// </summary>
    private GameDefine.PHONE_CHANNEL m_channel;
    private int m_rewardLV;
    private PopGiftManager.ActiveType m_activeType;
    void Awake()
    {
        // Raised for the board's lifetime; Close clears it.
        GlobalData.PhoneActive = true;
        m_commitButton = transform.Find("PanelBg/Main/commitButton").GetComponent<Button>();
        m_closeButton = transform.Find("PanelBg/Main/closeButton").GetComponent<Button>();
        m_confirmButton = transform.Find("PanelBg/Quit/confirmButton").GetComponent<Button>();
        m_cancelButton = transform.Find("PanelBg/Quit/cancelButton").GetComponent<Button>();
        inputField = transform.Find("PanelBg/Main/InputField").GetComponent<InputField>();
        m_inputText = transform.Find("PanelBg/Main/InputField/Text").GetComponent<Text>();

        m_mainPanel = transform.Find("PanelBg/Main").gameObject;
        m_quitPanel = transform.Find("PanelBg/Quit").gameObject;

        RegisterAllMessages();
    }

    void RegisterAllMessages()
    {
        // 默认
        m_quitPanel.SetActive(false);
        m_commitButton.onClick.AddListener(Commit);
        // The close button only opens the quit confirmation. The confirm button is what actually
        // calls Close.
        m_closeButton.onClick.AddListener(Quit);
        m_confirmButton.onClick.AddListener(Close);
        m_cancelButton.onClick.AddListener(Cancel);

        //收集
        vp_GlobalEvent<int>.Register(EventName.PHONE_UPLOAD_COLLECTION, GetCollectionData);
        //转盘
        vp_GlobalEvent<JackpotGoodsInfo>.Register(EventName.PHONE_UPLOAD_TURN, GetTurnData);
        //猫狗
        vp_GlobalEvent.Register(EventName.PHONE_UPLOAD_CATDOG, GetCatDogData);
        //探险碎片
        vp_GlobalEvent.Register(EventName.PHONE_UPLOAD_ADDRAW, GetAdDrawData);
        //玄武宝箱
        vp_GlobalEvent.Register(EventName.PHONE_UPLOAD_XUANWU, GetXuanWuData);
        //活动
        vp_GlobalEvent<PopGiftManager.ActiveType,int>.Register(EventName.PHONE_UPLOAD_ACTIVEM, GetActiveData);
    }

    /// <summary>
    /// Mirrors RegisterAllMessages and runs from OnDestroy, so global events stop reaching a
    /// destroyed board.
    /// </summary>
    void UnregisterAllMessages()
    {
        m_commitButton.onClick.RemoveAllListeners();
        m_closeButton.onClick.RemoveAllListeners();
        m_confirmButton.onClick.RemoveAllListeners();
        m_cancelButton.onClick.RemoveAllListeners();

        //收集
        vp_GlobalEvent<int>.Unregister(EventName.PHONE_UPLOAD_COLLECTION, GetCollectionData);
        //转盘
        vp_GlobalEvent<JackpotGoodsInfo>.Unregister(EventName.PHONE_UPLOAD_TURN, GetTurnData);
        //猫狗
        vp_GlobalEvent.Unregister(EventName.PHONE_UPLOAD_CATDOG, GetCatDogData);
        //探险碎片
        vp_GlobalEvent.Unregister(EventName.PHONE_UPLOAD_ADDRAW, GetAdDrawData);
        //玄武宝箱
        vp_GlobalEvent.Unregister(EventName.PHONE_UPLOAD_XUANWU, GetXuanWuData);
        //活动
        vp_GlobalEvent<PopGiftManager.ActiveType, int>.Unregister(EventName.PHONE_UPLOAD_ACTIVEM, GetActiveData);
    }


    void OnDestroy()
    {
        UnregisterAllMessages();
    }

    private void Quit()
    {
        m_mainPanel.SetActive(false);
        m_quitPanel.SetActive(true);
    }

    private void Cancel()
    {
        m_mainPanel.SetActive(true);
        m_quitPanel.SetActive(false);
    }

    private void Close()
    {
        // Destroys the parent container immediately rather than at frame end, so OnDestroy
        // unregisters the event handlers before Close returns.
        DestroyImmediate(transform.parent.gameObject);
        GlobalData.PhoneActive = false;

    }
    //获取收集数据
    private void GetCollectionData(int _rewardLV)
    {
        // The reward level is kept for the reward_level field in CommitPhoneByCollection.
        m_channel = GameDefine.PHONE_CHANNEL.P_Collection;
        m_rewardLV = _rewardLV;
    }
    //转盘数据
    private void GetTurnData(JackpotGoodsInfo _item)
    {
        m_channel = GameDefine.PHONE_CHANNEL.P_Turn;
        m_item = _item;
    }
    //猫狗数据
    private void GetCatDogData()
    {
        m_channel = GameDefine.PHONE_CHANNEL.P_CatDog;
    }
    //探险碎片
    private void GetAdDrawData()
    {
        m_channel = GameDefine.PHONE_CHANNEL.P_AdDraw;
    }
    //玄武宝箱
    private void GetXuanWuData()
    {
        m_channel = GameDefine.PHONE_CHANNEL.P_XuanWu;
    }
    //活动数据
    private void GetActiveData(PopGiftManager.ActiveType _activeType, int _channel)
    {
        // The int is cast straight to the channel enum. The sender must pass one of the activity
        // channel values listed in CommitPhone, or no request is sent.
        m_channel = (GameDefine.PHONE_CHANNEL)_channel;
        m_activeType = _activeType;
    }
    //提交
    private void Commit()
    {
        // Only the adventure-draw channel records a button statistic, and it does so before
        // validation, so a rejected number is still counted.
        if(m_channel == GameDefine.PHONE_CHANNEL.P_AdDraw)//记录探险抽奖码提交数据
        {
            DataReportManager.instance.RecordButton("闯关抽奖活动提交电话");
        }
        // Reads the InputField's child Text, which is what is displayed, and trims it only for
        // validation.
        submitText = m_inputText.text;
        SignName(submitText.Trim());
    }
    //提交电话号码
    private void SignName(string _num)
    {
        string _name = _num;
        // Only length is checked. A 10-character entry shows the retry dialog and nothing is sent;
        // any entry of 11 or more characters passes.
        if (_name.Length < 11)
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "请重新输入11位有效手机号", false, 0);
        }
        else
        {
            m_phoneNum = _name;
            CommitPhone();
        }
    }
    //提交电话
    private void CommitPhone()
    {
        // Channels with no case here send nothing and leave the board open.
        switch (m_channel)
        {
            case GameDefine.PHONE_CHANNEL.P_Collection:
                CommitPhoneByCollection();
                break;
            case GameDefine.PHONE_CHANNEL.P_Turn:
                CommitPhoneByTurn();
                break;
            case GameDefine.PHONE_CHANNEL.P_CatDog:
                CommitPhoneByCatDog();
                break;
            case GameDefine.PHONE_CHANNEL.P_AdDraw:
                CommitPhoneByAdventureDraw();
                break;
            case GameDefine.PHONE_CHANNEL.P_XuanWu:
                CommitPhoneByXuanWu();
                break;
            // All these activity channels share one upload path. Which activity is meant comes
            // from m_activeType, not from the channel.
            case GameDefine.PHONE_CHANNEL.P_BountyGold:
            case GameDefine.PHONE_CHANNEL.P_BountyCrack:
            case GameDefine.PHONE_CHANNEL.P_NextLucky:
            case GameDefine.PHONE_CHANNEL.P_BuyDraw:
            case GameDefine.PHONE_CHANNEL.P_FirearmsLottery:
            case GameDefine.PHONE_CHANNEL.p_SummerHappyLuckTurn:
            case GameDefine.PHONE_CHANNEL.p_SeventheveningDraw:
            case GameDefine.PHONE_CHANNEL.p_MidAutumnExchange:
            case GameDefine.PHONE_CHANNEL.p_PassThroughDraw:
            case GameDefine.PHONE_CHANNEL.p_NewYearsDay:
            case GameDefine.PHONE_CHANNEL.p_Christmas:
            case GameDefine.PHONE_CHANNEL.p_SecondAnniversary:
                CommitActivePhone();
                break;
            default:
                break;
        }
    }
    //收集提交
    private void CommitPhoneByCollection()
    {
        // Collection uploads go through command 100050 and carry the reward level from
        // GetCollectionData.
        uint command = 100050u;
        UploadUserPhoneReq req = new UploadUserPhoneReq();
        req.machine_code = FunctionSwitch.UID;
        req.phone_num = m_phoneNum;
        req.reward_level = m_rewardLV;
        HttpUtility.Instance.HttpRequest(3, false, true, command, req, OnCommitPhoneByCollection);
    }

    //处理数据-收集
    private void OnCommitPhoneByCollection(uint cmd, byte[] content)
    {
        // A null result, meaning an undecodable reply, is reported as error -2. Success and server
        // errors both close the board, so the player must reopen it to retry.
        UploadUserPhoneRes res = Network.PackCodec.Deserialize<UploadUserPhoneRes>(content);
        if (res != null)
        {
            if (res.status == 0)
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "提交成功！", false, 0);
                Close();
            }
            else
            {
                PopUiManager.GetInstance().ShowNetError(res.status);
                Close();
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowNetError(-2);
            Close();
        }
    }

    //转盘提交
    private void CommitPhoneByTurn()
    {
        uint command = 100070u;
        CSUploadLuckRrawReq req = new CSUploadLuckRrawReq();
        req.machine_code = FunctionSwitch.UID;
        req.phone_num = m_phoneNum;
        // The activity id comes from saved data, while active_type is fixed at 2 for the
        // turntable.
        req.active_id = SaveManager.Instance.GetTurnActID();
        req.active_type = 2;
        // A new TurntableRewardInfo is filled field by field from m_item, the goods captured by
        // GetTurnData.
        req.turntable_Info = new TurntableRewardInfo();
        req.turntable_Info.grid_id = this.m_item.grid_id;
        req.turntable_Info.goods_id = this.m_item.goods_id;
        req.turntable_Info.goods_type = this.m_item.goods_type;
        HttpUtility.Instance.HttpRequest(3, false, true, command, req, OnCommitPhoneByTurn);
    }
    //解析数据-转盘
    private void OnCommitPhoneByTurn(uint cmd, byte[] content)
    {
        CSUploadLuckRrawRes res = Network.PackCodec.Deserialize<CSUploadLuckRrawRes>(content);
        if (res != null)
        {
            if (res.status == 0)
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "提交成功！", false, 0);
                Close();
            }
            else
            {
                PopUiManager.GetInstance().ShowNetError(res.status);
                Close();
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowNetError(-2);
            Close();
        }
    }

    //猫狗提交
    private void CommitPhoneByCatDog()
    {
        // Cat-dog, adventure-draw and XuanWu uploads all use command 100074 with
        // CSUploadPointsReq. They are told apart by type 1, 2 and 3.
        uint command = 100074u;
        CSUploadPointsReq req = new CSUploadPointsReq();
        req.machine_code = FunctionSwitch.UID;
        req.type = 1;//猫猫猜
        req.phone_num = m_phoneNum;
        // Sends the larger of the saved and session scores: saved 80 and session 120 gives 120. On
        // a tie, the session score is sent.
        req.Points = SaveManager.Instance.GetCatDogScore() <= GameStatistics.GetCatDogScore() ? GameStatistics.GetCatDogScore() : SaveManager.Instance.GetCatDogScore();
        HttpUtility.Instance.HttpRequest(2, false, true, command, req, OnCommitPhoneByCatDog);
    }
    //解析数据-猫狗
    private void OnCommitPhoneByCatDog(uint cmd, byte[] content)
    {
        // Points replies decode as CSQueryPointsRes, a different type from the request.
        CSQueryPointsRes res = Network.PackCodec.Deserialize<CSQueryPointsRes>(content);
        if (res != null)
        {
            if (res.status == 0)
            {
                // The number is stored locally only after the server accepts it.
                SaveManager.Instance.SaveCatDogPhone(m_phoneNum);//保存提交过的数据
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "提交成功！", false, 0);
                Close();
            }
            else
            {
                PopUiManager.GetInstance().ShowNetError(res.status);
                Close();
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowNetError(-2);
            Close();
        }

    }
    //探险碎片提交
    void CommitPhoneByAdventureDraw()
    {
        uint command = 100074u;
        CSUploadPointsReq req = new CSUploadPointsReq();
        req.machine_code = FunctionSwitch.UID;
        req.type = 2;
        req.phone_num = m_phoneNum;
        // Adventure draw reports the player level as its points value.
        req.Points = (int)PlayerDataManager.GetInstance().GetPlayerLevel();
        HttpUtility.Instance.HttpRequest(2, false, true, command, req, OnCommitPhoneByAdventureDraw);
    }
    //解析数据-探险碎片
    void OnCommitPhoneByAdventureDraw(uint cmd,byte[] content)
    {
        CSQueryPointsRes res = Network.PackCodec.Deserialize<CSQueryPointsRes>(content);
        if (res != null)
        {
            if (res.status == 0)
            {
                // Saves the submitted flag, then asks the adventure hall to refresh so it reflects
                // the submission.
                SaveManager.Instance.SaveAdventureDraw();//保存提交过的数据
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "提交成功！", false, 0);
                vp_GlobalEvent.Send(EventName.REFRESH_ADDRAW);//刷新碎片大厅数据
                Close();
            }
            else
            {
                PopUiManager.GetInstance().ShowNetError(res.status);
                Close();
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowNetError(-2);
            Close();
        }
    }

    //玄武提交
    void CommitPhoneByXuanWu()
    {
        uint command = 100074u;
        CSUploadPointsReq req = new CSUploadPointsReq();
        req.machine_code = FunctionSwitch.UID;
        req.type = 3;
        req.phone_num = m_phoneNum;
        // XuanWu sends a fixed points value of 0.
        req.Points = 0;
        HttpUtility.Instance.HttpRequest(2, false, true, command, req, OnCommitPhoneByXuanWu);
    }

    //解析数据-玄武
    void OnCommitPhoneByXuanWu(uint cmd, byte[] content)
    {
        CSQueryPointsRes res = Network.PackCodec.Deserialize<CSQueryPointsRes>(content);
        if (res != null)
        {
            if (res.status == 0)
            {
                // After saving, CLOSE_XUANWU and PLAYERDATACHANGE are sent before the dialog so
                // other views can update.
                SaveManager.Instance.SaveXuanWuDraw();//保存提交过的数据
                vp_GlobalEvent.Send(EventName.CLOSE_XUANWU);//关闭所有弹窗
                vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);//刷新人物光环
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "提交成功！", false, 0);
                Close();
            }
            else
            {
                PopUiManager.GetInstance().ShowNetError(res.status);
                Close();
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowNetError(-2);
            Close();
        }
    }
    
    //活动提交
    private void CommitActivePhone()
    {
        uint command = 100070u;
        CSUploadLuckRrawReq req = new CSUploadLuckRrawReq();
        req.machine_code = FunctionSwitch.UID;
        req.phone_num = m_phoneNum;
        // The activity id and type come from the active-control entry for the activity type
        // delivered by GetActiveData.
        PopGiftManager.ActiveControl.ActiveControlInfo info = PopGiftManager.Internals.ActiveControls.GetActiveInfo(m_activeType);
        req.active_id = (int)info.m_active_id;
        req.active_type = (int)info.m_active_type;

        // A goods_id of 0 means there is no reward to attach, so turntable_Info stays unset.
        // Otherwise the entry's RewardInfo object itself is sent.
        if (info.RewardInfo.goods_id == 0)
        {
            HttpUtility.Instance.HttpRequest(3, false, true, command, req, OnCommitActivePhone);
        }
        else
        {
            req.turntable_Info = info.RewardInfo;
            HttpUtility.Instance.HttpRequest(3, false, true, command, req, OnCommitActivePhone);
        }
    }
    //解析数据-活动
    private void OnCommitActivePhone(uint cmd,byte[] content)
    {
        CSUploadLuckRrawRes res = Network.PackCodec.Deserialize<CSUploadLuckRrawRes>(content);
        if (res != null)
        {
            if (res.status == 0)
            {
                // The dialog echoes submitText, the untrimmed input, not m_phoneNum.
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, string.Format("我们的系统会核验您提供的号码游戏记录，无记录号码将不能获得奖励，请确认号码的准确性。您的号码：{0}",submitText), false, 0);
                // SaveMobilephone(2) is recorded on the same active-control entry used for the
                // request. PLAYERDATACHANGE then lets listeners refresh.
                PopGiftManager.Internals.ActiveControls.GetActiveInfo(m_activeType).SaveMobilephone(2);
                vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
                Close();
            }
            else
            {
                // Unlike the other handlers, failures here keep the board open, so the player can
                // correct the number and submit again.
                PopUiManager.GetInstance().ShowNetError(res.status);
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowNetError(-2);
        }
    }
}

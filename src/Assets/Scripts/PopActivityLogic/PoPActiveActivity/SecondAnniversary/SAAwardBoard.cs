/*
 * Runs a popup that previews the rewards of one of five anniversary boxes, draws one reward from
 * the server and then grants it. zAwake caches the child widgets once per transform, clears the
 * lists, stores the box contents and package, fills one cloned row per reward and wires the three
 * buttons. The draw button is shown only while the shared timeout flag is set and the package
 * matches the saved reward step. A successful draw replaces the rows with the single server result
 * and swaps in the confirm button. Confirming grants that result, resets the saved countdown state
 * used by SecondAnniversaryMag and destroys the board.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using SimpleJSON;

public class SAAwardBoard : MonoBehaviour {
    private Transform _transform;
    private Button m_SureBtn;
    private Button m_DrawBtn;
    private Button m_CloseBtn;
    private Image m_gridI;
    private Image m_imageI;
    private Image m_DrawprizeItemImageI;
    private Image m_BeReceiveImageI;
    private Text m_titleinforT;
    private Text m_countT;
    private Text m_ShowText;
    private GameObject m_ef_manjie_jiangli2;
    private GameObject m_drawprizeItem;
    private PopUiInternetDataMag.E_PackageType m_packageId;
    private GameDefine.ObjectInfo m_objStruct;
    private List<DrawprizeItem> m_DrawprizeItemList;
    private List<DrawprizeItem> m_SecondDrawprizeItemList;
    /// <summary>
    /// Box contents passed to zAwake; its ObjectinfoList sets how many rows are cloned and what
    /// each row shows.
    /// </summary>
    private PopUiInternetDataMag.CollectRewardInfo m_Seventheveningstruct;
    private List<PopUiInternetDataMag.CollectRewardInfo> m_seventhstructList;
    /// <summary>
    /// Holds the single object returned by a successful draw; ResponseSureAchieveBtn grants it, so
    /// the draw has to succeed before confirming.
    /// </summary>
    private PopUiInternetDataMag.CollectRewardInfo m_SeventhDrawstruct;
    /// <summary>
    /// Must be called right after instantiation and before any click: it caches widgets, builds
    /// rows and only then adds listeners. init runs only while _transform differs from transform,
    /// which is true on the first call because the field starts null.
    /// </summary>
    public void zAwake(PopUiInternetDataMag.CollectRewardInfo _Seventheveningstruct, PopUiInternetDataMag.E_PackageType _packageID) {
        if (_transform != transform) {
            init();
        }
        // Fresh lists here mean mReset always starts with no rows, so it clones one row for every
        // reward.
        executeInit();
        m_Seventheveningstruct = _Seventheveningstruct;
        m_packageId = _packageID;
        mReset();
        RegisterAllMessages();
    }
    void OnDisable() {
    }

    /// <summary>
    /// Removes every listener from the three buttons, including any added by other code.
    /// </summary>
    void OnDestroy() {
        UnregisterAllMessages();
    }

    private void init() {
        _transform = transform;
        // Paths are relative to the prefab root; a renamed child makes Find return null and the
        // GetComponent call throw.
        m_SureBtn = _transform.Find("starAwardPg/btnStatus/NotAchieveBtn").GetComponent(typeof(Button)) as Button;
        m_DrawBtn = _transform.Find("starAwardPg/btnStatus/BeReceive").GetComponent(typeof(Button)) as Button;
        m_CloseBtn = _transform.Find("starAwardPg/CloseButton").GetComponent(typeof(Button)) as Button;
        m_gridI = _transform.Find("starAwardPg/Grid").GetComponent(typeof(Image)) as Image;
        m_imageI = _transform.Find("starAwardPg/btnStatus/NotAchieveBtn/Image").GetComponent(typeof(Image)) as Image;
        // This DrawprizeItem is the template that mReset clones for each reward row.
        m_DrawprizeItemImageI = _transform.Find("starAwardPg/Grid/DrawprizeItem/Image").GetComponent(typeof(Image)) as Image;
        m_BeReceiveImageI = _transform.Find("starAwardPg/btnStatus/BeReceive/Image").GetComponent(typeof(Image)) as Image;
        m_titleinforT = _transform.Find("starAwardPg/Titleinfor").GetComponent(typeof(Text)) as Text;
        m_countT = _transform.Find("starAwardPg/Grid/DrawprizeItem/Count").GetComponent(typeof(Text)) as Text;
        m_ShowText = _transform.Find("starAwardPg/ShowTitleTxt").GetComponent(typeof(Text)) as Text;
        m_ef_manjie_jiangli2 = _transform.Find("starAwardPg/Ef_manjie_jiangli2").gameObject;
        m_drawprizeItem = _transform.Find("starAwardPg/Grid/DrawprizeItem").gameObject;
    }
    private void RegisterAllMessages() {
        m_SureBtn.onClick.AddListener(ResponseSureAchieveBtn);
        m_DrawBtn.onClick.AddListener(ResponseBeReceive);
        m_CloseBtn.onClick.AddListener(ResonseBeCloseBtn);
    }
    private void UnregisterAllMessages() {
        m_SureBtn.onClick.RemoveAllListeners();
        m_DrawBtn.onClick.RemoveAllListeners();
        m_CloseBtn.onClick.RemoveAllListeners();
    }
    private void executeInit() {
        m_DrawprizeItemList = new List<DrawprizeItem>();
        m_SecondDrawprizeItemList = new List<DrawprizeItem>();
        m_seventhstructList = new List<PopUiInternetDataMag.CollectRewardInfo>();
        // The draw effect starts hidden and is turned on only after a successful draw.
        m_ef_manjie_jiangli2.SetActive(false);
        m_SeventhDrawstruct = new PopUiInternetDataMag.CollectRewardInfo();
    }
    private void mResetButton() {
        // The package enum is cast to int, so the draw button appears only when that value equals
        // the saved reward step, e.g. a box whose enum value is 2 while the saved step is 2.
        if (SecondAnniversaryMag.m_canTimeOutBool && (int)m_packageId == (int)SaveManager.Instance.GetSecondAReward()) {
            m_DrawBtn.gameObject.SetActive(true);
        } else {
            m_DrawBtn.gameObject.SetActive(false);
        }
    }
    private void mReset() {
        // Each case picks the first label when the box can be drawn now (the same test as
        // mResetButton) and the second label otherwise; a package outside the five cases keeps the
        // prefab's text.
        switch (m_packageId) {
            case PopUiInternetDataMag.E_PackageType.EnmSecondAnniversaryone:
                m_packageId = PopUiInternetDataMag.E_PackageType.EnmSecondAnniversaryone;
                if (SecondAnniversaryMag.m_canTimeOutBool && (int)m_packageId == (int)SaveManager.Instance.GetSecondAReward()) {
                    m_ShowText.text = "开运宝箱奖励";
                } else {
                    m_ShowText.text = "开运宝箱奖励预览";
                }
                break;
            case PopUiInternetDataMag.E_PackageType.EnmSecondAnniversarytwo:
                m_packageId = PopUiInternetDataMag.E_PackageType.EnmSecondAnniversarytwo;
                if (SecondAnniversaryMag.m_canTimeOutBool && (int)m_packageId == (int)SaveManager.Instance.GetSecondAReward()) {
                    m_ShowText.text = "白虎宝箱奖励";
                } else {
                    m_ShowText.text = "白虎宝箱奖励预览";
                }
                break;
            case PopUiInternetDataMag.E_PackageType.EnmSecondAnniversarythree:
                m_packageId = PopUiInternetDataMag.E_PackageType.EnmSecondAnniversarythree;
                if (SecondAnniversaryMag.m_canTimeOutBool && (int)m_packageId == (int)SaveManager.Instance.GetSecondAReward()) {
                    m_ShowText.text = "玄武宝箱奖励";
                } else {
                    m_ShowText.text = "玄武宝箱奖励预览";
                }
                break;
            case PopUiInternetDataMag.E_PackageType.EnmSecondAnniversaryforth:
                m_packageId = PopUiInternetDataMag.E_PackageType.EnmSecondAnniversaryforth;
                if (SecondAnniversaryMag.m_canTimeOutBool && (int)m_packageId == (int)SaveManager.Instance.GetSecondAReward()) {
                    m_ShowText.text = "贪狼宝箱奖励";
                } else {
                    m_ShowText.text = "贪狼宝箱奖励预览";
                }
                break;
            case PopUiInternetDataMag.E_PackageType.EnmSecondAnniversaryfive:
                m_packageId = PopUiInternetDataMag.E_PackageType.EnmSecondAnniversaryfive;
                if (SecondAnniversaryMag.m_canTimeOutBool && (int)m_packageId == (int)SaveManager.Instance.GetSecondAReward()) {
                    m_ShowText.text = "朱雀宝箱奖励";
                } else {
                    m_ShowText.text = "朱雀宝箱奖励预览";
                }
                break;
        }
        // Number of rows still missing; with 6 rewards and an empty list this is 6, so six rows
        // are cloned.
        int Tdrawcount = m_Seventheveningstruct.ObjectinfoList.Count - m_DrawprizeItemList.Count;
        if (Tdrawcount > 0) {
            for (int i = 0; i < Tdrawcount; i++) {
                // Each clone is parented to the grid and given zero local position and unit scale,
                // so it sits at the grid origin at prefab size.
                GameObject tempobj = Instantiate(m_drawprizeItem) as GameObject;
                tempobj.transform.SetParent(m_gridI.transform);
                tempobj.SetActive(true);
                tempobj.transform.localPosition = Vector3.zero;
                tempobj.transform.localScale = Vector3.one;
                DrawprizeItem getitem = tempobj.GetComponent(typeof(DrawprizeItem)) as DrawprizeItem;
                // The row's own zAwake runs before it is added, so the mReset call below can fill
                // it.
                getitem.zAwake();
                m_DrawprizeItemList.Add(getitem);
            }
        }
        // Copies the id, count and type of each reward into a new SeventhInfo and hands it to the
        // row with the same index.
        for (int i = 0; i < m_Seventheveningstruct.ObjectinfoList.Count; i++) {
            GameDefine.SeventhInfo _seventhInfo = new GameDefine.SeventhInfo();
            _seventhInfo.objetinfo.objectId = m_Seventheveningstruct.ObjectinfoList[i].objectId;
            _seventhInfo.objetinfo.objectNum = m_Seventheveningstruct.ObjectinfoList[i].objectNum;
            _seventhInfo.objetinfo.objectType = m_Seventheveningstruct.ObjectinfoList[i].objectType;
            m_DrawprizeItemList[i].mReset(_seventhInfo);
        }
        mResetButton();
    }
    private void ResponseSureAchieveBtn() {
        // Compares only the day of month of GlobalData.CurrentTime and the device clock; on a
        // mismatch a dialog is shown and nothing is granted or saved.
        System.DateTime tCurtime = GlobalData.CurrentTime;
        if(tCurtime.Day != System.DateTime.Now.Day)
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog,"本地时间和服务器时间不同步\n\n请获取网络时间后重试",false,0);
            return;
        }
        // The list is built from the drawn result; GiveAward reads only its first entry.
        m_seventhstructList.Add(m_SeventhDrawstruct);
        // 88 is passed through to AddObjectManager as the grant reason for rewards that are not
        // physical goods.
        GiveAward(m_seventhstructList,88);
        // Passes 1 to the saved reward step, which mResetButton and
        // SecondAnniversaryMag.SetCountDown both read.
        SaveManager.Instance.SaveSecondAReward(1);
        // Setting the read flag to true with a saved value of 0, and the reset time to 0, lets the
        // next SetCountDown store a new countdown time; the 0-with-true pairing matches
        // SecondAnniversaryMag.
        SecondAnniversaryMag.m_IsReadTime = true;
        SaveManager.Instance.SaveSecondAnniversaryReadTimeBool(0);
        SaveManager.Instance.SaveSecondAResetTime(0);
        // Clearing the timeout flag hides the draw button on boards opened afterwards, until other
        // code sets the flag again.
        SecondAnniversaryMag.m_canTimeOutBool = false;
        SaveManager.Instance.SaveSecondTimeOutBool(0);
        // Invokes the callback assigned to m_ResetReceiveImgWay on the shared SecondAnniversaryMag
        // instance.
        SecondAnniversaryMag.Internals.m_ResetReceiveImgWay();
        // Records one analytics event per package, after the grant and the saves.
        switch(m_packageId)
        {
            case PopUiInternetDataMag.E_PackageType.EnmSecondAnniversaryone:
                DataReportManager.instance.RecordButton("火线冲突二周年-领取开运宝箱");
                break;
            case PopUiInternetDataMag.E_PackageType.EnmSecondAnniversarytwo:
                DataReportManager.instance.RecordButton("火线冲突二周年-领取白虎宝箱");
                break;
            case PopUiInternetDataMag.E_PackageType.EnmSecondAnniversarythree:
                DataReportManager.instance.RecordButton("火线冲突二周年-领取玄武宝箱");
                break;
            case PopUiInternetDataMag.E_PackageType.EnmSecondAnniversaryforth:
                DataReportManager.instance.RecordButton("火线冲突二周年-领取贪狼宝箱");
                break;
            case PopUiInternetDataMag.E_PackageType.EnmSecondAnniversaryfive:
                DataReportManager.instance.RecordButton("火线冲突二周年-领取朱雀宝箱");
                break;
        }
        // The board is single-use: it destroys itself after granting, and each item click creates
        // a new one.
        Destroy(gameObject);
    }
    private void ResponseBeReceive() {
        // Asks the server to open the box for this package; the result arrives in
        // OnSeventheveningDraw.
        PopUiInternetDataMag.Internals.ServerOpenBox(new PopGiftManager.Callback(OnSeventheveningDraw), m_packageId);
    }
    private void ResonseBeCloseBtn() {
        Destroy(gameObject);
    }
    private void OnSeventheveningDraw(PopGiftManager.ActiveNetStatus Netstaus) {
        // Any status other than Successful leaves the board unchanged, so the draw button is still
        // there to press again.
        if (Netstaus == PopGiftManager.ActiveNetStatus.Successful) {
            m_objStruct = new GameDefine.ObjectInfo();
            m_objStruct = PopUiInternetDataMag.Internals.GetServerOpenBox();
            // A new one-item list replaces any earlier one, so drawing twice keeps only the latest
            // result.
            m_SeventhDrawstruct.ObjectinfoList = new List<GameDefine.ObjectInfo>();
            m_SeventhDrawstruct.ObjectinfoList.Add(m_objStruct);
            GameDefine.SeventhInfo _seventhInfo = new GameDefine.SeventhInfo();
            _seventhInfo.objetinfo.objectId = m_objStruct.objectId;
            _seventhInfo.objetinfo.objectNum = m_objStruct.objectNum;
            _seventhInfo.objetinfo.objectType = m_objStruct.objectType;
            // Row 0 is reused to show the drawn object, and every other row is hidden.
            m_DrawprizeItemList[0].mReset(_seventhInfo);
            for (int i = 1; i < m_DrawprizeItemList.Count; i++) {
                m_DrawprizeItemList[i].gameObject.SetActive(false);
            }
            m_titleinforT.text = "已领取礼盒奖励";
            // Swapping the buttons makes the player draw first and confirm second.
            m_DrawBtn.gameObject.SetActive(false);
            m_SureBtn.gameObject.SetActive(true);
            m_ef_manjie_jiangli2.SetActive(true);
        }
    }
    private void GiveAward(List<PopUiInternetDataMag.CollectRewardInfo> _seventhInfoList , int reason) {
        // Only the first object of the first entry is granted.
        PopUiInternetDataMag.CollectRewardInfo tempInfo = _seventhInfoList[0];
        GameDefine.ObjectInfo tempObjInfo = tempInfo.ObjectinfoList[0];
        // Physical goods go through GetTruthPrize with the second-anniversary activity type and
        // channel; everything else is added in game with the given reason.
        if (tempObjInfo.objectType == GameDefine.EN_ObjectType.ObjectTrueThing) {
            PopUiInternetDataMag.Internals.GetTruthPrize(_seventhInfoList[0].ObjectinfoList[0].objectId, _seventhInfoList[0].ObjectinfoList[0].objectType, PopGiftManager.ActiveType.EnmActiveType2thAnniversary, GameDefine.PHONE_CHANNEL.p_SecondAnniversary);
        } else {
            AddObjectManager.Instance.AddObjectByObjectInfo(_seventhInfoList[0].ObjectinfoList[0],reason);
        }
    }
}

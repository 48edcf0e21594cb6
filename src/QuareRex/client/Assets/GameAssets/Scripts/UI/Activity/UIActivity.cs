/*
 * Drives the gift, activity and notice panel, where three toggles pick the visible section and
 * opening the panel refreshes UDActMgr and shows the activity section. RequestHttp posts platform,
 * version and channel and shows a loading board. OnRequestFinish decompresses and parses the
 * reply, hands it to UDActMgr, reruns the refresh calls of OnEnable and hides the board. The
 * request field is an in-flight guard, so repeated calls do nothing until the callback clears it.
 */
using System;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Object = UnityEngine.Object;
using BestHTTP;
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON;
using pvp;

/// <summary>
/// 礼包中心等
/// </summary>
public class UIActivity : MonoBehaviour {

    private Transform m_trans;

    private Toggle m_giftTgl;
    private Toggle m_actTgl;
    private Toggle m_noticeTgl;

    private GameObject m_giftGo;
    private GameObject m_actGo;
    private GameObject m_noticeGo;

    private Button m_closeButton;

    private GameObject m_loadingGo;

    private HTTPRequest request;

    void Awake()
    {
        m_trans = transform;

        m_giftTgl = m_trans.Find("Root/Group/GiftToggle").GetComponent<Toggle>();
        m_actTgl = m_trans.Find("Root/Group/ActToggle").GetComponent<Toggle>();
        m_noticeTgl = m_trans.Find("Root/Group/NoticeToggle").GetComponent<Toggle>();

        m_giftGo = m_trans.Find("Root/GiftCenter").gameObject;
        m_actGo = m_trans.Find("Root/ActCenter").gameObject;
        m_noticeGo = m_trans.Find("Root/NoticeCenter").gameObject;

        m_giftTgl.onValueChanged.AddListener(OpenGift);
        m_actTgl.onValueChanged.AddListener(OpenAct);
        m_noticeTgl.onValueChanged.AddListener(OpenNotice);

        m_closeButton = m_trans.Find("Root/CloseButton").GetComponent<Button>();
        // Closing only deactivates the panel, which runs OnDisable, rather than destroying it.
        m_closeButton.onClick.AddListener(() => {
            gameObject.SetActive(false);
            AudioMusicManager.PlayEffectByID("UI_button");
            EnterPopMgr.Instance.PopCount();
        });
    }

    private void OnEnable()
    {
        // This uses the same order as after a successful download: load activities, set up task
        // states, then refresh them.
        UDActMgr.Instance.OpenAct();
        UDActMgr.Instance.InitTaskState();
        UDActMgr.Instance.RefreshTaskState();
        //默认打开活动界面
        m_giftGo.SetActive(false);
        m_actGo.SetActive(true);
        m_noticeGo.SetActive(false);
    }

    private void OnDisable()
    {
        
    }

    private void OpenGift(bool isOn)
    {
        // Only the toggle turning on acts; the one turning off is ignored because the newly
        // selected handler hides the other sections.
        if (isOn)
        {
            AudioMusicManager.PlayEffectByID("UI_button");
            m_giftGo.SetActive(isOn);
            m_actGo.SetActive(false);
            m_noticeGo.SetActive(false);
        }
    }

    private void OpenAct(bool isOn)
    {
        if (isOn)
        {
            AudioMusicManager.PlayEffectByID("UI_button");
            m_actGo.SetActive(true);
            m_giftGo.SetActive(false);
            m_noticeGo.SetActive(false);
        }
    }

    private void OpenNotice(bool isOn)
    {
        if (isOn)
        {
            AudioMusicManager.PlayEffectByID("UI_button");
            m_giftGo.SetActive(false);
            m_actGo.SetActive(false);
            m_noticeGo.SetActive(true);
        }
    }

    /// <summary>
    /// 显示公告
    /// </summary>
    public void ShowNotice()
    {
        // Setting isOn raises onValueChanged, so OpenNotice does the switching and plays the click
        // sound.
        m_noticeTgl.isOn = true;
    }

    public void RequestHttp()
    {
        if (request == null)
        {
            //开始发送http
            request = HttpUtility.Instance.GetTimeHttp();
            request.MethodType = HTTPMethods.Post;

            request.Callback = OnRequestFinish;
            request.ConnectTimeout = TimeSpan.FromSeconds(2);
            request.Timeout = TimeSpan.FromSeconds(3);//接收超时时间应大于心跳时间
            request.AddField("appid", "1");
            request.AddField("os", FunctionSwitch.PLATFORM);
            request.AddField("gameversion", FunctionSwitch.VERSION);
            request.AddField("chan_merchant", FunctionSwitch.CHANNEL);
            request.Send();
            if (m_loadingGo == null)
            {
                // With no parent given, the board sits at the scene root and is kept for reuse,
                // which is why OnDestroy removes it.
                m_loadingGo = Instantiate(Resources.Load("common/NoMaskLoadingBoard")) as GameObject;      
            }
            m_loadingGo.SetActive(true);
        }
    }

    private void OnRequestFinish(HTTPRequest originalRequest, HTTPResponse response)
    {
        JSONNode resource = null;
        try
        {
            // The body is read as zlib-compressed JSON text. A null response, bad data or an error
            // in the manager calls throws and ends in the catch.
            string jsonstr = Ionic.Zlib.ZlibStream.UncompressString(response.Data);

            resource = JSONNode.Parse(jsonstr);

            UDActMgr.Instance.RequestAct(resource);
            UDActMgr.Instance.OpenAct();
            UDActMgr.Instance.InitTaskState();
            UDActMgr.Instance.RefreshTaskState();

            // Only the activity and notice sections are reactivated for their toggles; the gift
            // section is left as it is.
            if (m_actTgl.isOn)
            {
                m_actGo.SetActive(true);
            }
            if (m_noticeTgl.isOn)
            {
                m_noticeGo.SetActive(true);
            }           

            if (m_loadingGo != null)
            {
                request = null;
                m_loadingGo.SetActive(false);
            }
        }
        catch
        {
            // On failure the guard is cleared and a dialog asks the player to check the network.
            m_loadingGo.SetActive(false);
            request = null;
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "请检查网络",false, 0);
        }
    }

    private void OnDestroy()
    {
        if (m_loadingGo != null)
        {
            Destroy(m_loadingGo.gameObject);
        }
    }
}

/*
 * Shows a short-lived floating tip with text and an optional icon that keeps turning toward the
 * main camera. Tips arrive as MSG_SHOWTIPS3D target events sent to this object. The object
 * destroys itself 0.75 seconds after Start.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using LogSystem;

//创建文字 的类
public class ShowTips3D : MonoBehaviour
{
    Transform m_transform;
    private Image m_Image;
    private Text m_Text;
    private TipsInfo m_TipsInfo;

    void Awake()
    {
        m_transform = transform;
        m_Image = m_transform.FindChild("TipsContent/tipsImage").GetComponent<Image>();
        m_Text = m_transform.FindChild("TipsContent/TipsTextInfo").GetComponent<Text>();
        RegisterAllMessage();
    }

    //注册事件
    void RegisterAllMessage()
    {
        // Registered against this gameObject, so only messages aimed at it reach
        // EventMessageHandle; OnDestroy removes the same handler.
        vp_TargetEvent<GameDefine.MessageType, object>.Register(this.gameObject, "TargetMessageType", EventMessageHandle);
    }

    void OnDestroy()
    {
        UnRegisterAllMessage();
    }

    void UnRegisterAllMessage()
    {
        vp_TargetEvent<GameDefine.MessageType, object>.Unregister(this.gameObject, "TargetMessageType", EventMessageHandle);
    }

    void Start()
    {
        //初始化数据
        if (!Init())
        {
            LogSystem.Logger.LogError("Init failed !");
        }
    }

    //初始化数据
    bool Init()
    {
        //控制生命周期
        Destroy(gameObject, 0.75f);
        return true;
    }

    //消息处理
    void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
    {
        switch (_msgType)
        {
            case GameDefine.MessageType.MSG_SHOWTIPS3D:
                //显示提示
                ShowTips((TipsInfo)_arg);
                break;
            default:
                break;
        }
    }
    void Update()
    {
        if (Camera.main)
        {
            // Turns the forward axis toward the camera on every frame, and is skipped when no
            // camera is tagged main.
            m_transform.LookAt(Camera.main.transform.position);
        }
    }

    void ShowTips(TipsInfo _TipsInfo)
    {
        //文字框
        m_Text.text = _TipsInfo.textinfo;
        //图片
        if (_TipsInfo.imagename != null && _TipsInfo.imagename.Equals(string.Empty) == false)
        {
            // A null or empty image name keeps whatever sprite the image already shows.
            m_Image.sprite = IconManager.Instance.GetSpriteByImgName(_TipsInfo.imagename);
        }
    }
    //文字提示框信息
    public struct TipsInfo
    {
        public string imagename;//图片名
        public string textinfo;//文字内容
    }
}

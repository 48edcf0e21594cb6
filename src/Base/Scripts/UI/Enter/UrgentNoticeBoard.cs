/*
 * Modal urgent-notice popup filled from an UrgentNoticeInfoStruct passed to zAwake rather than
 * from Unity's Awake. It caches its widgets and wires the confirm button and the "never remind"
 * toggle. It shows the title and content, and whether confirming is allowed. Confirming destroys
 * the popup and flags UrgentNoticeMaanger as confirmed. The toggle writes a saved preference and a
 * timestamp.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using pvp;
using CodeStage.AntiCheat.ObscuredTypes;
public class UrgentNoticeBoard : MonoBehaviour {
    Transform _transform;
    Button m_comfrimB;
    Text m_noticeContentT;
    Text m_titleTextT;
    Button m_SelectB;
    Image m_isImg;
    Image m_NeverImg;
    public void zAwake(UrgentNoticeMaanger.UrgentNoticeInfoStruct _urgentNoticestruct)
    {
        // _transform is null until init runs, so setup happens on the first call only. Later calls
        // leave the text and buttons as they were.
        if (_transform != transform)
        {
            init();
            RegisterAllMessages();
            executeInit();
            mReset(_urgentNoticestruct);
        }
        
    }
    void OnDisable()
    {

    }
    void OnDestroy()
    {
        UnregisterAllMessages();
    }
    void init()
    {
        _transform = transform;
        m_comfrimB = _transform.Find("curUi/panelBg/shopSuccess/Comfrim").GetComponent(typeof(Button)) as Button;
        m_noticeContentT = _transform.Find("curUi/panelBg/shopSuccess/Image/NoticeContent").GetComponent(typeof(Text)) as Text;
        m_titleTextT = _transform.Find("curUi/panelBg/shopSuccess/contenttitle/TitleText").GetComponent(typeof(Text)) as Text;
        m_SelectB = _transform.Find("curUi/panelBg/shopSuccess/neverRemind/IsselectB").GetComponent(typeof(Button)) as Button;
        m_isImg = _transform.Find("curUi/panelBg/shopSuccess/neverRemind/IsselectB/IsImg").GetComponent(typeof(Image)) as Image;
        m_NeverImg = _transform.Find("curUi/panelBg/shopSuccess/neverRemind/IsselectB/NeverImg").GetComponent(typeof(Image)) as Image;
    }
    void RegisterAllMessages()
    {
        m_comfrimB.onClick.AddListener(ResponseComfrim);
        m_SelectB.onClick.AddListener(ResponseSelect);
    }
    void UnregisterAllMessages()
    {
        m_comfrimB.onClick.RemoveAllListeners();
        m_SelectB.onClick.RemoveAllListeners();
    }
    void executeInit()
    {
       
    }

    void mReset(UrgentNoticeMaanger.UrgentNoticeInfoStruct _urgentNoticestruct)
    {
        m_titleTextT.text = _urgentNoticestruct.title;
        m_noticeContentT.text = _urgentNoticestruct.content;
        // When isShow is false, the confirm button is hidden and not clickable, so the notice
        // cannot be dismissed from this popup.
        m_comfrimB.gameObject.SetActive(_urgentNoticestruct.isShow);
        m_comfrimB.interactable = _urgentNoticestruct.isShow;
        // A saved selection of true shows NeverImg; false shows IsImg.
        if (SaveManager.Instance.GetSelectNotice())
        {
            m_NeverImg.gameObject.SetActive(true);
            m_isImg.gameObject.SetActive(false);
        }
        else
        {
            m_NeverImg.gameObject.SetActive(false);
            m_isImg.gameObject.SetActive(true);
        }
    }


    void ResponseComfrim()
    {
        // The flag is set by the scheduled callback, after the popup has already been destroyed.
        // The lambda touches only the static manager, so it does not depend on this object.
        TimerUtil.In(1f, () => {
            UrgentNoticeMaanger.Internals.isComfrim = true;
        });
        Destroy(this.gameObject);
    }
    void ResponseSelect()
    {
        m_NeverImg.gameObject.SetActive(false);
        m_isImg.gameObject.SetActive(true);
        // Always ends in the unselected state and stores false. The timestamp is DateTime.Now in
        // the current culture's default string format.
        SaveManager.Instance.SetSelectNotice(false);
        DateTime _curTime = DateTime.Now;
        SaveManager.Instance.SetSelectNoticeTime(_curTime.ToString());
    }
}

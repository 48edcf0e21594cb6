/*
 * Popup that shows the first open activity through an ActModeOne view. It refreshes on enable and
 * on every PLAYERDATACHANGE event, and reports back to EnterPopMgr when closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecruitBoard : MonoBehaviour {
    Transform _transform;
    ActModeOne      m_ModeOne;
    Button          m_closeB;

    
	void Awake () {
        init();
        RegisterAllMessages();
        executeInit();
	}

    void OnEnable()
    {
        mReset();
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
        _transform      = transform;
        m_ModeOne       = _transform.Find("panel/Mode1").GetComponent<ActModeOne>();
        m_closeB        = _transform.Find("close").GetComponent(typeof(Button)) as Button;
        // Advances the shared pop index only while EnterPopMgr.PopDic holds entries; with an empty
        // PopDic the index is left unchanged.
        if (EnterPopMgr.PopDic.Count > 0)
        {
            EnterPopMgr.ShowIndex++;
        }
    }
    void RegisterAllMessages()
    {
        m_closeB.onClick.AddListener(ResponseClose);
        //充值成功的时候  刷新
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, mReset);
    }
    void UnregisterAllMessages()
    {
        m_closeB.onClick.RemoveAllListeners();
        //充值成功的时候  刷新
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, mReset);
    }
    void executeInit()
    {
       
    }

    void mReset()
    {
        // With no open activities, the view is left as it was. Otherwise it is re-initialised
        // through Awake and then refreshed with the first entry.
        if (UDActMgr.Instance.m_openActList != null && UDActMgr.Instance.m_openActList.Count > 0)
        {
            m_ModeOne.Awake();
            m_ModeOne.Refresh(UDActMgr.Instance.m_openActList[0]);
        }

    }

    void ResponseClose()
    {
        // PopCount runs before the parent is destroyed. Destroy itself takes effect at the end of
        // the frame.
        EnterPopMgr.Instance.PopCount();
        Destroy(this.transform.parent.gameObject);
    }
}

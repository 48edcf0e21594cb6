/*
 * A consent dialog. Sure and Cancel each hide the panel, record the choice through MiguMag, and
 * then send MIGU_AGREE or MIGU_REFUSE.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiguAgree : MonoBehaviour {

    Transform _transform;

    Button m_sureB;
    Button m_cancelB;

    void Awake()
    {
        init();
        // Listeners are attached once in Awake and removed only in OnDestroy, so hiding and
        // reshowing the panel keeps a single handler per button.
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
        _transform = transform;
        m_sureB = _transform.Find("panelBg/shopSuccess/Sure").GetComponent(typeof(Button)) as Button;
        m_cancelB = _transform.Find("panelBg/shopSuccess/Cancel").GetComponent(typeof(Button)) as Button;
    }
    void RegisterAllMessages()
    {
        m_sureB.onClick.AddListener(ResponseSure);
        m_cancelB.onClick.AddListener(ResponseCancel);
    }

    void UnregisterAllMessages()
    {
        m_sureB.onClick.RemoveAllListeners();
        m_cancelB.onClick.RemoveAllListeners();
    }
    void executeInit()
    {
    }
    void mReset()
    {
    }

    void ResponseSure()
    {
        // The choice is saved before the event is sent, so listeners that read
        // MiguMag.GetMiguagree already see the new value.
        gameObject.SetActive(false);
        MiguMag.Internals.ArgreeMigu();
        vp_GlobalEvent.Send(EventName.MIGU_AGREE);
    }

    void ResponseCancel()
    {
        gameObject.SetActive(false);
        MiguMag.Internals.RefuseMigu();
        vp_GlobalEvent.Send(EventName.MIGU_REFUSE);
    }
}

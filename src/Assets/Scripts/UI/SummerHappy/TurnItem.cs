/*
 * Turntable spin button: each click re-reads the saved turn card count and raises
 * SUMMERHAPPY_TURNLUCK only when at least one card is held, so clicks with no cards do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurnItem : MonoBehaviour
{
    private Transform _transform;
    private Button TurnItemB;

    int _TurnChange;

    void Awake()
    {
        init();
        RegisterAllMessages();
        executeInit();
    }
    void OnEnable()
    {
        // The count is cached on enable, but the click handler reads it again, so cards spent
        // elsewhere are picked up.
        _TurnChange = (int)SummerhappyMag.Internals.LoadTurnChange();
    }
    void OnDestroy()
    {
        UnregisterAllMessages();
    }

    void init()
    {
        _transform = transform;
        TurnItemB = GetComponent(typeof(Button)) as Button;
    }
    void RegisterAllMessages()
    {
        TurnItemB.onClick.AddListener(ResponseTurnItem);
    }
    void UnregisterAllMessages()
    {
        TurnItemB.onClick.RemoveAllListeners();
    }
    void executeInit()
    { }


    void ResponseTurnItem()
    {
        _TurnChange = (int)SummerhappyMag.Internals.LoadTurnChange();
        if (_TurnChange > 0)
        {
            vp_GlobalEvent.Send(EventName.SUMMERHAPPY_TURNLUCK);
        }
    }
}

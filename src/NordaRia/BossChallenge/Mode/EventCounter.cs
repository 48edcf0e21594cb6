/*
 * Calls m_event every m_deltaTime seconds of level time, counted from the moment Initialize runs.
 */
using UnityEngine;
using System;

public class EventCounter : ModeCompBase {

    public System.Action m_event;
    private float m_lastTime;
    private float m_deltaTime=1;

    public EventCounter() { }

    public EventCounter(float delta) {
        m_deltaTime = delta;
    }

    public override void Update()
    {
        // The event fires at most once per Update. m_lastTime moves by a fixed step rather than
        // jumping to the current time, so if frames fall behind, the missed calls catch up one per
        // frame. For example, with a delta of 1 and Initialize at 10, the event fires after 11,
        // then after 12.
        if (Time.timeSinceLevelLoad > m_lastTime + m_deltaTime)
        {
            m_event();
            m_lastTime += m_deltaTime;
        }
    }

    public override void Initialize() {
        m_lastTime = Time.timeSinceLevelLoad;
        if (m_event == null) Debug.Log(this.GetType() + ":event==null");
    }

    public override void Uninitialize() {
        if (m_event != null) m_event = null;
    }

}

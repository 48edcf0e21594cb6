using System;
using System.Collections.Generic;
using UnityEngine;

//延时回调: 回调由ManagerUpdater每帧检查, 到时执行
public class TimerUtil
{
    public delegate void Callback();
    public delegate void ArgCallback(object arg);

    private class Timer
    {
        public Delegate m_callback;
        public object m_arg;
        public double m_time;
        public float m_interval;
        public bool m_repeat;
        public bool m_cancelled;

        //目标物体已销毁时不再回调
        public bool IsDead()
        {
            UnityEngine.Object target = m_callback.Target as UnityEngine.Object;
            return m_callback.Target is UnityEngine.Object && target == null;
        }

        public void Run()
        {
            if (m_callback is ArgCallback)
            {
                ((ArgCallback)m_callback)(m_arg);
            }
            else
            {
                ((Callback)m_callback)();
            }
        }
    }

    private static List<Timer> m_timers = new List<Timer>();
    private static double m_now = 0d;

    public static void In(float delay, Callback callback)
    {
        Add(callback, null, delay, 0f, false);
    }

    public static void In(float delay, ArgCallback callback, object arg)
    {
        Add(callback, arg, delay, 0f, false);
    }

    public static void InSchedule(float delay, Callback callback, float interval)
    {
        Add(callback, null, delay, interval, true);
    }

    //取消所有以该方法名注册的回调
    public static void CancelAll(string methodName)
    {
        foreach (Timer timer in m_timers)
        {
            if (timer.m_callback.Method.Name == methodName)
            {
                timer.m_cancelled = true;
            }
        }
        m_timers.RemoveAll(t => t.m_cancelled);
    }

    public static void DestroyAll()
    {
        foreach (Timer timer in m_timers)
        {
            timer.m_cancelled = true;
        }
        m_timers.Clear();
    }

    private static void Add(Delegate callback, object arg, float delay, float interval, bool repeat)
    {
        if (callback == null)
        {
            return;
        }
        Timer timer = new Timer();
        timer.m_callback = callback;
        timer.m_arg = arg;
        timer.m_time = m_now + Mathf.Max(0f, delay);
        timer.m_interval = Mathf.Max(0f, interval);
        timer.m_repeat = repeat;
        m_timers.Add(timer);
        ManagerUpdater.Create();
    }

    public static void Update()
    {
        m_now += Time.deltaTime;
        Timer[] due = m_timers.FindAll(t => t.m_time <= m_now).ToArray();
        foreach (Timer timer in due)
        {
            if (timer.m_cancelled)
            {
                continue;
            }
            if (timer.IsDead())
            {
                timer.m_cancelled = true;
                m_timers.Remove(timer);
                continue;
            }
            if (timer.m_repeat)
            {
                timer.m_time = m_now + timer.m_interval;
            }
            else
            {
                timer.m_cancelled = true;
                m_timers.Remove(timer);
            }
            try
            {
                timer.Run();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
    }
}

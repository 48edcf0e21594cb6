// Stand-in for UFPS's target events (vp_TargetEvent): callbacks registered on a target object by name.
using System;
using UnityEngine;

[Flags]
public enum vp_TargetEventOptions
{
    DontRequireReceiver = 1
}

public static class vp_TargetEvent
{
    public static void Register(object target, string name, Action callback)
    {
        vp_EventTable.Add(target, name, callback);
    }

    public static void Unregister(object target, string name, Action callback)
    {
        vp_EventTable.Remove(target, name, callback);
    }

    public static void Send(object target, string name, vp_TargetEventOptions options = 0)
    {
        var callbacks = vp_EventTable.Get<Action>(target, name);
        vp_TargetEventCheck.Reached(callbacks.Count, target, name, options);
        foreach (Action callback in callbacks)
        {
            callback();
        }
    }
}

public static class vp_TargetEvent<T>
{
    public static void Register(object target, string name, Action<T> callback)
    {
        vp_EventTable.Add(target, name, callback);
    }

    public static void Unregister(object target, string name, Action<T> callback)
    {
        vp_EventTable.Remove(target, name, callback);
    }

    public static void Send(object target, string name, T arg1, vp_TargetEventOptions options = 0)
    {
        var callbacks = vp_EventTable.Get<Action<T>>(target, name);
        vp_TargetEventCheck.Reached(callbacks.Count, target, name, options);
        foreach (Action<T> callback in callbacks)
        {
            callback(arg1);
        }
    }
}

public static class vp_TargetEvent<T, U>
{
    public static void Register(object target, string name, Action<T, U> callback)
    {
        vp_EventTable.Add(target, name, callback);
    }

    public static void Unregister(object target, string name, Action<T, U> callback)
    {
        vp_EventTable.Remove(target, name, callback);
    }

    public static void Send(object target, string name, T arg1, U arg2, vp_TargetEventOptions options = 0)
    {
        var callbacks = vp_EventTable.Get<Action<T, U>>(target, name);
        vp_TargetEventCheck.Reached(callbacks.Count, target, name, options);
        foreach (Action<T, U> callback in callbacks)
        {
            callback(arg1, arg2);
        }
    }
}

public static class vp_TargetEvent<T, U, V>
{
    public static void Register(object target, string name, Action<T, U, V> callback)
    {
        vp_EventTable.Add(target, name, callback);
    }

    public static void Unregister(object target, string name, Action<T, U, V> callback)
    {
        vp_EventTable.Remove(target, name, callback);
    }

    public static void Send(object target, string name, T arg1, U arg2, V arg3, vp_TargetEventOptions options = 0)
    {
        var callbacks = vp_EventTable.Get<Action<T, U, V>>(target, name);
        vp_TargetEventCheck.Reached(callbacks.Count, target, name, options);
        foreach (Action<T, U, V> callback in callbacks)
        {
            callback(arg1, arg2, arg3);
        }
    }
}

internal static class vp_TargetEventCheck
{
    public static void Reached(int count, object target, string name, vp_TargetEventOptions options)
    {
        if (count == 0 && (options & vp_TargetEventOptions.DontRequireReceiver) == 0)
        {
            Debug.LogWarning("vp_TargetEvent: '" + name + "' has no receiver on " + target);
        }
    }
}

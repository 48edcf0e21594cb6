// Stand-in for UFPS's global events (vp_GlobalEvent): callbacks registered by name, reached by Send.
using System.Collections.Generic;

public delegate void vp_GlobalCallback();
public delegate void vp_GlobalCallback<T>(T arg1);
public delegate void vp_GlobalCallback<T, U>(T arg1, U arg2);
public delegate void vp_GlobalCallback<T, U, V>(T arg1, U arg2, V arg3);
public delegate R vp_GlobalCallbackReturn<R>();
public delegate R vp_GlobalCallbackReturn<T, R>(T arg1);

public static class vp_GlobalEvent
{
    public static void Register(string name, vp_GlobalCallback callback)
    {
        vp_EventTable.Add(null, name, callback);
    }

    public static void Unregister(string name, vp_GlobalCallback callback)
    {
        vp_EventTable.Remove(null, name, callback);
    }

    public static void Send(string name)
    {
        foreach (vp_GlobalCallback callback in vp_EventTable.Get<vp_GlobalCallback>(null, name))
        {
            callback();
        }
    }
}

public static class vp_GlobalEvent<T>
{
    public static void Register(string name, vp_GlobalCallback<T> callback)
    {
        vp_EventTable.Add(null, name, callback);
    }

    public static void Unregister(string name, vp_GlobalCallback<T> callback)
    {
        vp_EventTable.Remove(null, name, callback);
    }

    public static void Send(string name, T arg1)
    {
        foreach (vp_GlobalCallback<T> callback in vp_EventTable.Get<vp_GlobalCallback<T>>(null, name))
        {
            callback(arg1);
        }
    }
}

public static class vp_GlobalEvent<T, U>
{
    public static void Register(string name, vp_GlobalCallback<T, U> callback)
    {
        vp_EventTable.Add(null, name, callback);
    }

    public static void Unregister(string name, vp_GlobalCallback<T, U> callback)
    {
        vp_EventTable.Remove(null, name, callback);
    }

    public static void Send(string name, T arg1, U arg2)
    {
        foreach (vp_GlobalCallback<T, U> callback in vp_EventTable.Get<vp_GlobalCallback<T, U>>(null, name))
        {
            callback(arg1, arg2);
        }
    }
}

public static class vp_GlobalEvent<T, U, V>
{
    public static void Register(string name, vp_GlobalCallback<T, U, V> callback)
    {
        vp_EventTable.Add(null, name, callback);
    }

    public static void Unregister(string name, vp_GlobalCallback<T, U, V> callback)
    {
        vp_EventTable.Remove(null, name, callback);
    }

    public static void Send(string name, T arg1, U arg2, V arg3)
    {
        foreach (vp_GlobalCallback<T, U, V> callback in vp_EventTable.Get<vp_GlobalCallback<T, U, V>>(null, name))
        {
            callback(arg1, arg2, arg3);
        }
    }
}

public static class vp_GlobalEventReturn<R>
{
    public static void Register(string name, vp_GlobalCallbackReturn<R> callback)
    {
        vp_EventTable.Add(null, name, callback);
    }

    public static void Unregister(string name, vp_GlobalCallbackReturn<R> callback)
    {
        vp_EventTable.Remove(null, name, callback);
    }

    public static R Send(string name)
    {
        R result = default(R);
        foreach (vp_GlobalCallbackReturn<R> callback in vp_EventTable.Get<vp_GlobalCallbackReturn<R>>(null, name))
        {
            result = callback();
        }
        return result;
    }
}

public static class vp_GlobalEventReturn<T, R>
{
    public static void Register(string name, vp_GlobalCallbackReturn<T, R> callback)
    {
        vp_EventTable.Add(null, name, callback);
    }

    public static void Unregister(string name, vp_GlobalCallbackReturn<T, R> callback)
    {
        vp_EventTable.Remove(null, name, callback);
    }

    public static R Send(string name, T arg1)
    {
        R result = default(R);
        foreach (vp_GlobalCallbackReturn<T, R> callback in vp_EventTable.Get<vp_GlobalCallbackReturn<T, R>>(null, name))
        {
            result = callback(arg1);
        }
        return result;
    }
}

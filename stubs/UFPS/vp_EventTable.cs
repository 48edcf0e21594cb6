// Stand-in for UFPS (vp_GlobalEvent / vp_TargetEvent): the callback table that both event kinds use.
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class vp_EventTable
{
    private static readonly Dictionary<(object, string, Type), List<Delegate>> s_table = new Dictionary<(object, string, Type), List<Delegate>>();

    static vp_EventTable()
    {
        EngineLoop.Resetting += Clear;
    }

    public static void Add(object target, string name, Delegate callback)
    {
        if (name == null || callback == null)
        {
            return;
        }
        var key = Key(target, name, callback.GetType());
        List<Delegate> list;
        if (!s_table.TryGetValue(key, out list))
        {
            list = new List<Delegate>();
            s_table[key] = list;
        }
        list.Add(callback);
    }

    public static void Remove(object target, string name, Delegate callback)
    {
        List<Delegate> list;
        if (name == null || callback == null || !s_table.TryGetValue(Key(target, name, callback.GetType()), out list))
        {
            return;
        }
        int index = list.LastIndexOf(callback);
        if (index >= 0)
        {
            list.RemoveAt(index);
        }
    }

    public static List<T> Get<T>(object target, string name) where T : Delegate
    {
        List<Delegate> list;
        var result = new List<T>();
        if (name != null && s_table.TryGetValue(Key(target, name, typeof(T)), out list))
        {
            foreach (Delegate callback in list)
            {
                result.Add((T)callback);
            }
        }
        return result;
    }

    public static void Clear()
    {
        s_table.Clear();
    }

    private static (object, string, Type) Key(object target, string name, Type type)
    {
        Component component = target as Component;
        if (!ReferenceEquals(component, null))
        {
            target = component.gameObject;
        }
        return (target, name, type);
    }
}

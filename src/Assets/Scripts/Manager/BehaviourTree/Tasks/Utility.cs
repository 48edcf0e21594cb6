using System.Collections.Generic;
using UnityEngine;

public static class Utility
{
    /// <summary>
    /// 随机取一个元素，空列表返回默认值
    /// </summary>
    public static T RandomObject<T>(this IList<T> list)
    {
        if (list == null || list.Count == 0)
        {
            return default(T);
        }
        return list[Random.Range(0, list.Count)];
    }
}

/*
 * Plain data holders: a PushMode groups PushData entries by string key in DataDict, and each
 * PushData carries a mission ID, a rate and trigger indices.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UI提示系统存储数据：
///     每个节点模块存储一份,用于区分模块信息。模块中包含节点下所有的子功能，以及存储对应的触发点。
///     每个子功能存储任务ID,概率，以及触发点下标
///     每个触发点存储下标（因为客户端默认只会配十个触发点，所以用下标存储触发点）
///
/// </summary>
public class PushMode
{
    public string ModeID = string.Empty;
    public Dictionary<string, PushData> DataDict = new Dictionary<string, PushData>();
}

public class PushData
{
    public string missionID;
    public float Rate;
    public List<int> PayPoint = new List<int> ();
}

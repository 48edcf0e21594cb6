using UnityEngine;

/// <summary>
/// 新兵福利（情人节活动）界面管理
/// </summary>
public class ValentineMgr : SingletonCS<ValentineMgr>
{
    public GameObject ShowUI()
    {
        return PopUiManager.GetInstance().CreatePopUI("common/ValentineBoard");
    }
}

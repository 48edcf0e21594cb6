using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// 角色管理：玩家和敌人共同的角色数据接口
/// </summary>
public class RoleManager
{
    public interface IGetRoleData
    {
        string GetId();

        Transform GetTrans();

        ObscuredBool IsDead();

        ObscuredBool IsPlayer();

        EnemyModel.E_ENEMY_TYPE GetEnemyType();

        bool IsVisible();

        Transform GetAttackTrans(int head);
    }
}

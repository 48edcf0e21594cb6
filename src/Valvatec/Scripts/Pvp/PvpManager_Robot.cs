/*
 * Holds the settings of one PVP AI opponent: identity, score, level, combat stats and equipment
 * counts, with its numbers kept in anti-cheat obscured types.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// All fields default to zero or an empty name until they are filled in.
/// </summary>
public class PvpAiData
{
    public string name = string.Empty;              //名字
    public ObscuredInt score = 0;                   //积分
    public ObscuredDouble hp = 0;                   //血量系数或者实际血量
    public ObscuredInt level = 0;                   //等级
    public ObscuredDouble defend = 0d;              //防御系数或者实际防御值
    public ObscuredInt enemy_ID = 0;                //机器人ID
    public ObscuredInt ai_ID = 0;                   //AI智能ID
    public ObscuredInt grenade_count = 0;           //手雷数量
    public ObscuredInt rpg_count = 0;               //火箭筒数量
    public ObscuredInt weapon_id = 0;               //武器ID
    public ObscuredDouble hurt = 0;                 //伤害系数或者实际伤害
}

using UnityEngine;

/// <summary>
/// 吃鸡模式的段位弹窗，与PVP段位弹窗相同
/// </summary>
public class PubgAdvancedBoard : pvpAdvancedBoard
{
}

/*
 * Holds constant UI label strings for the equipment screen: five stat labels, the max-level mark
 * and the level-up texts.
 */
using UnityEngine;

public static class TextAll 
{
	public static readonly string[]	EQUIP_OTHER_NAME = new string[]{"暴 击 率：","换弹加速：","道具冷却：","移动速度：","道具加成："};	// 装备
	public static readonly string EQIP_MAX= "MAX";
	public static readonly string EQIP_LEVELUP = "装备升级";
	public static readonly string EQIP_LEVELUPCCONSUME = "消耗:";
}

/*
 * Holds the diamond amount for joining the grow-up activity, stored as an obscured int, plus fixed
 * Chinese text fragments used by the money activity.
 */
using UnityEngine;

public class MoneyActivityConst {
	static public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GROWUP_JOIN_DIAMOND = (int)1000;

	static public string str1 = "达到";
	static public string str2 = "级即可领取";
	static public string str3 = "钻石";
	static public string str4 = "剩余钻石:";
	static public string str5 = "参与本次理财需充值：";
	static public string str6 = "元";
	static public string str7 = "本次理财需投资：";
	static public string str8 = "本次理财最高可获得：";
	static public string str9 = "投资";
	static public string str10 = "获得";
	static public string str11 = "恭喜！您已参与所有特约理财计划！";
	static public string str12 = "钻石不足！";
}

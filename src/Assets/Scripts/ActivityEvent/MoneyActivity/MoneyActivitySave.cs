/*
 * Persists money activity state in PlayerPrefs: m_rmb, written only while the financial popup
 * activity is shown, plus grow-up and wealth progress. LoadAll reads the same keys that SaveAll
 * writes, with one key per array element, so each array must keep the same length between a save
 * and a load.
 */
using UnityEngine;

public class MoneyActivitySave {

	static public void SaveActivityRmb()
	{
		if (PopGiftManager.Internals.IsActiveShow(PopGiftManager.ActiveType.EnmActiveTypeFinancial))
		{
			PlayerPrefs.SetInt("activity_rmb",MoneyActivityChange.m_rmb);
		}
	}

	static public void LoadActivityRmb()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so on a first run this value starts at
		// zero.
		MoneyActivityChange.m_rmb = PlayerPrefs.GetInt("activity_rmb");
	}


	static public void SaveAll()
	{
		PlayerPrefs.SetInt("m_yet_join", GrowUpActivity.m_yet_join);
		PlayerPrefs.SetInt("m_reward_id", GrowUpActivity.m_reward_id);
		for(int i = 0; i < GrowUpActivity.m_isGetReward.Length; i++)
		{
			PlayerPrefs.SetInt("m_isGetReward" + i, GrowUpActivity.m_isGetReward[i]);
		}

		PlayerPrefs.SetInt("m_wealthIndex", WealthChange.m_wealthIndex);

		for(int i = 0; i < WealthChange.m_getDiamonds.Length; i++)
		{
			PlayerPrefs.SetInt("m_getDiamonds" + i, WealthChange.m_getDiamonds[i]);
		}
	}

	static public void LoadAll()
	{
		GrowUpActivity.m_yet_join = PlayerPrefs.GetInt("m_yet_join");
		GrowUpActivity.m_reward_id = PlayerPrefs.GetInt("m_reward_id");
		for(int i = 0; i < GrowUpActivity.m_isGetReward.Length; i++)
		{
			GrowUpActivity.m_isGetReward[i] = PlayerPrefs.GetInt("m_isGetReward" + i);
		}

		WealthChange.m_wealthIndex = PlayerPrefs.GetInt("m_wealthIndex");
		for(int i = 0; i < WealthChange.m_getDiamonds.Length; i++)
		{
			WealthChange.m_getDiamonds[i] = PlayerPrefs.GetInt("m_getDiamonds" + i);
		}
	}
}

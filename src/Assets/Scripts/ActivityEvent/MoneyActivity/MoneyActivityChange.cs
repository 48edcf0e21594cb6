/*
 * Opens and closes the money activity panel and holds its shared values as anti-cheat obscured
 * ints; Awake restores saved progress through MoneyActivitySave, and a static flag keeps a second
 * panel from opening while one is open.
 */
using UnityEngine;

public class MoneyActivityChange : MonoBehaviour {
	static public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_rmb = 0;
	static public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_isOpenMoney = 0;
	static public GameObject m_moneyActivity = null;
	private static bool m_isOpen = false;

	void Awake()
	{
		MoneyActivitySave.LoadActivityRmb();
		MoneyActivitySave.LoadAll();
	}

	static public void OpenMoneyActivity()
	{
		if(m_isOpen == false)
		{
			m_isOpen = true;
			m_moneyActivity = Instantiate(Resources.Load("MoneyActivity/moneyActivity"), Vector3.zero, Quaternion.identity) as GameObject;
			// CloseMoneyActivity looks the panel up by this exact name.
			m_moneyActivity.name = "moneyActivity";
		}
	}
	
	public void CloseMoneyActivity()
	{
		m_isOpen = false;
		Destroy(GameObject.Find("moneyActivity"));
	}

	public void OpenWealth()
	{
		WealthChange.OpenWealthActivity();
	}

	public void OpenGrowUp()
	{
		GrowUpActivity.OpenWealthActivity();
	}
}

/*
 * Tracks the real-money total spent during a recharge activity, together with the activity's
 * reward tiers. Init compares the saved activity ID with the current one, then either loads the
 * saved total or sets it to zero. GetActAccumulative requests the tiers, and OnActAccumulative
 * stores them before passing the result to the caller's callback. Every change to ActMoney is
 * saved through SaveManager. Init must run before the reply arrives, or a changed activity ID will
 * not reset the saved prize data.
 */
using UnityEngine;
using System.Collections.Generic;
using pvp;
using static GameDefine;
using Network;
using CodeStage.AntiCheat.ObscuredTypes;


public class AccumulativeMag : PopGiftManager 
{
	private static AccumulativeMag internals;
	/// <summary>
	/// These two lists run in parallel: AccumulativeInfo[i] holds the rewards of tier i and
	/// MoneyList[i] holds its money amount. Both stay null until they are filled.
	/// </summary>
	private List<List<ObjectInfo>> AccumulativeInfo;
	private List<ObscuredInt> MoneyList;
	private ObscuredFloat m_allMoney;
	/// <summary>
	/// Init sets this when the activity ID has changed. The next SetAccumulativeInfo then resets
	/// the saved prize for each tier, once, and clears the flag.
	/// </summary>
	private bool m_eliminateData=false;
	public bool IsInit=false;
	ObscuredBool m_isAccumulative=false;
	PopGiftManager.Callback m_CurAccumulCallback=null;

	public AccumulativeMag()
	{
		
	}

	public static AccumulativeMag Internals
	{
		get{
			if( internals == null )
			{
				// The instance is created on first access, and the setter can replace it.
				internals = new AccumulativeMag();
			}
			return internals;
		}
		
		set{internals = value;}
	}

	public ObscuredFloat ActMoney {
		get {
			return m_allMoney;
		}
		set {
			m_allMoney = value;
			SaveManager.Instance.SaveAccumulativeMoney (m_allMoney);
		}
	}

	private void SetAccumulativeInfo(RechargeActiveInfo _info)
	{
		AccumulativeInfo = new List<List<ObjectInfo>>();
		MoneyList = new List<ObscuredInt>();
		for(int i=0; i<_info.reward_list.Count; i++)
		{
			List<ObjectInfo> list = new List<ObjectInfo>();
			for(int j=0; j<_info.reward_list[i].goods_list.Count; j++)
			{
				ObjectInfo info = new ObjectInfo();
				info.objectId = _info.reward_list[i].goods_list[j].id;
				info.objectType = (EN_ObjectType)_info.reward_list[i].goods_list[j].type;
				info.objectNum = _info.reward_list[i].goods_list[j].num;
				list.Add(info);
			}
			MoneyList.Add(_info.reward_list[i].money);
			AccumulativeInfo.Add(list);
		}
		IsInit = true;
		if (m_eliminateData) {
			m_eliminateData=false;
			for(int i=0; i<_info.reward_list.Count; i++)
			{
				// For example, tiers with money 30 and 60 lead to calls with 30 and then with 60.
				SaveManager.Instance.InitAccumulativePrize(_info.reward_list[i].money);
			}
		}
	}

	public List<List<ObjectInfo>> getTestActAccumulative()
	{
		AccumulativeInfo = new List<List<ObjectInfo>>();
		MoneyList = new List<ObscuredInt>();
		// Builds five sample tiers. For i = 2 the tier has 300 gold, 30 diamonds, 3 of item 8003
		// and money 45. The last tier has weapon 1105 in place of the item. Both lists are
		// replaced, but IsInit is left unchanged.
		for(int i=0; i<5; i++)
		{
			List<ObjectInfo> list = new List<ObjectInfo>();
			ObjectInfo info=new ObjectInfo();
			info.objectId=9999;
			info.objectType=EN_ObjectType.ObjectGold;
			info.objectNum=100*(i+1);
			list.Add(info);
			info=new ObjectInfo();
			info.objectId=8888;
			info.objectType=EN_ObjectType.ObjectDiamond;
			info.objectNum=10*(i+1);
			list.Add(info);
			int itemId;
			int itemNum;
			EN_ObjectType itemType;
			if(i==4){
				itemId=1105;
				itemNum=1;
				itemType=EN_ObjectType.ObjectWeapen;
			}else{
				itemId=8003;
				itemNum=1*(i+1);
				itemType=EN_ObjectType.ObjectItem;
			}
			info=new ObjectInfo();
			info.objectId=itemId;
			info.objectType=itemType;
			info.objectNum=itemNum;
			MoneyList.Add((ObscuredInt)((i+1)*15));
			list.Add(info);
			AccumulativeInfo.Add(list);
		}
		return AccumulativeInfo;
	}
	

	public void  Init()
	{
		ObscuredInt _activeId = ActiveControls.GetActiveInfo (ActiveType.EnmActiveTypeRecharge).m_active_id;
		if (SaveManager.Instance.GetAccumulativeID () != _activeId) {
			SaveManager.Instance.SaveAccumulativeID (_activeId);
			m_eliminateData = true;
		}
		if (ActiveControls.GetActiveInfo (ActiveType.EnmActiveTypeRecharge).m_state == EN_ActiveState.时限开启) {
			ActMoney = SaveManager.Instance.GetAccumulativeMoney ();
		} else {
			// Outside the open state the total becomes 0, and the setter saves that 0.
			ActMoney =0;
		}
	}


	//---This is the Accumulative interface data read method, which is supplied by the active UI module.
	public List<List<ObjectInfo>> GetActAccumulativeInfo()
	{
		return AccumulativeInfo;
	}

	public List<ObscuredInt> GetMoneyInfo()
	{
		return MoneyList;
	}

	public void AddAccumulativeMoney(BuyManager.KindsInfo kInfo)
	{
		// Only purchases priced in RMB count, and only while PopGiftManager.Internals reports the
		// recharge activity as Successful.
		if (kInfo.goodUnit == EN_UnitType.UnitRMB && PopGiftManager.Internals.IsActiveOpen (ActiveType.EnmActiveTypeRecharge) == ActiveNetStatus.Successful) {
			ActMoney+=kInfo.goodPrice;
		}
	}
		

	//--- Network interface to the active portion ---//
	/// <summary>
	/// Gets the act accumulative.
	/// </summary>
	/// <param name="_callback">Callback.</param>
	public void GetActAccumulative( Callback _callback)
	{
		// While a request is in flight, further calls return at once, and their callbacks are
		// never stored or called.
		if (m_isAccumulative) {
			return;
		}
		m_isAccumulative=true;
		m_CurAccumulCallback=_callback;
		NetUtil.Instance.GetActivityState (OnActAccumulative, 12, 2, true);
	}

	void OnActAccumulative(uint _cmd, byte[] _content)
	{
		GetActiveInfoRes res=PackCodec.Deserialize<GetActiveInfoRes>(_content);
		if (res != null) {
			if(res.recharge_info!=null)
			{
				SetAccumulativeInfo(res.recharge_info);
					
				m_CurAccumulCallback(ActiveNetStatus.Successful);
			}
			else
			{
				m_CurAccumulCallback (ActiveNetStatus.ActiveNotOpen);
			}
		} else {
			m_CurAccumulCallback (ActiveNetStatus.NetLinkFailure);
		}
		// The flag is cleared only after the callback returns, so a new request made from inside
		// the callback is dropped.
		m_isAccumulative=false;
	}
}

using UnityEngine;
using Network;
using pvp;

//PVP 界面里的基地面板：收下服务器的玩家状态，并取基地的数据（基地信息、理财、打劫榜与劫镖榜）
public class PVP_BaseUI : MonoBehaviour
{
    public void Init(GetPlayerStateRes res)
    {
        BaseManager.Instance.PlayerInfo = res.player;
        GetBaseInfo();
        GetFinance();
        GetRobList();
    }

    private void GetBaseInfo()
    {
        uint cmd = 100004u;
        QueryBaseInfoReq req = new QueryBaseInfoReq();
        HttpUtility.Instance.HttpRequest(3, false, false, cmd, req, OnGetBaseInfo);
    }

    private void OnGetBaseInfo(uint _cmd, byte[] _content)
    {
        QueryBaseInfoRes res = PackCodec.Deserialize<QueryBaseInfoRes>(_content);
        if (res != null && res.status == 0)
        {
            BaseManager.Instance.BaseInfo = res.base_info;
        }
    }

    private void GetFinance()
    {
        uint cmd = 100056u;
        QueryFinancialReq req = new QueryFinancialReq();
        HttpUtility.Instance.HttpRequest(3, false, false, cmd, req, OnGetFinance);
    }

    private void OnGetFinance(uint _cmd, byte[] _content)
    {
        QueryFinancialRes res = PackCodec.Deserialize<QueryFinancialRes>(_content);
        if (res != null && res.status == 0)
        {
            BaseManager.Instance.BaseFinanceInfo.Level = res.financial_level;
            BaseManager.Instance.BaseFinanceInfo.LevelUpCost = res.levelup_cost;
            BaseManager.Instance.BaseFinanceInfo.FinancialInfo = res.financial_info;
        }
    }

    private void GetRobList()
    {
        uint cmd = 100052u;
        GetRobListReq req = new GetRobListReq();
        req.uid = SaveManager.Instance.GetUID();
        req.attack = PVP_PublicMethod.GetWeaponPower();
        req.defend = PVP_PublicMethod.GetDefensePower();
        HttpUtility.Instance.HttpRequest(SERVER_TYPE.SERVER_BATTLE, false, false, cmd, req, OnGetRobList);
    }

    private void OnGetRobList(uint _cmd, byte[] _content)
    {
        GetRobListRes res = PackCodec.Deserialize<GetRobListRes>(_content);
        if (res != null && res.status == 0)
        {
            BaseManager.Instance.RobListData = res.roblist;
            GetRobbers();
        }
    }

    private void GetRobbers()
    {
        uint cmd = 100054u;
        GetRobbersReq req = new GetRobbersReq();
        req.uid = SaveManager.Instance.GetUID();
        HttpUtility.Instance.HttpRequest(SERVER_TYPE.SERVER_BATTLE, false, false, cmd, req, OnGetRobbers);
    }

    private void OnGetRobbers(uint _cmd, byte[] _content)
    {
        GetRobbersRes res = PackCodec.Deserialize<GetRobbersRes>(_content);
        if (res != null && res.status == 0)
        {
            BaseManager.Instance.RobberData = res.robbers;
        }
    }
}

/*
 * Receives string callbacks from the native SDK and the server, passes purchase results on to
 * SdkManager, and turns activity settings sent as JSON into game state. Each timed activity takes
 * the same two steps: its handler stores the raw payload in a field and sends a server-time
 * request. The response callback then parses the stored payload and opens the activity only when
 * the server time falls inside its StartTime–Deadline window, with both ends included.
 * ActiveInfoCallBack hands one list of activities out to these handlers by active_name. Results
 * are written into singletons and static globals rather than returned.
 */
using UnityEngine;
using SimpleJSON;
using System;
using System.Runtime.InteropServices;
using BestHTTP;
using LogSystem;

public class BuyCallBackManager : MonoBehaviour
{
    /// <summary>
    /// Numeric result codes from the SDK data check. The integer values matter because
    /// sdkDataCallBack casts the parsed string straight to this enum.
    /// </summary>
    enum CheckResults
    {
        Failure = 0,//确认失败
        IsNo = 1,//已配置过
        Successful = 2,//确认成功
    }
    /// <summary>
    /// The payload fields below each hold the latest raw JSON for one activity. Each is read only
    /// when that activity's time response arrives, so a later payload stored before the response
    /// comes back replaces the earlier one.
    /// </summary>
    string rebateStr = string.Empty;
    string saleStr = string.Empty;
    string pushStr = string.Empty;
    string catDogStr = string.Empty;
    string adventureDrawStr = string.Empty;
    string xuanWuStr = string.Empty;
    /// <summary>
    /// The single rebate time request. Once it is set, RequestNetTime sends nothing more, because
    /// this class does not clear it.
    /// </summary>
    HTTPRequest request;
    /// <summary>
    /// Static flag set by OpenRebate. It becomes true inside the fund window and false after the
    /// deadline, and stays unchanged before the start time.
    /// </summary>
    public static bool m_isOpenMoneyActivity = false;

    void Start()
    {
    }

    void Update()
    {
        // The back key is handled only on Android, where Escape hands control to the SDK's exit
        // flow instead of the default behaviour.
        if (Application.platform == RuntimePlatform.Android)
        {
            //屏蔽返回键
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                SdkManager.GetInstance().Exit();
            }
        }
    }

    /// <summary>
    /// Input is '|'-separated and the first field picks the branch. Under code 2, the second field
    /// is split on '_' into three report values. Code 3 with "pay" reads paycode, function name and
    /// cost from '_'-separated parts 0, 1 and 3, so "3|pay|P01_fn_x_6" calls Buy("P01","fn",6). Any
    /// other first field just resumes the game.
    /// </summary>
    public void ZennebexPUCallback(string result)
    {
        //func_name|action|param|weapon|
        string[] str = result.Split(new char[] { '|' });
        if (str[0].Equals("2"))
        {
            string[] temp = str[1].Split(new char[] { '_' });
            DataReportManager.instance.BouncedState(temp[0], false, temp[1], temp[2]);//弹出界面的状态//不弹出
            PauseGameManager.Instance().ResumeGame();
        }
        else if(str[0].Equals("3"))
        {
            if (str[1].Equals("pay"))
            {
                //paycode|func_name|func_param|cost|
                string[] param = str[2].Split(new char[] { '_' });
                // int.Parse throws if part 3 is not an integer, and part 2 is skipped.
                SdkManager.GetInstance().Buy(param[0], param[1],int.Parse(param[3]));
            }
            else if(str[1].Equals("show"))
            {
                // The game is resumed before the report here, but after it in the code-2 branch.
                PauseGameManager.Instance().ResumeGame();
                string[] param = str[2].Split(new char[] { '_' });
                DataReportManager.instance.BouncedState(param[0], true, param[1], param[2]);
            }
        }
        else
        {
            PauseGameManager.Instance().ResumeGame();
        }
    }

    /// <summary>
    /// 付费记数回调
    /// </summary>
    /// <param name="result">结果.</param>
    private void BuyCallBack(string result)
    {
        // Expects at least five '|'-separated fields. The pay-result methods append the status as
        // the last field, so the paycode itself must carry four fields: "a|b|c|d" plus "|1" gives
        // str[4]="1".
        LogSystem.Logger.Log("result = " + result);
        string[] str = result.Split('|');
        SdkManager.GetInstance().BuyCallBack(str[0], str[1], str[2], str[3], str[4]);
        //清除上一次记录的消费类型
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WHERE;
    }

    /// <summary>
    /// 结果成功
    /// </summary>
    public void PayResultSucceed(string paycode)
    {
        LogSystem.Logger.Log("PayResult Succeed");
        // A status of 1 marks success and 2 marks failure, and both go through BuyCallBack as the
        // final field.
        BuyCallBack(paycode + "|1");
    }
    /// <summary>
    /// 结果失败
    /// </summary>
    public void PayResultFail(string paycode)
    {
        LogSystem.Logger.Log("PayResult Fail");
        BuyCallBack(paycode + "|2");
    }
    /// <summary>
    /// 返回sdk接口支付信息
    /// </summary>
    /// <param name="result">fail支付失败，succeed支付成功，paycode支付代码</param>
    public void SdkPayResult(string result)
    {
        LogSystem.Logger.Log("zennebex sdk result = " + result);
        string[] str = result.Split('|');
        // "cancel" is handled as a failure. A first field that matches none of the three strings
        // is ignored, so no result is reported.
        if (str[0].Equals("fail") || str[0].Equals("cancel"))
        {
            PayResultFail(str[1]);
        }
        else if (str[0].Equals("succeed"))
        {
            PayResultSucceed(str[1]);
        }
    }

    public void MusicCallBack(string result)
    {
    }

    public void OnResumeCallBack()
    {
    }

    public void OnPauseCallBack()
    {
    }

    public void SDKCallBack(string result)
    {
        // The parsed config is handed on only when parsing returns a node.
        JSONNode config = JSONNode.Parse(result);
        if (config != null)
        {
            NewPayManager.Instance.GetNewPayConfig(config);
        }
    }

    public void NetWorkCallBack(string result)
    {
        JSONNode config = JSONNode.Parse(result);
        if (config != null)
        {
            PushManager.Instance.GetConfig(config);
        }
    }


    /* 返利 */
    void RequestNetTime()
    {
        // Guarded so that at most one rebate time request is ever created through this field.
        if (request == null)
        {
            request = HttpUtility.Instance.GetTimeHttp();
            request.MethodType = HTTPMethods.Post;
            request.ConnectTimeout = TimeSpan.FromSeconds(2);
            request.Timeout = TimeSpan.FromSeconds(2);
            request.Callback = GetNetTime;
            request.Send();
        }
    }
    void GetNetTime(HTTPRequest originalRequest, HTTPResponse response)
    {
        // The rebate payload is read at response time. If the response is null, nothing is opened.
        if (request != null && response != null)
        {
            // The response body is converted to DateTime by HttpUtility.StrToDateTime and used as
            // the reference clock for the window check.
            DateTime netTime = HttpUtility.StrToDateTime(response.DataAsText);
            JSONNode newNode = JSONNode.Parse(rebateStr);
            UDActMgr.Instance.OpenRebate(newNode, netTime);
        }
    }

    public void RebateCallBack(string result)
    {
        rebateStr = result;
        RequestNetTime();
    }
    /// <summary>
    /// Keeps only the first '|'-separated field, after first clearing the list, so the list holds
    /// one entry after each call.
    /// </summary>
    private void ReplacementCallBack(string result)
    {
        BuyManager.GetInstance().SupplyStrList.Clear();
        string[] str = result.Split('|');
        BuyManager.GetInstance().SupplyStrList.Add(str[0]);
    }

    /* 基金 */
    static string moneyActivityStr = string.Empty;
    /// <summary>
    /// Static, so the guard in MoneyActivityTime holds for all instances. It is set once and not
    /// cleared here.
    /// </summary>
    static HTTPRequest requestMoney;
    public void MoneyActivityCallBack(string result)
    {
        moneyActivityStr = result;
        MoneyActivityTime();
    }

    static void MoneyActivityTime()
    {
        if (requestMoney == null)
        {
            requestMoney = HttpUtility.Instance.GetTimeHttp();
            requestMoney.MethodType = HTTPMethods.Post;
            requestMoney.ConnectTimeout = TimeSpan.FromSeconds(2);
            requestMoney.Timeout = TimeSpan.FromSeconds(2);
            requestMoney.Callback = GetNetTimeMoney;
            requestMoney.Send();
        }
    }

    /// <summary>
    /// Static, because it is registered from the static MoneyActivityTime and reads the static
    /// payload field.
    /// </summary>
    static void GetNetTimeMoney(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response != null)
        {
            DateTime netTime = HttpUtility.StrToDateTime(response.DataAsText);
            JSONNode newNode = JSONNode.Parse(moneyActivityStr);
            OpenRebate(newNode, netTime);
        }
    }

    /// <summary>
    /// Example: StartTime 10:00, Deadline 12:00, Status 1. A server time of 12:00 compares equal to
    /// the end, so the activity opens. At 12:01 it closes, with the event sent and the change flag
    /// set to 0. At 09:59 nothing changes. If Status is missing, m_status keeps whatever UDAct
    /// starts with.
    /// </summary>
    public static void OpenRebate(JSONNode node, DateTime netTime)
    {
        UDAct act = new UDAct();
        if (node["Status"] != null)
        {
            act.m_status = node["Status"].AsInt;
        }
        act.m_beginTime = (string)node["StartTime"];
        act.m_endTime = (string)node["Deadline"];

        // Convert.ToDateTime parses using the current culture, so the server's date strings must
        // match that format.
        DateTime beginTime = System.Convert.ToDateTime(act.m_beginTime);
        DateTime endTime = System.Convert.ToDateTime(act.m_endTime);

        if (act.m_status == 1)
        {
            if (DateTime.Compare(beginTime, netTime) <= 0 && DateTime.Compare(netTime, endTime) <= 0)
            {
                m_isOpenMoneyActivity = true;
                // The same event is sent for both opening and closing, so listeners have to read
                // m_isOpenMoneyActivity to tell which one happened.
                vp_GlobalEvent.Send(EventName.OPEN_MONEY_ACTIVITY);
                MoneyActivityChange.m_isOpenMoney = 1;
            }
            else if (DateTime.Compare(netTime, endTime) > 0)
            {
                m_isOpenMoneyActivity = false;
                vp_GlobalEvent.Send(EventName.OPEN_MONEY_ACTIVITY);
                MoneyActivityChange.m_isOpenMoney = 0;
            }
        }
    }

    void ActiveInfoCallBack(JSONNode node)
    {
        // Dispatch runs only when status is present and equals 0.
        if (node["status"] != null && node["status"].AsInt == 0)
        {
            for (int i = 0; i < node["data"].Count; i++)
            {
                string active_name = (string)node["data"][i]["active_name"];
                JSONNode data = node["data"][i];
                // Each entry is serialised back to a JSON string because every handler takes a
                // string and parses it again.
                string str = data.ToString();
                // Unknown active_name values are skipped. Each matched handler starts its own time
                // request, so activities may finish opening in any order, not in list order.
                if (active_name == "fund")
                {
                    //基金
                    MoneyActivityCallBack(str);
                }
                else if (active_name == "sale")
                {
                    //特惠
                    SaleCallBack(str);
                }
                else if (active_name == "push_notice")
                {
                    //限时礼包
                    PushNoticeCallback(str);
                }
                else if (active_name == "sign_in")
                {
                    //签到
                    SignInCallBack(str);
                }
                else if (active_name == "double_eleven")
                {
                    CatDogCallback(str);
                }
                else if (active_name == "lottery")
                {
                    AdventureDrawCallback(str);
                }
                else if (active_name == "purchase")
                {
                    XuanWuCallback(str);
                }
                else if (active_name == "active_switch")
                {
                    ActiveSwitch(str);
                }
            }
        }
    }

    /// <summary>
    /// Public string entry point that parses and then delegates to the JSONNode overload above.
    /// </summary>
    public void ActiveInfoCallBack(string result)
    {
        
        JSONNode newNode = JSONNode.Parse(result);
        ActiveInfoCallBack(newNode);
    }

    string m_signStr;
    /// <summary>
    /// Unlike the rebate path, each call builds a new request, so repeated calls each send one.
    /// </summary>
    public void SignInCallBack(string result)
    {
        m_signStr = result;
        HTTPRequest httpRequest = HttpUtility.Instance.GetTimeHttp();
        httpRequest.MethodType = HTTPMethods.Post;
        httpRequest.ConnectTimeout = TimeSpan.FromSeconds(5);
        httpRequest.Timeout = TimeSpan.FromSeconds(5);
        httpRequest.Callback = GetSignInNetTime;
        httpRequest.Send();
    }

    private void GetSignInNetTime(HTTPRequest originalResuqest,HTTPResponse response)
    {
        if (response != null)
        {
            DateTime netTime = HttpUtility.StrToDateTime(response.DataAsText);
            SignIn(m_signStr, netTime);
        }
    }

    /// <summary>
    /// Stores the sign-in activity in GameDefine.SIGN_ACT without comparing it against the server
    /// time.
    /// </summary>
    void SignIn(string str,DateTime netTime)
    {
        JSONNode newNode = JSONNode.Parse(str);
        UDAct act = new UDAct();
        if (newNode["Status"] != null)
        {
            act.m_status = newNode["Status"].AsInt;
        }
        act.m_beginTime = (string)newNode["StartTime"];
        act.m_endTime = (string)newNode["Deadline"];
        GameDefine.SIGN_ACT = act;
    }

    public void SaleCallBack(string result)
    {
        saleStr = result;
        HTTPRequest httpRequest = HttpUtility.Instance.GetTimeHttp();
        httpRequest.MethodType = HTTPMethods.Post;
        httpRequest.ConnectTimeout = TimeSpan.FromSeconds(2);
        httpRequest.Timeout = TimeSpan.FromSeconds(2);
        httpRequest.Callback = GetSaleNetTime;
        httpRequest.Send();
    }

    private void GetSaleNetTime(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response != null)
        {
            DateTime netTime = HttpUtility.StrToDateTime(response.DataAsText);
            OpenSale(saleStr, netTime);
        }
    }

    /// <summary>
    /// Only a Status of 1 inside the inclusive window fills the store. Otherwise HStoreInit is not
    /// called and the store is not touched.
    /// </summary>
    void OpenSale(string str, DateTime netTime)
    {
        JSONNode newNode = JSONNode.Parse(str);
        UDAct act = new UDAct();
        if (newNode["Status"] != null)
        {
            act.m_status = newNode["Status"].AsInt;
        }
        act.m_beginTime = (string)newNode["StartTime"];
        act.m_endTime = (string)newNode["Deadline"];

        DateTime beginTime = System.Convert.ToDateTime(act.m_beginTime);
        DateTime endTime = System.Convert.ToDateTime(act.m_endTime);

        if (act.m_status == 1)
        {
            if (DateTime.Compare(beginTime, netTime) <= 0 && DateTime.Compare(netTime, endTime) <= 0)
            {
                // HStoreInit runs before any entries are added.
                BuyManager.GetInstance().HStoreInit();
                for (int i = 0; i < newNode["data"].Count; i++)
                {
                    HStoreData data = new HStoreData();
                    // goods_ID is cast straight to the item-kind enum, so server IDs must match
                    // its values.
                    data.KindID = (BuyManager.EN_KindType)newNode["data"][i]["goods_ID"].AsInt;
                    data.GoodTag = newNode["data"][i]["shop_type"].AsInt;
                    data.Price = newNode["data"][i]["price"].AsFloat;
                    data.SalePrice = newNode["data"][i]["sale_price"].AsFloat;
                    data.SalePercent = newNode["data"][i]["sale_percent"].AsFloat;
                    data.KindName = (string)newNode["data"][i]["describe"];
                    BuyManager.GetInstance().AddHStoreData(data);
                }
            }
        }
    }

    public void PushNoticeCallback(string result)
    {
        pushStr = result;
        HTTPRequest httpRequest = HttpUtility.Instance.GetTimeHttp();
        httpRequest.MethodType = HTTPMethods.Post;
        httpRequest.ConnectTimeout = TimeSpan.FromSeconds(5);
        httpRequest.Timeout = TimeSpan.FromSeconds(5);
        httpRequest.Callback = GetNoticeNetTime;
        httpRequest.Send();
    }

    private void GetNoticeNetTime(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response != null)
        {
            DateTime netTime = HttpUtility.StrToDateTime(response.DataAsText);
            PushNotice(pushStr, netTime);
        }
    }

    private void PushNotice(string str,DateTime netTime)
    {
        JSONNode newNode = JSONNode.Parse(str);
        UDAct act = new UDAct();
        if (newNode["Status"] != null)
        {
            act.m_status = newNode["Status"].AsInt;
        }
        act.m_beginTime = (string)newNode["StartTime"];
        act.m_endTime = (string)newNode["Deadline"];

        DateTime beginTime = System.Convert.ToDateTime(act.m_beginTime);
        DateTime endTime = System.Convert.ToDateTime(act.m_endTime);

        if (act.m_status == 1)
        {
            if (DateTime.Compare(beginTime, netTime) <= 0 && DateTime.Compare(netTime, endTime) <= 0)
            {
                // The whole parsed node is passed on, not just the data array.
                EnterPopMgr.Instance.AddNoticeData(newNode);
            }
        }
    }

    public void CatDogCallback(string result)
    {
        catDogStr = result;
        HTTPRequest httpRequest = HttpUtility.Instance.GetTimeHttp();
        httpRequest.MethodType = HTTPMethods.Post;
        httpRequest.ConnectTimeout = TimeSpan.FromSeconds(5);
        httpRequest.Timeout = TimeSpan.FromSeconds(5);
        httpRequest.Callback = GetCatDogNetTime;
        httpRequest.Send();
    }

    private void GetCatDogNetTime(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response != null)
        {
            DateTime netTime = HttpUtility.StrToDateTime(response.DataAsText);
            CatDogStatus(catDogStr, netTime);
        }
    }

    private void CatDogStatus(string str, DateTime netTime)
    {
        JSONNode newNode = JSONNode.Parse(str);
        UDAct act = new UDAct();
        if (newNode["Status"] != null)
        {
            act.m_status = newNode["Status"].AsInt;
        }
        act.m_beginTime = (string)newNode["StartTime"];
        act.m_endTime = (string)newNode["Deadline"];
        DateTime beginTime = System.Convert.ToDateTime(act.m_beginTime);
        DateTime endTime = System.Convert.ToDateTime(act.m_endTime);
        // All three conditions go in one test, so a Status other than 1 or a time outside the
        // window leaves the channel's timing unchanged.
        if (act.m_status == 1 && DateTime.Compare(beginTime, netTime) <= 0 && DateTime.Compare(netTime, endTime) <= 0)
        {
            AddActTime(GameDefine.PHONE_CHANNEL.P_CatDog, beginTime, endTime);
        }
    }

    public void AdventureDrawCallback(string result)
    {
        adventureDrawStr = result;
        HTTPRequest httpRequest = HttpUtility.Instance.GetTimeHttp();
        httpRequest.MethodType = HTTPMethods.Post;
        httpRequest.ConnectTimeout = TimeSpan.FromSeconds(5);
        httpRequest.Timeout = TimeSpan.FromSeconds(5);
        httpRequest.Callback = GetAdventureDrawNetTime;
        httpRequest.Send();
    }

    private void GetAdventureDrawNetTime(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response != null)
        {
            DateTime netTime = HttpUtility.StrToDateTime(response.DataAsText);
            AdventureDrawStatus(adventureDrawStr, netTime);
        }
    }

    private void AdventureDrawStatus(string str, DateTime netTime)
    {
        JSONNode newNode = JSONNode.Parse(str);
        UDAct act = new UDAct();
        if (newNode["Status"] != null)
        {
            act.m_status = newNode["Status"].AsInt;
        }
        act.m_beginTime = (string)newNode["StartTime"];
        act.m_endTime = (string)newNode["Deadline"];
        DateTime beginTime = System.Convert.ToDateTime(act.m_beginTime);
        DateTime endTime = System.Convert.ToDateTime(act.m_endTime);
        if (act.m_status == 1 && DateTime.Compare(beginTime, netTime) <= 0 && DateTime.Compare(netTime, endTime) <= 0)
        {
            // Reads active_rules only from the first data element, so data must have at least one
            // entry.
            AddActTime(GameDefine.PHONE_CHANNEL.P_AdDraw, beginTime, endTime, (string)newNode["data"][0]["active_rules"]);
        }
    }


    public void XuanWuCallback(string result)
    {
        xuanWuStr = result;
        HTTPRequest httpRequest = HttpUtility.Instance.GetTimeHttp();
        httpRequest.MethodType = HTTPMethods.Post;
        httpRequest.ConnectTimeout = TimeSpan.FromSeconds(5);
        httpRequest.Timeout = TimeSpan.FromSeconds(5);
        httpRequest.Callback = GetXuanWuStrNetTime;
        httpRequest.Send();
    }

    private void GetXuanWuStrNetTime(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response != null)
        {
            DateTime netTime = HttpUtility.StrToDateTime(response.DataAsText);
            XuanWuStatus(xuanWuStr, netTime);
        }
    }

    private void XuanWuStatus(string str, DateTime netTime)
    {
        JSONNode newNode = JSONNode.Parse(str);
        UDAct act = new UDAct();
        if (newNode["Status"] != null)
        {
            act.m_status = newNode["Status"].AsInt;
        }
        act.m_beginTime = (string)newNode["StartTime"];
        act.m_endTime = (string)newNode["Deadline"];
        DateTime beginTime = System.Convert.ToDateTime(act.m_beginTime);
        DateTime endTime = System.Convert.ToDateTime(act.m_endTime);
        if (act.m_status == 1 && DateTime.Compare(beginTime, netTime) <= 0 && DateTime.Compare(netTime, endTime) <= 0)
        {
            AddActTime(GameDefine.PHONE_CHANNEL.P_XuanWu, beginTime, endTime);
        }
    }

    /// <summary>
    /// Updates the timing entry for the channel in GlobalData.ActTimeDic and marks it open. _rule
    /// defaults to an empty string for channels that have no rules.
    /// </summary>
    void AddActTime(GameDefine.PHONE_CHANNEL _channel,DateTime _start,DateTime _end,string _rule="")
    {
        ActTimeControl ctrl = GlobalData.ActTimeDic[_channel];
        ctrl.m_isOpen = true;
        ctrl.m_startTime = _start;
        ctrl.m_endTime = _end;
        ctrl.m_rule = _rule;
    }
    
    /// <summary>
    /// Status 1 turns the switch on and any other value turns it off. A missing Status leaves it
    /// unchanged.
    /// </summary>
    private void ActiveSwitch(string result)
    {
        JSONNode newNode = JSONNode.Parse(result);
        if (newNode["Status"] != null)
        {
            GlobalData.m_ActiveSwitch = (newNode["Status"].AsInt == 1);
        }
    }

    public void sdkDataCallBack(string result)
    {
        // int.Parse throws on non-numeric input. A number outside the enum matches no case and
        // does nothing.
        CheckResults _checkType = (CheckResults)(int.Parse(result));
        switch(_checkType)
        {
            //确认失败
            case CheckResults.Failure:
                break;
            //已配置过
            case CheckResults.IsNo:
                break;
            //确认成功
            case CheckResults.Successful:
                // Of the three results, only a successful check triggers the interface check.
                DataReportManager.instance.InterfaceChecking();
                break;
        }
    }
}

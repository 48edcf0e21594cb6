/*
 * Client for the season ranking server. It fetches season info, the rank list and the reward data,
 * submits scores and contact numbers, and keeps the season fields that other code reads. Request
 * methods add the shared parameters (uid, app id, platform, version, channel) and go through
 * HttpRequest. HttpRequest joins the parameters into key=value text, encrypts it, posts it and
 * records it in m_lastRequest so that ReHttpRequest can resend it. HttpResponse decrypts the
 * reply, optionally inflates it, parses it as JSON and hands the node, or null on any failure, to
 * the caller's action. A shared counter tracks the loading overlay that requests show and
 * responses remove.
 */
using UnityEngine;
using System;
using SimpleJSON;
using Ionic.Zlib;
using BestHTTP;
using System.Threading;
using CodeStage.AntiCheat;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class MarchManager
{
    public const string MarchInfo_URL = "fps_march_info";

    /// <summary>
    /// A single Encryption instance is shared by every request body and response.
    /// </summary>
    private Encryption encry = new Encryption();

    //请求返回信息

    private STR_LastRequest m_lastRequest = new STR_LastRequest();
    /// <summary>
    /// Holds the settings of the most recent HttpRequest call. Only one is kept, so a newer request
    /// replaces it before ReHttpRequest could resend an older one.
    /// </summary>
    private class STR_LastRequest
    {
        public Action<JSONNode> LastAction;

        public bool IsZlib;

        public int outtime;

        public bool IsNeedLoad;

        public string LastURL = string.Empty;
        public string LastContent = string.Empty;
    }

    #region 相关链接
    public const string Awards_URL = "fps_rank_reward";
    public const string Ranks_URL = "fps_rank_list";

    /// <summary>
    /// Positions in the md5 string whose characters, in this order, form the four-character value
    /// field sent by CallCommitScore.
    /// </summary>
    private int[] m_signIndexes = new int[] { 14, 3, 8, 20 };
    public const string Commit_URL = "fps_score_update";

    public const string SignName_URL = "xlfps_name";

    public const string CommitCell_URL = "fps_user_info";
    #endregion

    public bool m_canUpload = true;
    private static MarchManager m_instance;

    private GameObject m_loadingGo;
    private int m_loadNUm = 0;
    private float m_MaxLoadingTime = 1f;

    private static readonly object lockHelper = new object();
    /// <summary>
    /// The double-checked lock creates the single instance once, even if it is first read from
    /// several threads.
    /// </summary>
    public static MarchManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                    {
                        m_instance = new MarchManager();
                    }
                }
            }
            return m_instance;
        }
    }
    #region 加载动画
    private void ShowLoading()
    {
        // Only the first outstanding request creates the overlay; later ones just raise the count.
        if (m_loadNUm == 0)
        {
            m_loadingGo = GameObject.Instantiate(Resources.Load("common/LoadingBoard")) as GameObject;
            
        }
        m_loadNUm++;
        // Each call also schedules destruction of the overlay after m_MaxLoadingTime seconds, so
        // the overlay goes away after about one second even without a response. This timer does
        // not lower the count.
        TimerUtil.In(m_MaxLoadingTime, delegate
        {
            if (m_loadingGo != null)
            {
                GameObject.DestroyImmediate(m_loadingGo);
            }
        });
    }
    private void RemoveLoading()
    {
        m_loadNUm--;
        // The count is clamped at zero, so extra removals cannot make it negative and block the
        // next overlay.
        if (m_loadNUm <= 0)
        {
            if (m_loadingGo != null)
            {
                GameObject.DestroyImmediate(m_loadingGo);
            }
            m_loadNUm = 0;
        }
    }
    #endregion
    /// <summary>
    /// 初始化
    /// </summary>
    public void ResetMarchInfo()
    {
        // Clears every season field, so that a failed season fetch leaves no values from an
        // earlier session.
        m_isMarchunlock = false;
        m_isMarchProcess = false;
        m_marchRule = string.Empty;
        m_marchAward = string.Empty;
        m_id_ranking = string.Empty;
        m_marchIsNet = false;
    }

    public bool m_notFirstConnect = true;
    #region 发送请求
    /// <summary>
    /// 请求赛季信息
    /// </summary>
    public void CallMarchInfo(Action<JSONNode> action)
    {
        // The overlay flag is read and then reset to true, so a false value set elsewhere affects
        // only this one call.
        CallGet(MarchInfo_URL, 2, action, false, m_notFirstConnect);
        m_notFirstConnect = true;
    }
    /// <summary>
    /// 拉取排行榜数据
    /// </summary>
    public void CallRanks(Action<JSONNode> action, bool isNeedLoad)
    {
        // The uid is passed here and added again by Call, so it appears twice in the posted body.
        Call(Ranks_URL, 2, action, true, isNeedLoad, 
            new KeyValuePair<string, object>("uid", SaveManager.Instance.GetUID()));
    }
    /// <summary>
    /// 拉取赛事奖励
    /// </summary>
    public void CallAwards(Action<JSONNode> action)
    {
        CallGet(Awards_URL, 2, action, true, false);
    }
    /// <summary>
    /// 上传分数
    /// </summary>
    public void CallCommitScore(Action<JSONNode> action, int startWave, int wave, int time, int score)
    {
        // The signature input is the uid, net name, channel and score joined with no separators.
        // Its md5 is then cut down to the four characters at m_signIndexes.
        string tmp = string.Format("{0}{1}{2}{3}",
            SaveManager.Instance.GetUID(), SaveManager.Instance.GetPlayerNetName(), FunctionSwitch.CHANNEL, score);
        string value = Tools.md5(tmp);
        value = string.Format("{0}{1}{2}{3}", value[m_signIndexes[0]], value[m_signIndexes[1]], value[m_signIndexes[2]],value[m_signIndexes[3]]);
        Debug.Log(time);

        Call(Commit_URL, 2, action, false, true,
            new KeyValuePair<string, object>("uid", SaveManager.Instance.GetUID()),
            new KeyValuePair<string, object>("name", SaveManager.Instance.GetPlayerNetName()),
            new KeyValuePair<string, object>("cost", SaveManager.Instance.LoadCostMoney()),
            new KeyValuePair<string, object>("startwavenum", startWave),
            new KeyValuePair<string, object>("wavenum", wave),
            new KeyValuePair<string, object>("time", time),
            new KeyValuePair<string, object>("score", score),
            new KeyValuePair<string, object>("mac", FunctionSwitch.MAC_ADDRESS),
            new KeyValuePair<string, object>("value", value),
            new KeyValuePair<string, object>("diamond_num", PlayerDataManager.GetInstance().Diamonds),
            new KeyValuePair<string, object>("id_ranking", m_id_ranking)
            );
    }
    /// <summary>
    /// 上传手机号,以及留姓名
    /// </summary>
    public void CallCommitCellNum(Action<JSONNode> action, string number, int rank)
    {
        Call(CommitCell_URL, 2, action, false, true,
            new KeyValuePair<string, object>("uid", SaveManager.Instance.GetUID()),
            new KeyValuePair<string, object>("cellnumber", number),
            new KeyValuePair<string, object>("level", rank)
            );
    }
    /// <summary>
    /// 上传姓名
    /// </summary>
    /// <param name="action"></param>
    /// <param name="name"></param>
    public void CallSignName(Action<JSONNode> action, string name)
    {
        NameHttpRequest(name, action);
    }
    #endregion

    #region 固有请求类型
    private void Call(string methodUrl, int outtime, Action<JSONNode> action, bool isZlib, bool isNeedLoad, params KeyValuePair<string, object>[] parameters)
    {
        // Caller parameters come first and the shared ones after them; HttpRequest joins them in
        // this order.
        List<KeyValuePair<string, object>> ls = new List<KeyValuePair<string, object>>(parameters);
        ls.Add(new KeyValuePair<string, object>("uid", SaveManager.Instance.GetUID()));
        ls.Add(new KeyValuePair<string, object>("appid", "1"));
        ls.Add(new KeyValuePair<string, object>("os", FunctionSwitch.PLATFORM));
        ls.Add(new KeyValuePair<string, object>("gameversion", FunctionSwitch.VERSION));
        ls.Add(new KeyValuePair<string, object>("chan_merchant", FunctionSwitch.CHANNEL));

        HttpRequest(methodUrl, outtime, action, isZlib, isNeedLoad, ls);
    }
    private void CallGet(string methodUrl, int outtime, Action<JSONNode> action, bool isZlib, bool isNeedLoad)
    {
        List<KeyValuePair<string, object>> ls = new List<KeyValuePair<string, object>>();
        ls.Add(new KeyValuePair<string, object>("uid", SaveManager.Instance.GetUID()));
        ls.Add(new KeyValuePair<string, object>("appid", "1"));
        ls.Add(new KeyValuePair<string, object>("os", FunctionSwitch.PLATFORM));
        ls.Add(new KeyValuePair<string, object>("gameversion", FunctionSwitch.VERSION));
        ls.Add(new KeyValuePair<string, object>("chan_merchant", FunctionSwitch.CHANNEL));

        HttpRequest(methodUrl, outtime, action, isZlib, isNeedLoad, ls);
    }
    #endregion

    #region 赛季 数据处理
    //赛季规则
    public string m_marchRule = string.Empty;
    //赛季奖励规则
    public string m_marchAward = string.Empty;

    //赛季是否解锁
    public bool m_isMarchunlock = false;
    //赛季是否开启
    public bool m_isMarchProcess = false;
    //赛季状态ID
    public string m_id_ranking = string.Empty;
    //验证是否重连过
    public bool m_marchIsNet = false;

    public void GetMarchInfo()
    {
        CallMarchInfo(ReceiveMarchInfo);
    }

    public void ReceiveMarchInfo(JSONNode node)
    {
        if (IsHttpSucess(node))
        {
            // Any value other than "open" counts as locked. Likewise, marchstate must be exactly
            // "process" for the season to count as running.
            m_isMarchunlock = node["marchlock"].Value == "open" ? true : false;
            m_marchRule = node["rules_instruction"].Value;
            m_marchAward = node["rewards_instruction"].Value;
            m_isMarchProcess = node["marchstate"].Value == "process" ? true : false;
            m_id_ranking = node["id_ranking"].Value;

            

            // Set on every successful fetch; ResetMarchInfo clears it on failure.
            m_marchIsNet = true;
            // A saved ranking id that differs from the server's starts a new season locally: the
            // saved infinite-mode score and time reset to 0, the start and current wave reset to
            // 1, and the new id is stored. With no saved id, the id is simply stored.
            if (!string.IsNullOrEmpty(SaveManager.Instance.loadIdRanking()))
            {
                if (SaveManager.Instance.loadIdRanking() != m_id_ranking)
                {
                    SaveManager.Instance.SetMaxScrollLevelScore("maxInfinite", 0);
                    SaveManager.Instance.SetFightTime("maxInfinite", 0);
                    SaveManager.Instance.SetStarTwaveNum("maxInfinite", 1);
                    SaveManager.Instance.SetCurTwaveNum("maxInfinite", 1);
                    SaveManager.Instance.saveIdRanking(m_id_ranking);
                }
            }
            else
            {
                SaveManager.Instance.saveIdRanking(m_id_ranking);
            }
            
        }
        else
        {
            ResetMarchInfo();
        }
    }


    public List<RankData> m_ranksData;
	//发送给服务器
	//以 uid 为键 ,昵称，分数，武器 为值，放入字典
	public void CommitScore(int startWave, int wave, int time, int score)
    {
        CallCommitScore(ReceiveCommitScore, startWave, wave, time, score);
	}

	public void ReceiveCommitScore(JSONNode node)
    {
        // Status 3 returns early, touching no saved data and leaving m_canUpload unchanged.
        if (node != null && node["status"] != null && node["status"].AsInt == 3)
        {
            return;
        }
        // The updated rank data is saved at once through RankManager.Save.
        if (IsHttpSucess(node))
        {
            RankManager.Instance.PlayerRankData.m_id = SaveManager.Instance.GetUID();
            RankManager.Instance.PlayerRankData.m_netScore = (ObscuredInt)node["score"].AsInt;
            RankManager.Instance.PlayerRankData.m_isGetAward = false;//重新拉取信息初始化领奖状态
            RankManager.Instance.Save();
        }
        else
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CommitScore,true);
        }

        // Reached on both success and failure, but not on status 3.
        m_canUpload = true;
    }

    public void AutoCommitScore(int startWave, int wave, int time, int score)
    {
        CallCommitScore(AutoReceiveCommitScore, startWave, wave, time, score);
    }

    private void AutoReceiveCommitScore(JSONNode node)
    {
        if (node != null && node["status"] != null && node["status"].AsInt == 3)
        {
            return;
        }
        if (IsHttpSucess(node))
        {
            RankManager.Instance.PlayerRankData.m_id = SaveManager.Instance.GetUID();
            RankManager.Instance.PlayerRankData.m_netScore = (ObscuredInt)node["score"].AsInt;
            RankManager.Instance.PlayerRankData.m_isGetAward = false;//重新拉取信息初始化领奖状态
            RankManager.Instance.Save();
        }
        else
        {
            // A null response is treated as status 1. Status 2 shows a custom dialog instead of
            // the generic commit-failed popup, and any other status shows nothing.
            int status = 1;
            if (node == null)
            {
                status = 1;
            }
            else
            {
                status = node["status"].AsInt;
            }
            switch (status)
            {
                case 1: PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CommitScore, true); break;
                case 2: PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "当前为活动奖励领取阶段，\n无法上传积分", false, 0); break;
            }
        }
    }

    public List<GameDefine.ObjectInfo> m_awardsData;

	//-----------以上两个接口面向UI

    #endregion

    #region 请求数据处理
    public bool IsHttpSucess(JSONNode node)
    {
        //判断是否返回为空,以及返回状态是否success
        if (node != null && node["status"] != null && node["status"].AsInt == 0)
        {
            // Status 0 is the only value counted as success; the commit handlers give 2 and 3
            // their own handling.
            return true;
        }

        return false;
    }

    /// <summary>
    /// 公有请求方法
    /// </summary>
    private void HttpRequest(string methorUrl, int outtime, Action<JSONNode> action, bool isZlib, bool isNeedLoad, List<KeyValuePair<string, object>> listParameters)
    {
        string str = string.Empty;
        int count = 0;

        //foreach循环第一个元素值为键，第二个值为值
        foreach (KeyValuePair<string,object> pair in listParameters)
        {
            // Pairs with a null value are left out. The "&" is decided by list position, not by
            // the pairs kept, so pairs a=1, b=2 and a null c give the body a=1&b=2&.
            string value = pair.Value != null ? pair.Value.ToString() : null;

            if (value != null)
            {
                str += string.Format("{0}={1}", pair.Key.ToString(), value);
                //遍历变量返回字符串，不是第一个变量，则加上&
                if (count != listParameters.Count - 1)
                {
                    str += "&";
                }
            }
            count++;
        }

        // Stored before sending so that ReHttpRequest can rebuild the same URL, body, callback and
        // options.
        m_lastRequest.LastURL = methorUrl;
        m_lastRequest.LastContent = str;
        m_lastRequest.LastAction = action;
        m_lastRequest.IsZlib = isZlib;
        m_lastRequest.outtime = outtime;
        m_lastRequest.IsNeedLoad = isNeedLoad;

        if (isNeedLoad)
        {
            ShowLoading();
        }
        

        // Every request posts to ServerAdress.EndlessMarchAddress followed by the method key.
        HTTPRequest request = new HTTPRequest(GetFullUrl(ServerAdress.EndlessMarchAddress,methorUrl));
        request.MethodType = HTTPMethods.Post;
        request.Callback = HttpResponse;
        request.Action = action;
        request.IsZlib = isZlib;
        // outtime is in seconds and limits both connecting and the whole request; the callers here
        // pass 2.
        request.Timeout = TimeSpan.FromSeconds(outtime);
        request.ConnectTimeout = TimeSpan.FromSeconds(outtime);

        //数据加密
        
        request.RawData = encry.Encrypt(System.Text.Encoding.UTF8.GetBytes(str));

        request.Send();
    }

    //重新请求
    public void ReHttpRequest()
    {
        // Does nothing until a first HttpRequest has stored a URL.
        if (string.IsNullOrEmpty(m_lastRequest.LastURL))
        {
            return;
        }
        if (m_lastRequest.IsNeedLoad)
        {
            ShowLoading();
        }
        HTTPRequest request = new HTTPRequest(GetFullUrl(ServerAdress.EndlessMarchAddress, m_lastRequest.LastURL));
        request.MethodType = HTTPMethods.Post;
        request.Callback = HttpResponse;
        request.Action = m_lastRequest.LastAction;
        request.IsZlib = m_lastRequest.IsZlib;
        request.ConnectTimeout = TimeSpan.FromSeconds(m_lastRequest.outtime);
        request.Timeout = TimeSpan.FromSeconds(m_lastRequest.outtime);

        // The stored plain text is encrypted again, rather than reusing the earlier encrypted
        // bytes.
        request.RawData = encry.Encrypt(System.Text.Encoding.UTF8.GetBytes(m_lastRequest.LastContent));

        request.Send();
    }

    private void HttpResponse(HTTPRequest originalRequest, HTTPResponse response)
    {
        //赛季排行数据请求方式
        JSONNode node = null;

        // A null response, an unsuccessful response or missing data all go to the else branch,
        // which passes null to the action.
        if (response != null && response.IsSuccess && response.Data != null)
        {
            try
            {
            // In both branches the payload without its last byte is decrypted. The zlib branch
            // then inflates the result before UTF-8 decoding and JSON parsing. An empty payload
            // makes the array size -1, which throws and is caught below.
            if (originalRequest.IsZlib)
            {
                //数据解密
                byte[] b = new byte[response.Data.Length - 1];
                for (int i = 0; i < response.Data.Length - 1;i++)
                {
                    b[i] = response.Data[i];
                }
                byte[] p = encry.Decrypt(b);

                //数据解压

                byte[] k = ZlibStream.UncompressBuffer(p);

                //数据JSONNode处理
                string json = System.Text.Encoding.UTF8.GetString(k);
                node = JSONNode.Parse(json);

            }
            else
            {
                byte[] bd = new byte[response.Data.Length - 1];
                for (int i = 0; i < response.Data.Length - 1;i++)
                {
                    bd[i] = response.Data[i];
                }
                byte[] p = encry.Decrypt(bd);
                string json = System.Text.Encoding.UTF8.GetString(p);
                node = JSONNode.Parse(json);
            }
            }
            catch (Exception)
            {
                // Any decryption, inflation or parse error becomes a null node, so callers see a
                // failure the same way as a network error.
                node = null;
            }
            //执行委托
            originalRequest.Action.Invoke(node);
        }
        else
        {
            node = null;
            originalRequest.Action.Invoke(node);
        }
        
        // Runs for every response, including requests that never showed the overlay; the clamp in
        // RemoveLoading keeps the count at zero or above.
        RemoveLoading();
    }

    //请求姓名
    public void NameHttpRequest(string name, Action<JSONNode> action)
    {
        // Name requests always show the overlay and send the name as plain UTF-8, with no shared
        // parameters and no encryption. They use a fixed 2-second timeout and are not stored for
        // ReHttpRequest.
        ShowLoading();

        HTTPRequest request = new HTTPRequest(GetFullUrl(ServerAdress.EndlessMarchAddress, SignName_URL));

        request.MethodType = HTTPMethods.Post;
        request.Callback = NameHttpResponse;
        request.Action = action;
        request.IsZlib = false;
        request.Timeout = TimeSpan.FromSeconds(2);
        request.ConnectTimeout = TimeSpan.FromSeconds(2);
        request.RawData = System.Text.Encoding.UTF8.GetBytes(name);
        request.Send();
    }

    public void NameHttpResponse(HTTPRequest originalRequest, HTTPResponse response)
    {
        JSONNode node = null;
        try
        {
            // The reply is read as plain text. A null response or a parse error throws into the
            // catch, which calls the action with null.
            node = JSONNode.Parse(response.DataAsText);
            //执行委托
            originalRequest.Action.Invoke(node);
        }
        catch
        {
            node = null;
            originalRequest.Action.Invoke(node);
        }

        RemoveLoading();
    }

    #endregion

    private System.Uri GetFullUrl(string sever, string urlKey)
    {
        // Base and key are joined with no separator, so the base address must supply any trailing
        // slash.
        string str = string.Format("{0}{1}", sever, urlKey);

        return new System.Uri(str);
    }


    /// <summary>
    /// 直接提交战斗结果
    /// </summary>
    /// <param name="action"></param>
    public void CommitLocalNetScore(Action<JSONNode> action)
    {
        //本地存储分数
        int score = SaveManager.Instance.GetMaxScrollLevelScore("maxInfinite");
        //本地存储时间
        int time = SaveManager.Instance.GetFightTimee("maxInfinite");
        //起始波次
        int startWave = SaveManager.Instance.GetStarTwaveNum("maxInfinite");
        //最终波次
        int endWave = SaveManager.Instance.GetCurTwaveNum("maxInfinite");

        // Submits the saved infinite-mode results through the normal score commit, with the
        // caller's handler instead of ReceiveCommitScore.
        CallCommitScore(action, startWave, endWave, time, score);
    }
}

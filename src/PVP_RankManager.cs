/*
 * Sends requests to the rank server and hands the decoded JSON back to the caller. Call adds the
 * common player fields after the caller's parameters. HttpRequest joins them into a key=value
 * string, encrypts it with the shared Encryption instance and POSTs it. HttpResponse drops the
 * reply's last byte, decrypts it, zlib-inflates it if asked, parses the JSON and invokes the
 * caller's action, passing null on any failure. The latest request is remembered so ReHttpRequest
 * can resend it, and a counted loading board is shown for requests that ask for it.
 */
using System;
using System.Collections.Generic;
using System.Text;

using SimpleJSON;


using static GlobalData;

public class PVP_RankManager
{
    public const string Ranks_URL = "fps_rank_list";

    private UnityEngine.GameObject m_loadingGo;
    /// <summary>
    /// Count of pending loading requests. The board is created only when this goes from 0 to 1, and
    /// it is removed once RemoveLoading brings the count back to 0.
    /// </summary>
    private int m_loadNUm = 0;

    public List<RankData> m_ranksData = null;

    public bool m_notFirstConnect = true;

    /// <summary>
    /// 加解密
    /// </summary>
    Encryption encry = new Encryption();

    private int[] zjy = new int[] { 14, 3, 8, 20 };

    public bool m_canUpload = true;

    /// <summary>
    /// Seconds after ShowLoading at which its timer destroys the board, even if responses are still
    /// pending. The timer does not change m_loadNUm.
    /// </summary>
    private float m_MaxLoadingTime = 1f;

    public string m_marchRule = string.Empty;

    public string m_id_ranking = string.Empty;

    #region 单例
    private static readonly object lockHelper = new object();
    private static PVP_RankManager m_instance;

    /// <summary>
    /// Created on first use. The null check is repeated inside the lock so that two threads passing
    /// the outer check together still create only one instance.
    /// </summary>
    public static PVP_RankManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null) m_instance = new PVP_RankManager();
                }
            }
            return m_instance;
        }
    }
    #endregion

    private void ShowLoading()
    {
        if (m_loadNUm == 0)
        {
            m_loadingGo = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("common/LoadingBoard")) as UnityEngine.GameObject;
        }
        m_loadNUm++;
        TimerUtil.In(m_MaxLoadingTime, () =>
        {
            if (m_loadingGo != null)
            {
                UnityEngine.GameObject.DestroyImmediate(m_loadingGo);
            }
        });
    }
    private void RemoveLoading()
    {
        m_loadNUm--;
        if (m_loadNUm <= 0)
        {
            if (m_loadingGo != null)
            {
                UnityEngine.GameObject.DestroyImmediate(m_loadingGo);
            }
            // Clamped to zero because HttpResponse calls RemoveLoading for every response,
            // including requests sent without a loading board.
            m_loadNUm = 0;
        }
    }

    /// <summary>
    /// Requests the rank list with a 2-second timeout and a zlib-compressed reply. The action later
    /// receives the parsed node, or null.
    /// </summary>
    public void CallRanks(Action<JSONNode> action, bool isNeedLoad)
    {
        Call(Ranks_URL, 2, action, true, isNeedLoad);
    }

    /// <summary>
    /// The common fields follow the caller's parameters, so CallRanks produces a body like
    /// uid=7&amp;name=abc&amp;appid=2&amp;os=…&amp;gameversion=…&amp;chan_merchant=… before
    /// encryption.
    /// </summary>
    private void Call(string methodUrl, int outtime, Action<JSONNode> action, bool isZlib, bool isNeedLoad, params KeyValuePair<string, object>[] parameters)
    {
        List<KeyValuePair<string, object>> listParameters = new List<KeyValuePair<string, object>>(parameters);

        listParameters.Add(new KeyValuePair<string, object>("uid", SaveManager.Instance.GetUID()));
        listParameters.Add(new KeyValuePair<string, object>("name", SaveManager.Instance.GetPlayerNetName()));
        listParameters.Add(new KeyValuePair<string, object>("appid", 2));
        listParameters.Add(new KeyValuePair<string, object>("os", FunctionSwitch.PLATFORM));
        listParameters.Add(new KeyValuePair<string, object>("gameversion", FunctionSwitch.VERSION));
        // FunctionSwitch.CHANNEL must parse as an int; otherwise int.Parse throws here, before any
        // loading board or request.
        listParameters.Add(new KeyValuePair<string, object>("chan_merchant", int.Parse(FunctionSwitch.CHANNEL)));

        HttpRequest(methodUrl, outtime, action, isZlib, isNeedLoad, listParameters);
    }

    /// <summary>
    /// True only for a parsed node whose status field equals 0, so the null passed after a failed
    /// response yields false.
    /// </summary>
    public bool IsHttpSucess(JSONNode node)
    {
        if (node != null && node["status"] != null && node["status"].AsInt == 0) return true;
        return false;
    }

    private class STR_LastRequest
    {
        public string LastURL = string.Empty;
        public string LastContent = string.Empty;
        public Action<JSONNode> LastAction = null;
        public bool IsZlib = false;
        public int outtime = 0;
        public bool IsNeedLoad = false;
    }

    private STR_LastRequest m_lastRequest = new STR_LastRequest();

    private void HttpRequest(string methorUrl, int outtime, Action<JSONNode> action, bool isZlib, bool isNeedLoad, List<KeyValuePair<string, object>> listParameters)
    {
        string content = string.Empty;
        int i = 0;
        // The '&' separator depends on the index, so it is left out only after the final entry.
        foreach (KeyValuePair<string, object> data in listParameters)
        {
            string value = data.Value.ToString();
            if (value != null)
            {
                content += string.Format("{0}={1}", data.Key.ToString(), value);
                if (i != listParameters.Count - 1)
                {
                    content += "&";
                }
            }
            i++;
        }

        // Overwritten on every call, so only the latest request can be resent.
        m_lastRequest.LastURL = methorUrl;
        m_lastRequest.LastContent = content;
        m_lastRequest.LastAction = action;
        m_lastRequest.IsZlib = isZlib;
        m_lastRequest.outtime = outtime;
        m_lastRequest.IsNeedLoad = isNeedLoad;

        if (isNeedLoad)
        {
            ShowLoading();
        }

        BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(GetFullUrl(ServerAdress.EndlessMarchAddress, methorUrl));
        request.MethodType = BestHTTP.HTTPMethods.Post;
        request.Callback = HttpResponse;
        request.Action = action;
        request.IsZlib = isZlib;
        request.Timeout = TimeSpan.FromSeconds(outtime);
        request.ConnectTimeout = TimeSpan.FromSeconds(outtime);
        // UTF-8 bytes are encrypted with encry, and HttpResponse decrypts replies with the same
        // instance.
        request.RawData = encry.Encrypt(Encoding.UTF8.GetBytes(content));
        request.Send();
    }
    /// <summary>
    /// Resends the stored URL, body, callback and timeouts unchanged, or does nothing before the
    /// first request. The callback handles the new reply as it would the original.
    /// </summary>
    public void ReHttpRequest()
    {
        if (string.IsNullOrEmpty(m_lastRequest.LastURL)) return;

        if (m_lastRequest.IsNeedLoad)
        {
            ShowLoading();
        }

        BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(GetFullUrl(ServerAdress.EndlessMarchAddress, m_lastRequest.LastURL));
        request.MethodType = BestHTTP.HTTPMethods.Post;
        request.Callback = HttpResponse;
        request.Action = m_lastRequest.LastAction;
        request.IsZlib = m_lastRequest.IsZlib;
        request.ConnectTimeout = TimeSpan.FromSeconds(m_lastRequest.outtime);
        request.Timeout = TimeSpan.FromSeconds(m_lastRequest.outtime);

        request.RawData = encry.Encrypt(Encoding.UTF8.GetBytes(m_lastRequest.LastContent));
        request.Send();
    }


    /// <summary>
    /// BestHTTP calls this on both success and failure. The caller's Action runs in both cases,
    /// with null when the response is missing, unsuccessful or undecodable, and the loading count
    /// is lowered afterwards.
    /// </summary>
    private void HttpResponse(BestHTTP.HTTPRequest originalRequest, BestHTTP.HTTPResponse response)
    {
        JSONNode parsed = null;
        if (response != null && response.IsSuccess && response.Data != null)
        {
            try
            {
            if (originalRequest.IsZlib)
            {
                // The final byte is dropped before decryption: a 101-byte reply passes 100 bytes
                // to Decrypt, then goes through zlib inflation and UTF-8 JSON parsing.
                byte[] tempByte = new byte[response.Data.Length - 1];
                for (int i = 0; i < response.Data.Length - 1; i++)
                {
                    tempByte[i] = response.Data[i];
                }
                byte[] dByteData = encry.Decrypt(tempByte);
                byte[] byteData = Ionic.Zlib.ZlibStream.UncompressBuffer(dByteData);
                string data = Encoding.UTF8.GetString(byteData);
                parsed = JSONNode.Parse(data);
            }
            else
            {
                byte[] tempByte = new byte[response.Data.Length - 1];
                for (int i = 0; i < response.Data.Length - 1; i++)
                {
                    tempByte[i] = response.Data[i];
                }
                byte[] dByteData = encry.Decrypt(tempByte);
                string data = Encoding.UTF8.GetString(dByteData);
                parsed = JSONNode.Parse(data);
            }
            }
            catch (Exception)
            {
                // Any exception while trimming, decrypting, inflating or parsing becomes a null
                // result, so the caller is still notified.
                parsed = null;
            }
            originalRequest.Action(parsed);
        }
        else
        {
            parsed = null;
            originalRequest.Action(parsed);
        }
        RemoveLoading();
    }


    /// <summary>
    /// Joins the address and the path with no separator added. new Uri throws if the joined string
    /// is not a valid absolute URI.
    /// </summary>
    private Uri GetFullUrl(string sever, string urlKey)
    {
        string url = string.Format("{0}{1}", sever, urlKey);
        return new Uri(url);
    }
}

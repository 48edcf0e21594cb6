using System;
using System.Collections.Generic;
using BestHTTP;
using UnityEngine;

public class HttpUtility
{
    public enum ReqType
    {
        REQ_PVP = 3
    }

    private const int HEAD_SIZE = 4;
    private const byte FLAG_ENCRYPT = 1;
    private const int DEFAULT_TIME = 3;

    private static HttpUtility m_instance;

    private Encryption m_encryption = new Encryption();
    private int m_loadingCount;

    public static HttpUtility Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new HttpUtility();
            }
            return m_instance;
        }
    }

    public bool IsLoading
    {
        get { return m_loadingCount > 0; }
    }

    public void HttpRequest(int time, bool bReturn, bool bEncrypt, uint cmd, object obj, Action<uint, byte[]> callBack)
    {
        HTTPRequest request = new HTTPRequest(new Uri(ServerAdress.PVPAddress));
        request.MethodType = HTTPMethods.Post;
        request.Timeout = TimeSpan.FromSeconds(time);
        request.ConnectTimeout = TimeSpan.FromSeconds(time);
        request.RawData = Pack(cmd, obj, bEncrypt);
        request.Callback = delegate (HTTPRequest original, HTTPResponse response)
        {
            OnResponse(cmd, response, callBack);
        };
        request.Send();
    }

    public void HttpRequest(long time, bool bEncry, bool bCompress, uint cmd, object msg, Action<uint, byte[]> callback)
    {
        HttpRequest(time > int.MaxValue ? DEFAULT_TIME : (int)time, false, bEncry, cmd, msg, callback);
    }

    public void HttpRequest<T>(T type, bool bReturn, bool bEncrypt, uint cmd, object obj, Action<uint, byte[]> callBack) where T : Enum
    {
        HttpRequest(DEFAULT_TIME, bReturn, bEncrypt, cmd, obj, callBack);
    }

    public void HttpRequest(HttpRequestPriority priority, bool showConnectingPopup, bool cache, uint cmd, object msg, Action<uint, byte[]> callback)
    {
        HttpRequest(DEFAULT_TIME, false, true, cmd, msg, callback);
    }

    public void HttpRequestTime(int time, bool bReturn, bool bShowLoading, Action<object> callBack, params KeyValuePair<string, object>[] fields)
    {
        HTTPRequest request = GetTimeHttp();
        request.MethodType = HTTPMethods.Post;
        request.Timeout = TimeSpan.FromSeconds(time);
        request.ConnectTimeout = TimeSpan.FromSeconds(time);
        foreach (KeyValuePair<string, object> field in fields)
        {
            request.AddField(field.Key, field.Value == null ? string.Empty : field.Value.ToString());
        }
        if (bShowLoading)
        {
            ShowLoading();
        }
        request.Callback = delegate (HTTPRequest original, HTTPResponse response)
        {
            if (bShowLoading)
            {
                RemoveLoading();
            }
            bool ok = response != null && response.IsSuccess && !string.IsNullOrEmpty(response.DataAsText);
            callBack(ok ? response.DataAsText : null);
        };
        request.Send();
    }

    public void HttpRequestTime(TimeParameter zone, bool bReturn, bool bShowLoading, Action<object> callBack)
    {
        HttpRequestTime(DEFAULT_TIME, bReturn, bShowLoading, callBack);
    }

    public HTTPRequest GetTimeHttp()
    {
        return new HTTPRequest(new Uri(ServerAdress.TimeServerAddress));
    }

    public static DateTime StrToDateTime(string timeStamp)
    {
        long seconds;
        if (long.TryParse(timeStamp.Trim(), out seconds))
        {
            return new DateTime(1970, 1, 1, 8, 0, 0).AddSeconds(seconds);
        }
        return DateTime.Parse(timeStamp);
    }

    public byte[] Decode(string content)
    {
        return Convert.FromBase64String(content);
    }

    public byte[] UncompressBuffer(byte[] datas)
    {
        return ServerAdress.Uncompress(datas);
    }

    public void ShowLoading()
    {
        m_loadingCount++;
    }

    public void RemoveLoading()
    {
        if (m_loadingCount > 0)
        {
            m_loadingCount--;
        }
    }

    private byte[] Pack(uint cmd, object obj, bool bEncrypt)
    {
        byte[] body = Network.PackCodec.Serialize(obj);
        byte[] frame = new byte[HEAD_SIZE + body.Length];
        WriteHead(frame, cmd);
        Array.Copy(body, 0, frame, HEAD_SIZE, body.Length);
        byte[] packed = Ionic.Zlib.ZlibStream.CompressBuffer(frame);
        if (bEncrypt)
        {
            packed = m_encryption.Encrypt(packed);
        }
        byte[] data = new byte[packed.Length + 1];
        Array.Copy(packed, data, packed.Length);
        data[packed.Length] = bEncrypt ? FLAG_ENCRYPT : (byte)0;
        return data;
    }

    private void OnResponse(uint cmd, HTTPResponse response, Action<uint, byte[]> callBack)
    {
        byte[] content = null;
        if (response != null && response.IsSuccess && response.Data != null && response.Data.Length > 1)
        {
            content = Unpack(ref cmd, response.Data);
        }
        else
        {
            Debug.LogWarning("HttpRequest " + cmd + " failed");
        }
        callBack(cmd, content);
    }

    private byte[] Unpack(ref uint cmd, byte[] data)
    {
        try
        {
            byte[] frame = ServerAdress.Uncompress(ServerAdress.DataDecode(data));
            cmd = ReadHead(frame);
            byte[] content = new byte[frame.Length - HEAD_SIZE];
            Array.Copy(frame, HEAD_SIZE, content, 0, content.Length);
            return content;
        }
        catch (Exception e)
        {
            Debug.LogWarning("HttpRequest " + cmd + " bad reply: " + e.Message);
            return null;
        }
    }

    private static void WriteHead(byte[] frame, uint cmd)
    {
        frame[0] = (byte)(cmd >> 24);
        frame[1] = (byte)(cmd >> 16);
        frame[2] = (byte)(cmd >> 8);
        frame[3] = (byte)cmd;
    }

    private static uint ReadHead(byte[] frame)
    {
        return (uint)(frame[0] << 24 | frame[1] << 16 | frame[2] << 8 | frame[3]);
    }
}

// Stand-in for BestHTTP (HTTPRequest): carried out with .NET's HttpClient, the callback run on the engine loop.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods
    {
        Get,
        Head,
        Post,
        Put,
        Delete,
        Patch
    }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        static readonly HttpClient s_client = new HttpClient(new SocketsHttpHandler { UseProxy = false }) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

        public HTTPRequest(Uri uri)
        {
            Uri = uri;
        }

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri)
        {
            Callback = callback;
        }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback) : this(uri, callback)
        {
            MethodType = methodType;
        }

        public Uri Uri { get; set; }
        public HTTPMethods MethodType { get; set; }
        public OnRequestFinishedDelegate Callback { get; set; }
        public TimeSpan ConnectTimeout { get; set; } = TimeSpan.FromSeconds(20);
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);
        public byte[] RawData { get; set; }
        public HTTPResponse Response { get; private set; }
        public bool IsDone { get; private set; }

        // The game's own additions to its copy of the library: the JSON handler and the zlib flag of a request.
        public Action<SimpleJSON.JSONNode> Action { get; set; }
        public bool IsZlib { get; set; }

        public void AddField(string name, string value)
        {
            m_fields.Add(new KeyValuePair<string, string>(name, value ?? string.Empty));
        }

        // Requests sent before an EngineLoop.Reset answer nobody: that run of the game is over.
        static int s_generation;

        static HTTPRequest()
        {
            EngineLoop.Resetting += () => s_generation++;
        }

        public HTTPRequest Send()
        {
            int generation = s_generation;
            Task.Run(() => Run(generation));
            return this;
        }

        async Task Run(int generation)
        {
            HTTPResponse response = null;
            try
            {
                response = await Fetch();
            }
            catch (Exception e)
            {
                Debug.LogWarning("HTTPRequest " + Uri + " failed: " + e.Message);
            }
            EngineLoop.Post(() =>
            {
                if (generation == s_generation)
                {
                    Finish(response);
                }
            });
        }

        async Task<HTTPResponse> Fetch()
        {
            if (!Loopback.Allows(Uri))
            {
                throw new InvalidOperationException("only loopback addresses are reached");
            }
            using (var cts = new CancellationTokenSource(Timeout + ConnectTimeout))
            using (HttpRequestMessage message = Build())
            using (HttpResponseMessage reply = await s_client.SendAsync(message, cts.Token))
            {
                byte[] data = await reply.Content.ReadAsByteArrayAsync(cts.Token);
                return new HTTPResponse((int)reply.StatusCode, reply.ReasonPhrase, data);
            }
        }

        HttpRequestMessage Build()
        {
            var message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), Uri);
            if (RawData != null)
            {
                message.Content = new ByteArrayContent(RawData);
            }
            else if (m_fields.Count > 0)
            {
                message.Content = new FormUrlEncodedContent(m_fields);
            }
            return message;
        }

        void Finish(HTTPResponse response)
        {
            Response = response;
            IsDone = true;
            if (Callback != null)
            {
                Callback(this, response);
            }
        }
    }

    public class HTTPResponse
    {
        public HTTPResponse(int statusCode, string message, byte[] data)
        {
            StatusCode = statusCode;
            Message = message;
            Data = data;
        }

        public int StatusCode { get; private set; }
        public string Message { get; private set; }
        public byte[] Data { get; private set; }
        public bool IsSuccess { get { return StatusCode >= 200 && StatusCode < 300; } }
        public string DataAsText { get { return Data == null ? null : System.Text.Encoding.UTF8.GetString(Data); } }
    }

    static class Loopback
    {
        public static bool Allows(Uri uri)
        {
            if (uri.IsLoopback)
            {
                return true;
            }
            IPAddress address;
            return IPAddress.TryParse(uri.Host, out address) && IPAddress.IsLoopback(address);
        }
    }
}

// Stand-in for the game's server: answers on 127.0.0.1 with each command's reply message, as a server with nothing
// running fills it (see Protocol), and the server's own work on the few replies that need it (and a test's own answers
// where it holds no data), in the client's wire format.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class GameServer
{
    static HttpListener s_listener;
    static int s_requestCount;
    static int s_lastUid;
    static readonly Dictionary<Type, Action<object>> s_answers = new Dictionary<Type, Action<object>>();
    static readonly ConcurrentDictionary<Type, object> s_received = new ConcurrentDictionary<Type, object>();

    public static string Url { get; private set; }
    public static int RequestCount { get { return s_requestCount; } }
    public static uint LastCommand { get; private set; }

    // Starts listening on 127.0.0.1 (a free port when port is 0) and returns the base URL, e.g. http://127.0.0.1:PORT/
    public static string Start(int port = 0)
    {
        Stop();
        int chosen = port > 0 ? port : FreePort();
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + chosen + "/");
        listener.Start();
        s_listener = listener;
        Url = "http://127.0.0.1:" + chosen + "/";
        Task.Run(() => Serve(listener));
        return Url;
    }

    // A test's own answer to a request whose reply holds what the stand-in has none of (another player's base: a rob list,
    // the fort of a robbery), filled in the reply before the server's own work, until the server stops.
    public static void Answer<T>(Action<T> fill)
    {
        s_answers[typeof(T)] = reply => fill((T)reply);
    }

    // The last request of a kind the server got since it started (null for none).
    public static T Received<T>() where T : class
    {
        object request;
        return s_received.TryGetValue(typeof(T), out request) ? (T)request : null;
    }

    public static void Stop()
    {
        s_answers.Clear();
        s_received.Clear();
        HttpListener listener = s_listener;
        s_listener = null;
        Url = null;
        if (listener != null)
        {
            listener.Close();
        }
    }

    static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    static async Task Serve(HttpListener listener)
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            _ = Task.Run(() => Answer(context));
        }
    }

    static void Answer(HttpListenerContext context)
    {
        try
        {
            byte[] body = ReadAll(context.Request);
            Interlocked.Increment(ref s_requestCount);
            byte[] reply = Reply(context.Request.HttpMethod, context.Request.Url.AbsolutePath, body);
            if (reply == null)
            {
                context.Response.StatusCode = 400;
                reply = new byte[0];
            }
            context.Response.ContentLength64 = reply.Length;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("GameServer: " + e.Message);
        }
        finally
        {
            context.Response.Close();
        }
    }

    static byte[] ReadAll(HttpListenerRequest request)
    {
        using (var memory = new System.IO.MemoryStream())
        {
            request.InputStream.CopyTo(memory);
            return memory.ToArray();
        }
    }

    static byte[] Reply(string method, string path, byte[] body)
    {
        string name = path.Trim('/');
        if (method == "GET" || name.EndsWith("braredex"))
        {
            return Encoding.UTF8.GetBytes(DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString());
        }
        if (name.Length == 0)
        {
            return Wire.ReplyFrame(body, Respond);
        }
        if (name.EndsWith("_name"))
        {
            return Encoding.UTF8.GetBytes("{}");
        }
        return Wire.ReplyJson("{}", name.EndsWith("rank_list"));
    }

    static (uint, byte[]) Respond(uint cmd, byte[] request)
    {
        LastCommand = cmd;
        object decoded = Protocol.Request(cmd, request);
        if (decoded != null)
        {
            s_received[decoded.GetType()] = decoded;
        }
        object message;
        uint reply = Protocol.Reply(cmd, out message);
        Action<object> answer;
        if (message != null && s_answers.TryGetValue(message.GetType(), out answer))
        {
            answer(message);
        }
        Action<object, object> work;
        if (message != null && s_work.TryGetValue(message.GetType(), out work))
        {
            work(decoded, message);
        }
        return (reply, Protocol.Pack(message));
    }

    // The server's own work on a reply, from its request: a new player id for each id request; a match's opponents; a
    // new player's base and its finance; the robbery it listed and opened, and its settlement.
    static readonly Dictionary<Type, Action<object, object>> s_work = new Dictionary<Type, Action<object, object>>
    {
        { typeof(pvp.GetUidRes), (request, reply) => ((pvp.GetUidRes)reply).uid = Interlocked.Increment(ref s_lastUid) },
        { typeof(pvp.CSMatchRes), (request, reply) => Match.Fill((pvp.CSMatchReq)request, (pvp.CSMatchRes)reply) },
        { typeof(pvp.QueryBaseInfoRes), (request, reply) => Base.Info((pvp.QueryBaseInfoRes)reply) },
        { typeof(pvp.QueryFinancialRes), (request, reply) => Base.Finance((pvp.QueryFinancialRes)reply) },
        { typeof(pvp.GetRobListRes), (request, reply) => Robbery.Listed((pvp.GetRobListRes)reply) },
        { typeof(pvp.EnterLevelRes), (request, reply) => Robbery.Opened((pvp.EnterLevelReq)request, (pvp.EnterLevelRes)reply) },
        { typeof(pvp.LevelSettlementRes), (request, reply) => Robbery.Settle((pvp.LevelSettlementReq)request, (pvp.LevelSettlementRes)reply) },
    };
}

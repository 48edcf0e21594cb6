// Stand-in for Unity's engine (UnityEngine): plain replacement so the game's scripts compile and run.
// WWW fetches with .NET's HttpClient (or reads a file:// path); the Android SDK answers a payment unpaid;
// movie and gizmo calls do nothing.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> m_task;
        string m_error;

        public WWW(string url)
        {
            this.url = url;
            m_task = Fetch(url);
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return m_task.IsCompleted; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string text
        {
            get { return Wait() ?? string.Empty; }
        }

        public string error
        {
            get
            {
                Wait();
                return m_error;
            }
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        public static string UnEscapeURL(string s)
        {
            return WebUtility.UrlDecode(s);
        }

        string Wait()
        {
            try
            {
                return m_task.GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                m_error = e.GetBaseException().Message;
                return null;
            }
        }

        static async Task<string> Fetch(string url)
        {
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                return File.ReadAllText(new Uri(url).LocalPath);
            }
            using (HttpResponseMessage response = await s_client.GetAsync(url).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
        }
    }

    public class AndroidJavaObject
    {
        // The object the SDK's Java side sends its messages to (the game names it FunctionSwitch.AUDIOMGR).
        const string Receiver = "AudioMgr";

        public AndroidJavaObject(string className, params object[] args)
        {
        }

        // A "pay" call is answered as a payment that did not go through: "paycode|result|price|method|code",
        // delivered on the engine loop as a native message. Other calls reach nothing.
        public void Call(string methodName, params object[] args)
        {
            if (methodName == "pay")
            {
                string message = args[0] + "|2|0|none|-1";
                EngineLoop.Post(() => SendMessage(Receiver, "BuyCallBack", message));
            }
        }

        static void SendMessage(string target, string methodName, string message)
        {
            GameObject receiver = GameObject.Find(target);
            if (receiver != null)
            {
                receiver.SendMessage(methodName, message);
            }
        }

        // No Android runtime: the game's version is the installed one, as a device answers; other answers are plain.
        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "request" && args.Length > 0 && (args[0] as string) == "getgameversion")
            {
                return (T)(object)Application.version;
            }
            return Plain<T>();
        }

        public T GetStatic<T>(string fieldName)
        {
            return Plain<T>();
        }

        static T Plain<T>()
        {
            if (typeof(T) == typeof(string))
            {
                return (T)(object)string.Empty;
            }
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject("java.lang.Object");
            }
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public enum FullScreenMovieControlMode
    {
        Full,
        Minimal,
        CancelOnInput,
        Hidden
    }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            return false;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}

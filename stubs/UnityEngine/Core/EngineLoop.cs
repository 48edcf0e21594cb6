// Stand-in for Unity's engine (UnityEngine): the frame loop that Unity runs, driven by the host and the tests.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineLoop
    {
        const int MaxFixedStepsPerFrame = 8;
        static readonly ConcurrentQueue<Action> s_posted = new ConcurrentQueue<Action>();
        static readonly List<(Object, double)> s_destroys = new List<(Object, double)>();
        static readonly List<(string, AsyncOperation)> s_sceneRequests = new List<(string, AsyncOperation)>();
        static string s_dataPath;

        public static event Action<string> SceneLoadRequested;
        public static event Action Tick;
        public static event Action Resetting;

        public static int FrameCount
        {
            get { return Time.frameCount; }
        }

        public static string LoadedScene { get; private set; }

        public static bool QuitRequested { get; internal set; }

        public static List<string> BuildScenes { get; } = new List<string>();

        public static string DataPath
        {
            get { return s_dataPath ?? (s_dataPath = FindDataPath()); }
            set { s_dataPath = value; }
        }

        static string FindDataPath()
        {
            string env = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
            if (!string.IsNullOrEmpty(env))
            {
                return env;
            }
            for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
            {
                string p = Path.Combine(d.FullName, "src", "Assets", "Resources");
                if (Directory.Exists(p))
                {
                    return p;
                }
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "src", "Assets", "Resources");
        }

        public static void Post(Action a)
        {
            if (a != null)
            {
                s_posted.Enqueue(a);
            }
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Step();
            }
        }

        public static void Step()
        {
            Time.Advance();
            RunPosted();
            LoadRequestedScenes();
            CallAll("Start");
            FixedPhase();
            CallAll("Update");
            Invoker.Run();
            Coroutines.Resume(WaitKind.Frame);
            Safe(Tick);
            CallAll("LateUpdate");
            Coroutines.Resume(WaitKind.EndOfFrame);
            RunDestroys();
            LoadRequestedScenes();
        }

        static void RunPosted()
        {
            int n = s_posted.Count;
            for (int i = 0; i < n && s_posted.TryDequeue(out Action a); i++)
            {
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        static void Safe(Action a)
        {
            if (a == null)
            {
                return;
            }
            foreach (Action d in a.GetInvocationList())
            {
                try
                {
                    d();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        static void FixedPhase()
        {
            int steps = 0;
            while (Time.s_fixedTime + Time.fixedDeltaTime <= Time.s_time + 1e-6 && steps < MaxFixedStepsPerFrame)
            {
                steps++;
                Time.s_fixedTime += Time.fixedDeltaTime;
                Time.s_inFixed = true;
                try
                {
                    CallAll("FixedUpdate");
                }
                finally
                {
                    Time.s_inFixed = false;
                }
                Coroutines.Resume(WaitKind.FixedUpdate);
            }
            if (steps == MaxFixedStepsPerFrame)
            {
                Time.s_fixedTime = Time.s_time;
            }
        }

        static void CallAll(string message)
        {
            bool start = message == "Start";
            foreach (Behaviour b in SceneRegistry.Behaviours.ToArray())
            {
                if (b.m_destroyed || b.m_started != !start || !b.m_awoken || !b.isActiveAndEnabled)
                {
                    continue;
                }
                if (start)
                {
                    b.m_started = true;
                }
                Lifecycle.Invoke(b, message);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_destroys.Add((obj, Time.s_time + Math.Max(0f, delay)));
        }

        static void RunDestroys()
        {
            foreach ((Object o, double due) in s_destroys.ToArray())
            {
                if (due <= Time.s_time + 1e-6)
                {
                    s_destroys.Remove((o, due));
                    Object.DestroyImmediate(o);
                }
            }
        }

        internal static void RequestScene(string name, AsyncOperation op)
        {
            s_sceneRequests.Add((name, op));
        }

        static void LoadRequestedScenes()
        {
            while (s_sceneRequests.Count > 0)
            {
                (string name, AsyncOperation op) = s_sceneRequests[0];
                if (op != null && !op.allowSceneActivation)
                {
                    op.progress = 0.9f;
                    return;
                }
                s_sceneRequests.RemoveAt(0);
                LoadScene(name);
                if (op != null)
                {
                    op.Finish();
                }
            }
        }

        static void LoadScene(string name)
        {
            foreach (GameObject go in SceneRegistry.Roots())
            {
                if (!go.m_dontDestroyOnLoad)
                {
                    Object.DestroyImmediate(go);
                }
            }
            LoadedScene = name;
            Time.s_levelLoadTime = Time.s_time;
            Action<string> handler = SceneLoadRequested;
            if (handler != null)
            {
                foreach (Action<string> d in handler.GetInvocationList())
                {
                    try
                    {
                        d(name);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            UnityEngine.SceneManagement.SceneManager.RaiseLoaded(name);
        }

        internal static int SceneIndex(string name)
        {
            return BuildScenes.IndexOf(name);
        }

        internal static string SceneName(int index)
        {
            return index >= 0 && index < BuildScenes.Count ? BuildScenes[index] : "Scene" + index;
        }

        public static void Reset()
        {
            Safe(Resetting);
            foreach (GameObject go in SceneRegistry.Objects.ToArray())
            {
                if (!go.m_destroyed && go.transform.parent == null)
                {
                    Object.DestroyImmediate(go);
                }
            }
            SceneRegistry.Objects.Clear();
            SceneRegistry.Behaviours.Clear();
            Coroutines.Clear();
            Invoker.Clear();
            s_destroys.Clear();
            s_sceneRequests.Clear();
            while (s_posted.TryDequeue(out Action _))
            {
            }
            PlayerPrefs.DeleteAll();
            Resources.Reset();
            Time.Reset();
            Application.ResetState();
            LoadedScene = null;
            QuitRequested = false;
        }
    }
}

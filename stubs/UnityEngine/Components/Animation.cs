// Stand-in for Unity's engine (UnityEngine): plain replacement so the game's scripts compile and run.
// Animator and Animation keep the state set on them; with no clips written, every state lasts StateLength seconds.
// A controller's clip named as the playing state sends its events to the animator's object as their time passes.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorCullingMode
    {
        AlwaysAnimate = 0,
        BasedOnRenderers = 1,
        CullUpdateTransforms = 1,
        CullCompletely = 2
    }

    public struct AnimatorStateInfo
    {
        internal string m_name;
        internal float m_normalizedTime;

        public int nameHash
        {
            get { return Animator.StringToHash(m_name ?? string.Empty); }
        }

        public float normalizedTime
        {
            get { return m_normalizedTime; }
        }

        public bool IsName(string name)
        {
            if (m_name == null || name == null)
            {
                return false;
            }
            return m_name == name || ShortName(m_name) == ShortName(name);
        }

        static string ShortName(string path)
        {
            int dot = path.LastIndexOf('.');
            return dot < 0 ? path : path.Substring(dot + 1);
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> m_overrides = new Dictionary<string, AnimationClip>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimationClip this[string name]
        {
            get { return m_overrides.TryGetValue(name, out AnimationClip clip) ? clip : null; }
            set { m_overrides[name] = value; }
        }
    }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_events = new List<AnimationEvent>();

        public AnimationEvent[] events
        {
            get { return m_events.ToArray(); }
        }

        public void AddEvent(AnimationEvent evt)
        {
            m_events.Add(evt);
        }
    }

    public class Animator : Behaviour
    {
        public const float StateLength = 1f;

        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();
        readonly Dictionary<int, string> m_states = new Dictionary<int, string>();
        readonly Dictionary<int, float> m_stateStart = new Dictionary<int, float>();
        readonly Dictionary<int, float> m_layerWeights = new Dictionary<int, float>();
        readonly Dictionary<int, float> m_eventsSent = new Dictionary<int, float>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimatorCullingMode cullingMode { get; set; }

        void OnEnable()
        {
            m_states.Clear();
            m_stateStart.Clear();
            m_eventsSent.Clear();
        }

        // Only a controller with clips has events to send: the others cost nothing a frame.
        void Update()
        {
            AnimationClip[] clips = runtimeAnimatorController != null ? runtimeAnimatorController.animationClips : null;
            if (clips == null || clips.Length == 0)
            {
                return;
            }
            foreach (KeyValuePair<int, string> state in new List<KeyValuePair<int, string>>(m_states))
            {
                AnimationClip clip = System.Array.Find(clips, c => c != null && c.name == state.Value);
                float from = m_eventsSent.TryGetValue(state.Key, out float sent) ? sent : -1f;
                float to = Time.time - m_stateStart[state.Key];
                m_eventsSent[state.Key] = to;
                foreach (AnimationEvent evt in clip != null ? clip.events : new AnimationEvent[0])
                {
                    if (evt.time > from && evt.time <= to)
                    {
                        gameObject.SendMessage(evt.functionName, SendMessageOptions.RequireReceiver);
                    }
                }
            }
        }

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in name)
                {
                    hash = (hash ^ c) * 16777619;
                }
                return (int)hash;
            }
        }

        public void Play(string stateName, int layer = -1)
        {
            int index = layer < 0 ? 0 : layer;
            m_states[index] = stateName;
            m_stateStart[index] = Time.time;
            m_eventsSent.Remove(index);
        }

        public void CrossFade(string stateName, float transitionDuration, int layer = -1)
        {
            Play(stateName, layer);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            m_states.TryGetValue(layerIndex, out info.m_name);
            if (!m_stateStart.TryGetValue(layerIndex, out float start))
            {
                m_stateStart[layerIndex] = start = Time.time;
            }
            info.m_normalizedTime = (Time.time - start) / StateLength;
            return info;
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            m_layerWeights[layerIndex] = weight;
        }

        public void SetBool(string name, bool value)
        {
            m_params[name] = value;
        }

        public bool GetBool(string name)
        {
            return Get<bool>(name);
        }

        public void SetInteger(string name, int value)
        {
            m_params[name] = value;
        }

        public int GetInteger(string name)
        {
            return Get<int>(name);
        }

        public void SetFloat(string name, float value)
        {
            m_params[name] = value;
        }

        public float GetFloat(string name)
        {
            return Get<float>(name);
        }

        T Get<T>(string name)
        {
            return m_params.TryGetValue(name, out object value) && value is T t ? t : default(T);
        }
    }

    public class Animation : Behaviour
    {
        string m_playing;
        float m_start;

        public bool isPlaying
        {
            get { return m_playing != null && Time.time - m_start < Animator.StateLength; }
        }

        public bool Play()
        {
            return Play(string.Empty);
        }

        public bool Play(string animation)
        {
            m_playing = animation ?? string.Empty;
            m_start = Time.time;
            return true;
        }

        public void Stop()
        {
            m_playing = null;
        }
    }
}

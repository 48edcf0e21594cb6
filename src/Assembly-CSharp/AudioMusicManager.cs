using System.Collections.Generic;
using UnityEngine;

//音效管理: 记录哪些音效在播放、暂停、停止
public class AudioMusicManager
{
    //音效资源缺失时一次性音效的长度(秒)
    private const float DEFAULT_LENGTH = 1f;

    private class Effect
    {
        public string m_id;
        public AudioSource m_source;
        public bool m_loop;
        public float m_delay;
        public float m_remain;
        public int m_times;
        public bool m_started;
    }

    public static bool isPause = false;
    public static bool IsMusicClose = false;
    public static bool IsEffectClose = false;

    private static List<Effect> m_effects = new List<Effect>();
    private static bool m_mute = false;
    private static GameObject m_poolRoot;
    private static List<AudioSource> m_pool = new List<AudioSource>();
    private static Dictionary<string, AudioClip> m_clips = new Dictionary<string, AudioClip>();

    public static void PlayEffectByID(string id, AudioSource source = null, float delay = 0f, bool loop = false, bool is3D = false)
    {
        if (IsClosed(id))
        {
            return;
        }
        Add(id, source, delay, loop, 1);
    }

    public static void Play3DEffectByID(string id, AudioSource source, bool loop = false)
    {
        PlayEffectByID(id, source, 0f, loop, true);
    }

    //无视开关, 重新播放
    public static void PlayEffectForceByID(string id, AudioSource source = null)
    {
        StopEffectByID(id);
        Add(id, source, 0f, false, 1);
    }

    public static void PlayEffectByIDSpecityTimes(AudioSource source, string id, int times, float delay)
    {
        if (IsClosed(id))
        {
            return;
        }
        Add(id, source, delay, false, Mathf.Max(1, times));
    }

    public static void StopEffectByID(string id)
    {
        foreach (Effect effect in m_effects.FindAll(e => e.m_id == id))
        {
            Remove(effect);
        }
    }

    public static bool CheckIsPlayingEffect(string id)
    {
        return !isPause && m_effects.Exists(e => e.m_id == id && e.m_started);
    }

    public static void PauseAllEffect()
    {
        isPause = true;
        foreach (Effect effect in m_effects)
        {
            StopSource(effect);
        }
    }

    public static void RecoverAllEffect()
    {
        isPause = false;
        foreach (Effect effect in m_effects)
        {
            if (effect.m_started)
            {
                PlaySource(effect);
            }
        }
    }

    public static void Mute(bool mute)
    {
        m_mute = mute;
        foreach (Effect effect in m_effects)
        {
            if (mute)
            {
                StopSource(effect);
            }
            else if (effect.m_started && !isPause)
            {
                PlaySource(effect);
            }
        }
    }

    //MUSICSTOP: true停掉正在放的背景音乐, false让它重新播放
    public static void StopMusic(bool stop)
    {
        foreach (Effect effect in m_effects.FindAll(e => e.m_started && IsMusic(e.m_id)))
        {
            if (stop)
            {
                StopSource(effect);
            }
            else if (!isPause)
            {
                PlaySource(effect);
            }
        }
    }

    public static void ClearPool()
    {
        foreach (Effect effect in m_effects.ToArray())
        {
            Remove(effect);
        }
    }

    //BG_开头的是背景音乐, 其余是音效
    private static bool IsClosed(string id)
    {
        return IsMusic(id) ? IsMusicClose : IsEffectClose;
    }

    private static bool IsMusic(string id)
    {
        return id != null && id.StartsWith("BG_");
    }

    private static void Add(string id, AudioSource source, float delay, bool loop, int times)
    {
        if (string.IsNullOrEmpty(id))
        {
            return;
        }
        Effect effect = new Effect();
        effect.m_id = id;
        effect.m_source = source != null ? source : PoolSource();
        effect.m_loop = loop;
        effect.m_delay = Mathf.Max(0f, delay);
        effect.m_remain = DEFAULT_LENGTH;
        effect.m_times = times;
        m_effects.Add(effect);
        ManagerUpdater.Create();
        if (effect.m_delay <= 0f)
        {
            Start(effect);
        }
    }

    private static AudioSource PoolSource()
    {
        if (m_poolRoot == null)
        {
            m_poolRoot = new GameObject("AudioMusicManager");
            Object.DontDestroyOnLoad(m_poolRoot);
            m_pool.Clear();
        }
        AudioSource free = m_pool.Find(s => !m_effects.Exists(e => e.m_source == s));
        if (free == null)
        {
            free = m_poolRoot.AddComponent<AudioSource>();
            m_pool.Add(free);
        }
        return free;
    }

    private static void Start(Effect effect)
    {
        effect.m_started = true;
        AudioClip clip = Clip(effect.m_id);
        effect.m_remain = clip != null ? clip.length : DEFAULT_LENGTH;
        if (!isPause)
        {
            PlaySource(effect);
        }
    }

    private static void PlaySource(Effect effect)
    {
        if (effect.m_source != null && !m_mute && !(IsMusicClose && IsMusic(effect.m_id)))
        {
            effect.m_source.clip = Clip(effect.m_id);
            effect.m_source.loop = effect.m_loop;
            effect.m_source.Play();
        }
    }

    private static AudioClip Clip(string id)
    {
        AudioClip clip;
        if (!m_clips.TryGetValue(id, out clip) || clip == null)
        {
            clip = Resources.Load<AudioClip>("Sound/" + id);
            m_clips[id] = clip;
        }
        return clip;
    }

    private static void StopSource(Effect effect)
    {
        if (effect.m_source != null)
        {
            effect.m_source.Stop();
        }
    }

    private static void Remove(Effect effect)
    {
        m_effects.Remove(effect);
        if (effect.m_started && !m_effects.Exists(e => e.m_source == effect.m_source && e.m_started))
        {
            StopSource(effect);
        }
    }

    public static void Update()
    {
        if (isPause)
        {
            return;
        }
        foreach (Effect effect in m_effects.ToArray())
        {
            Step(effect, Time.deltaTime);
        }
    }

    private static void Step(Effect effect, float dt)
    {
        if (effect.m_source == null)
        {
            m_effects.Remove(effect);
            return;
        }
        if (!effect.m_started)
        {
            effect.m_delay -= dt;
            if (effect.m_delay <= 0f)
            {
                Start(effect);
            }
            return;
        }
        if (effect.m_loop)
        {
            return;
        }
        effect.m_remain -= dt;
        if (effect.m_remain > 0f)
        {
            return;
        }
        effect.m_times--;
        if (effect.m_times > 0)
        {
            Start(effect);
        }
        else
        {
            Remove(effect);
        }
    }
}

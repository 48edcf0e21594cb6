/*
 * Manages one spawned effect object. CreateEffect loads the prefab named by EffectInfo from
 * Resources, instantiates it at the parent's pose, makes sure it has an AudioSource and leaves it
 * hidden. ShowEffect stores the wanted visibility and schedules ShowEffectByDelay through
 * TimerUtil. That method plays the sound only when showing, then toggles the object. CreateEffect
 * must run first, or ShowEffect only logs a warning.
 */
using System;
using UnityEngine;

public class CommomEffect
{
    public GameObject m_EffectPrefeb;
    private GameObject m_effect;
    private bool m_IsShow;

    private Vector3 m_orgPosition;

    private Transform m_transform;

    public EffectInfo m_effectinfo;

    public AudioSource m_Audio;
    public CommomEffect()
    {

    }

    public void CreateEffect(Transform _parent,int _id)
    {
        m_effectinfo = new EffectInfo(_id);

        // Repeated calls reuse the existing instance and only refresh the info, parenting and
        // pose.
        if (m_effect == null)
        {
            m_EffectPrefeb = Resources.Load(m_effectinfo.m_effectpath) as GameObject;
            m_effect = UnityEngine.Object.Instantiate(m_EffectPrefeb, _parent.position, _parent.rotation) as GameObject;
            m_Audio = m_effect.GetComponent<AudioSource>();
            if (m_Audio == null)
            {
                m_Audio = m_effect.AddComponent<AudioSource>();
            }
        }

        // Without m_IsRelyOn the effect stays at its world position and does not follow the
        // parent.
        if (m_effectinfo.m_IsRelyOn)
        {
            m_transform = _parent;
            m_effect.transform.parent = m_transform;
        }
        m_effect.transform.position = _parent.position;
        m_effect.transform.rotation = _parent.rotation;
        m_effect.SetActive(false);

        // The auto-hide timer starts at creation, not at show. For example, with playTime 3 and a
        // show delay of 1, the effect is visible for only 2 seconds.
        if (m_effectinfo.m_playTime > 0)
        {
            TimerUtil.In(m_effectinfo.m_playTime, HideEffect);
        }
    }

    public void ShowEffect(bool isShow = true, float delay = 0)
    {
        // The flag is read when the timer fires, so a later call made before an earlier delay runs
        // out decides the final state.
        m_IsShow = isShow;
        if (m_effect)
        {
            TimerUtil.In(delay, ShowEffectByDelay);
        }
        else
        {
            LogSystem.Logger.LogWarning("m_effect is null");
        }
    }

    void ShowEffectByDelay()
    {
        if (m_IsShow)
        {
            AudioMusicManager.PlayEffectByID(m_effectinfo.m_effectVoice, m_Audio,0,false,false);
        }
        m_effect.SetActive(m_IsShow);
    }

	void HideEffect()
	{
		ShowEffect(false, 0);
	}
}

/*
 * Plays the AudioSource on the same object once Start runs, either at once or after m_DelayTime,
 * unless the player's effect-sound setting was off when Start read it.
 */
using UnityEngine;
public class SingleVoiceEffect : MonoBehaviour
{
    public bool isLoop = true;
    public bool isPlayOnece = false;
    public bool isPlayOnAwake = false;
    public float m_DelayTime = 0f;
    public bool isVoiceClose = false;

    AudioSource m_audio;
    public AudioClip m_audioClip;

    public string m_Audioname;

    private void Awake()
    {
        m_audio = GetComponent<AudioSource>();
    }

    private void OnDestroy()
    {
    }

    private void Start()
    {
         // Read only once, so changing the setting later does not stop or start this sound.
         isVoiceClose = PlayerDataManager.GetInstance().P_playerinfo.m_IsEffectclose;
        //用于播放循环音效
        if (isLoop)
        {
            // Only ever sets looping on; when isLoop is false, the AudioSource keeps its own loop
            // setting.
            m_audio.loop = isLoop;
        }

        if (isPlayOnAwake)
        {
            PlayerEffectVoice();
        }
        else
        {

            // Even a zero delay goes through TimerUtil.In rather than calling PlayerEffectVoice
            // directly.
            TimerUtil.In(m_DelayTime, PlayerEffectVoice);
            
        }
    }

    private void PlayerEffectVoice()
    {
        //If is null, don't set Clip for AudioSource.just use defualt source;
        if (m_audioClip != null)
        {
            // When no clip is assigned, the clip already on the AudioSource plays.
            m_audio.clip = m_audioClip;
        }

        if (!isVoiceClose)
        {
            m_audio.Play();
        }
    }
}

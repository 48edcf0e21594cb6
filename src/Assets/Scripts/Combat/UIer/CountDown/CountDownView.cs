/*
 * World-space countdown display bound to a CountDownData. Each frame it advances the data, fills a
 * slider image with the remaining fraction, shows whole seconds rounded up, and turns to face away
 * from the main camera. A looping warning clip plays while it is enabled and switches to a second
 * clip once five seconds or fewer remain. When the data is over, it fires m_onTimeover only if
 * time actually ran out, then deactivates itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CountDownView : MonoBehaviour
{
    public AudioClip[] m_warnClips;

    public Action m_onTimeStart;

    public Action m_onTimeUpdate;

    public Action m_onTimeover;

    public Action m_onClose;

    private GameObject m_timeGo;

    private Image m_timeSliderImage;

    private Text m_timeNumText;

    private AudioSource m_audio;

    private CountDownData m_data;

    private bool singFast;

    public CountDownView()
    {
    }

    public void Init(CountDownData data)
    {
        this.m_data = data;
        // The view points away from the camera, as Update also does each frame. Its scale grows
        // with distance: at 24 units it becomes 0.01.
        base.transform.LookAt(Camera.main.transform.position);
        base.transform.Rotate(new Vector3(0f, 180f, 0f));
        float distance = Mathf.Abs(Vector3.Distance(base.transform.position, Camera.main.transform.position));
        base.transform.localScale = new Vector3(distance / 2400f, distance / 2400f, 1f);
    }

    private void Awake()
    {
        this.m_timeGo = base.transform.Find("Time").gameObject;
        this.m_timeSliderImage = this.m_timeGo.transform.Find("SliderImage").GetComponent<Image>();
        this.m_timeNumText = this.m_timeGo.transform.Find("NumText").GetComponent<Text>();
        this.m_audio = base.GetComponent<AudioSource>();
    }

    private void OnDisable()
    {
        // m_warnClips needs at least two entries, and both clips are stopped by name on disable.
        if (this.m_warnClips != null && this.m_warnClips[1] != null)
        {
            AudioMusicManager.StopEffectByID(this.m_warnClips[0].name);
            AudioMusicManager.StopEffectByID(this.m_warnClips[1].name);
        }
    }

    private void OnEnable()
    {
        this.PlayAudio();
    }

    private void PlayAudio()
    {
        if (this.m_warnClips != null && this.m_warnClips[1] != null)
        {
            if (!this.singFast)
            {
                AudioMusicManager.PlayEffectByID(this.m_warnClips[0].name, this.m_audio, 0f, true, false);
            }
            else
            {
                AudioMusicManager.StopEffectByID(this.m_warnClips[0].name);
                AudioMusicManager.PlayEffectByID(this.m_warnClips[1].name, this.m_audio, 0f, true, false);
            }
        }
    }

    private void Start()
    {
        if (this.m_onTimeStart != null)
        {
            this.m_onTimeStart();
        }
    }

    private void Update()
    {
        if (this.m_data == null)
        {
            return;
        }
        // singFast latches, so each view switches to the faster clip only once.
        if (this.m_data.m_curTime <= 5f && !this.singFast)
        {
            this.singFast = true;
            this.PlayAudio();
        }
        if (this.m_data.m_timeOver)
        {
            if (this.m_onTimeover != null && this.m_data.m_curTime <= this.m_data.m_minTime)
            {
                this.m_onTimeover();
            }
            base.gameObject.SetActive(false);
            return;
        }
        if (this.m_onTimeUpdate != null)
        {
            this.m_onTimeUpdate();
        }
        this.m_data.Update(Time.deltaTime);
        this.m_timeSliderImage.fillAmount = this.m_data.m_timePercent;
        // CeilToInt shows 3 for 2.1 seconds, and shows 0 only once time is up.
        this.m_timeNumText.text = Mathf.CeilToInt(this.m_data.m_curTime).ToString();
        base.transform.rotation = Quaternion.LookRotation(base.transform.position - Camera.main.transform.position, Vector3.up);
    }
}

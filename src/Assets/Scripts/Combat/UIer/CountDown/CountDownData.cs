/// <summary>
/// Countdown state shared between the controller and a view. It counts m_curTime down from
/// m_maxTime toward 0 and keeps the remaining fraction.
/// </summary>
public class CountDownData
{
    public float m_curTime;

    public float m_minTime;

    public float m_maxTime;

    public float m_timePercent;

    public bool m_timeOver;

    public bool m_timeStop;

    public CountDownData()
    {
    }

    public CountDownData(float maxTime)
    {
        this.m_maxTime = maxTime;
        this.m_curTime = this.m_maxTime;
        this.m_minTime = 0f;
        this.m_timePercent = this.m_curTime / this.m_maxTime;
        this.m_timeOver = false;
        this.m_timeStop = false;
    }

    public void Update(float deltaTime)
    {
        if (this.m_timeStop || this.m_timeOver)
        {
            return;
        }
        this.m_curTime -= deltaTime;
        // Example: a maximum of 10 after 2.5 seconds gives 7.5 and a percent of 0.75. The time can
        // dip below 0 on the last frame.
        this.m_timePercent = this.m_curTime / this.m_maxTime;
        if (this.m_curTime <= this.m_minTime)
        {
            this.m_timeOver = true;
        }
    }
}

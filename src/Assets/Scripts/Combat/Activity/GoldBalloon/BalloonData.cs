/// <summary>
/// Data-only record: min/max pairs for time delta, balloon count and speed, plus gold, score, width
/// and height.
/// </summary>
public class BalloonData
{
    public float timeDelta_min;

    public float timeDelta_max;

    public int balloonNum_min;

    public int balloonNum_max;

    public float ballonSpeed_min;

    public float ballonSpeed_max;

    public int ballon_gold;

    public int ballon_score;

    public int width;

    public int height;

    public BalloonData()
    {
    }
}

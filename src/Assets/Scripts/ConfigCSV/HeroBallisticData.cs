/// <summary>
/// Plain data holder of four public float fields, with no methods or validation.
/// </summary>
public class HeroBallisticData
{
	public float InitialSpeed;

	public float FlyTime;

	public float SpeedG;

	public float GravitySpeed;
}

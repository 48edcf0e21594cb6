/// <summary>
/// Holds one static integer counter, starting at zero, that callers add to, overwrite or read.
/// </summary>
public class LuckBagManager
{
	private static int m_number;

	static LuckBagManager()
	{
		LuckBagManager.m_number = 0;
	}

	public static void AddNumber(int number)
	{
		LuckBagManager.m_number += number;
	}

	public static void setNumber(int number)
	{
		LuckBagManager.m_number = number;
	}

	public static int getNumber()
	{
		return LuckBagManager.m_number;
	}
}

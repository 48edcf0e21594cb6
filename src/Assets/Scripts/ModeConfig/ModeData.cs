/*
 * Holds one mode's per-level progress in parallel arrays and converts it to and from text.
 * ArrayToString writes "state:stars" for each level joined by '|', so states 2,1 with stars 3,0
 * give "2:3|1:0". StringToArray reads that form back into LevelStates and LevelStars, which must
 * already be allocated. The other methods read those arrays, counting states 1 and 2 as reached
 * and treating chapters as blocks of five levels.
 */
using System;
using System.Text;

public class ModeData
{
    public int ID;

    public string ModeName;

    public int LevelCount;

    public int[] LevelStates;

    public int[] LevelStars;

	public int LockState;

    public int [] LevelBoxes;

    public ModeData()
    {

    }

    /// <summary>
    /// 某一个关卡的状态转为字符串
    /// </summary>
    /// <param name="index">索引</param>
    public string ToString(int index)
    {
        return string.Format("{0}:{1}", LevelStates[index], LevelStars[index]);
    }

    public string ArrayToString()
    {
        StringBuilder fileBody = new StringBuilder();
        for (int index = 0; index < LevelCount; index++)
        {
            if (index == 0)
            {
                fileBody.Append(ToString(index));
            }
            else
            {
                fileBody.Append('|');
                fileBody.Append(ToString(index));
            }
        }
        return fileBody.ToString();
    }

    public void StringToArray(string file)
    {
        string[] value = file.Split('|');
        // The arrays are not resized here, so the text may hold at most as many entries as the
        // arrays are long.
        for (int index = 0; index < value.Length; index++)
        {
            string[] temp = value[index].Split(':');
            LevelStates[index] = int.Parse(temp[0]);
            LevelStars[index] = int.Parse(temp[1]);

        }

    }

    public int GetUnlockLevel()
    {
        int level = 1;
        // Scans backward for the highest level with state 1 or 2 and returns its 1-based number,
        // or 1 if none matches.
        for (int index = LevelCount - 1; index >= 0; index--)
        {
            if (LevelStates[index] == 2 || LevelStates[index] == 1)
            {
                level = index + 1;
                break;
            }
        }
        if (LevelStates[LevelCount - 1] == 2)
            return LevelCount;

        return level;
    }

	public bool GetlevelIsUnlock(int level)
	{
		if(level>LevelStates.Length)
		{
			return false;
		}
		// The level argument is 1-based.
		return LevelStates[level-1]==2;
	}

    /// <summary>
    /// 获取当前章节的总星星数.
    /// </summary>
    /// <param name="chapter">第chapter章.</param>
    public int GetCurChapterAllStart(int chapter)
    {
        return 15;
    }

    /// <summary>
    /// 获取此章节前已解锁章节的总星星数.
    /// </summary>
    /// <param name="chapter">第chapter章.</param>
    public int GetChapterTotalStart(int chapter)
    {
        return chapter * 15;
    }

	public int GetPassLevelStart(int chapter)
    {
		int endLevelIndex = chapter * 5;
		if(endLevelIndex>LevelStates.Length)
		{
			return 0;
		}
        int curLevelStart = 0;
		// For chapter 2 this sums indices 5 to 9, skipping stars of levels whose state is neither
		// 1 nor 2.
		for (int i = (endLevelIndex - 5); i < endLevelIndex; i++)
        {
            if (LevelStates[i] == 1 || LevelStates[i] == 2)
            {
                curLevelStart = curLevelStart + LevelStars[i];
            }
        }
        return curLevelStart;
    }

    /// <summary>
    /// 获取此模式下已获得的总星星数.
    /// </summary>
    /// <returns>星数.</returns>
	public int GetTotalStar()
	{
		int num = 0;
		for (int i = 0; i < LevelStars.Length; i++) 
		{
			num += LevelStars [i];
		}
		return  num;
	}
}

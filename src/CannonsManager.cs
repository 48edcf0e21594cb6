/*
 * Places cannons for the current level and keeps an ordered list of stop points that a role walks
 * back and forth through. AddSceneCannons indexes the scene's cannons by tag on its first call and
 * disables them all. It then activates each cannon listed in the level's cannon_points row, loads
 * the configured weapon, and adds a stop in front of it. AddByTag keeps the stops sorted by index,
 * and getNextItem steps through them in runDir, reversing at either end.
 */
using UnityEngine;
using System.Collections;

public class CannonsManager : MonoBehaviour
{

    public int m_RoleID;
    public int runDir = 1;
    /// <summary>
    /// Only this setter broadcasts ROLEACTIONDIR for m_RoleID. getNextItem writes the field
    /// directly and sends nothing.
    /// </summary>
    public int RunDir
    {
        get
        {
            return runDir;
        }
        set
        {
            runDir = value;
            vp_GlobalEvent<float, int>.Send(EventName.ROLEACTIONDIR, (float)runDir, m_RoleID);
        }
    }
    protected Animator m_animator;

    public int curIndex;




    void Awake()
    {
        m_animator = GetComponent<Animator>();
    }
    /// <summary>
    /// Maps a tag string to a SceneCannon. It is filled once and reused on later calls.
    /// </summary>
    Hashtable m_barriers = new Hashtable();


    public void AddSceneCannons()
    {
        GameObject ms_cannons = GameObject.Find("cannons");
        if (!ms_cannons) return;
        if (m_barriers.Count == 0)
        {
            // Passing true includes inactive children, so cannons disabled earlier are still
            // found. Hashtable.Add throws if two cannons share a tag.
            SceneCannon[] pool = ms_cannons.transform.GetComponentsInChildren<SceneCannon>(true);
            for (int i = 0; i < pool.Length; i++)
            {
                m_barriers.Add(pool[i].m_tag + string.Empty, pool[i]);
            }
        }

        //关掉所有炮台
        m_endPosList.Clear();
        foreach(DictionaryEntry item in m_barriers) 
        {
            SceneCannon entry = (SceneCannon)item.Value;
            entry.gameObject.SetActive(false);
            entry.gameObject.GetComponent<Cannon>().Loaded = false;
        }

        //获取表中配置的炮台
        CSVReader m_LevelConfigData = GlobalLevelData.Instance.GetLevelConfigData();
        string m_ID = EnemyBornManager.Instance.GetLevelConfigId();

        string[] loctions = m_LevelConfigData.getArrayById(m_ID, "cannon_points");

        // A first entry of "-1" means the level has no cannons.
        if(loctions[0] != "-1")
        {
            //为出现过的炮台装配武器和逻辑脚本，然后激活出现在该轨迹点
            for (int i = 0; i < loctions.Length; i++)
            {
                string key = loctions[i];
                // A tag that is not in the table returns null, and the next line then throws
                // NullReferenceException.
                SceneCannon value = (SceneCannon)m_barriers[key];
                // The stop index is the tag's position in the config row, so stops follow config
                // order rather than scene order.
                AddSceneCannon(i, value.transform);

                value.gameObject.SetActive(true);
                string cannon_ID = m_LevelConfigData.getById(m_ID, "cannon_ID");
                value.gameObject.GetComponent<Cannon>().SetNewWeapon(cannon_ID);
            }
        }
    }
        public class CoverPointEntry
    {
        public int index;
        public Vector3 targetPosition;
        public Transform targetTransform;
        public bool ShouldStop;
    }

    System.Collections.Generic.List<CoverPointEntry> m_endPosList = new System.Collections.Generic.List<CoverPointEntry>();

    public virtual void AddSceneCannon(int _value,Transform _transform)
    {
        CoverPointEntry tempObj = new CoverPointEntry();

        tempObj.index = _value;
        // The stop sits three quarters of the cannon's z-scale ahead of it; a z-scale of 4 puts it
        // 3 units in front. Its height is set to the role's own.
        tempObj.targetPosition = _transform.position + _transform.forward * 1f * _transform.localScale.z / 4f * 3;
        tempObj.targetPosition.y = m_animator.transform.position.y;
        tempObj.ShouldStop = true;
        tempObj.targetTransform = _transform;

        AddByTag(tempObj);
    }

    /// <summary>
    /// Inserts before the first entry with a larger index, drops a duplicate index, and appends
    /// when the new index is the largest. For example, [0, 2] plus 1 gives [0, 1, 2], and adding 2
    /// again changes nothing.
    /// </summary>
    public void AddByTag(CoverPointEntry _value)
    {
        if (m_endPosList.Count > 0)
        {
            for (int i = 0; i < m_endPosList.Count; i++)
            {
                if (m_endPosList[i].index > _value.index)
                {               
                        m_endPosList.Insert(i,_value);
                        break;                 
                }
                else if(m_endPosList[i].index == _value.index)
                {
                    break;
                }
                else
                {
                    if (i == m_endPosList.Count -1){
                        m_endPosList.Add(_value);
                        break;
                    }
                }
            }
        }
        else
        {
            m_endPosList.Add(_value);
        }

    }

    public void AddEndItem(CoverPointEntry _value)
    {
        m_endPosList.Add(_value);
    }

    public void DeleteEndItem(int _index)
    {
        m_endPosList.RemoveAt(_index);
    }

    public void RemoveAllEndItem()
    {
        m_endPosList.RemoveRange(0, m_endPosList.Count);
    }

    /// <summary>
    /// curIndex is not range-checked here.
    /// </summary>
    public CoverPointEntry getCurItem()
    {
        return m_endPosList[curIndex];
    }

    public int GetPosListCount()
    {
        return m_endPosList.Count;
    }

    public CoverPointEntry getItemByIndex(int _index)
    {
        return m_endPosList[_index];
    }

    /// <summary>
    /// At either end the direction flips and the index steps back inward. With 3 stops, direction 1
    /// and index 2, it returns stop 1 with runDir set to -1. With a single stop it returns that
    /// stop again, and an empty list throws.
    /// </summary>
    public CoverPointEntry getNextItem(int _dir,int _index)
    {
        runDir = _dir;
        curIndex = _index;
       
        if (runDir == 1)
        {
            if (curIndex + 1 > m_endPosList.Count - 1)
            {
                runDir *= -1;
                curIndex = Mathf.Max(curIndex - 1, 0);
                return m_endPosList[curIndex];
            }
            curIndex++;
            return m_endPosList[curIndex];
        }
        else
        {
            if (curIndex - 1 < 0)
            {
                runDir *= -1;
                curIndex = Mathf.Min(curIndex + 1, m_endPosList.Count - 1);
                return m_endPosList[curIndex];
            }
            curIndex--;
            return m_endPosList[curIndex];
        }
    }

}

/*
 * Spawns three kinds of balloons on repeating random timers around this object, using tuning rows
 * read from the ballon config table. Awake copies the config rows into m_ballon before Start runs.
 * Start acts only when the current level has balloons: it builds a grid of spawn points from row
 * 0's width and starts three self-restarting coroutines, one per row. Row 0 drives batches of
 * coloured balloons placed on distinct grid points chosen by RandomIndex. Rows 1 and 2 each drive
 * single balloons at a random spot, and the row 2 balloon is turned to face the other way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BalloonController : MonoBehaviour
{
    /// <summary>
    /// One entry per config row, indexed 0 to 2: row 0 feeds the batch spawner, row 1 the unrotated
    /// single balloon and row 2 the rotated one.
    /// </summary>
    BalloonData[] m_ballon = new BalloonData[3];
    /// <summary>
    /// Candidate spawn positions for row 0 balloons; SetIndexMap fills it in Start, and RandomIndex
    /// sizes its shuffle from its Count.
    /// </summary>
    List<Vector3> m_indexMap = new List<Vector3>();

    // Use this for initialization
    void Awake()
    {
        // Config row i becomes m_ballon[i], so row order decides which spawner uses which
        // settings; the "high" column feeds the height field.
        for (int i = 0; i < ballon.Instance().num(); ++i)
        {
            m_ballon[i] = new BalloonData();
            m_ballon[i].timeDelta_min = ballon.Instance().getFloat(i, "timeDelta_min");
            m_ballon[i].timeDelta_max = ballon.Instance().getFloat(i, "timeDelta_max");

            m_ballon[i].balloonNum_min = ballon.Instance().getInt(i, "balloonNum_min");
            m_ballon[i].balloonNum_max = ballon.Instance().getInt(i, "balloonNum_max");

            m_ballon[i].ballonSpeed_min = ballon.Instance().getFloat(i, "ballonSpeed_min");
            m_ballon[i].ballonSpeed_max = ballon.Instance().getFloat(i, "ballonSpeed_max");

            m_ballon[i].ballon_gold = ballon.Instance().getInt(i, "ballon_gold");

            m_ballon[i].ballon_score = ballon.Instance().getInt(i, "ballon_score");

            m_ballon[i].width = ballon.Instance().getInt(i, "width");
            m_ballon[i].height = ballon.Instance().getInt(i, "high");
        }
    }

    void Start()
    {
        // Without this check no coroutine starts and the grid stays empty.
        if(!GlobalLevelData.Instance.IsBalloon())
        {
            return;
        }

        m_indexMap = SetIndexMap(m_ballon[0].width);

        StartCoroutine(InstantiateBallon());

        StartCoroutine(InstantiateCatBallon());

        StartCoroutine(InstantiateDogBallon());

    }

    IEnumerator InstantiateBallon()
    {
        // Each cycle waits first, so the first batch appears only after one random delay.
        yield return new WaitForSeconds(UnityEngine.Random.Range(m_ballon[0].timeDelta_min, m_ballon[0].timeDelta_max));
        // The integer overload of Random.Range excludes the maximum, so min 2 and max 5 give 2, 3
        // or 4 balloons per batch.
        int _num = UnityEngine.Random.Range(m_ballon[0].balloonNum_min, m_ballon[0].balloonNum_max);
        // Positions come from a shuffled list of grid indices, so no two balloons in one batch
        // share a point.
        List<int> indexMap = RandomIndex(_num);
        int count = 0;
        while (count < _num)
        {
            Vector3 pos = m_indexMap[indexMap[count]];

            GameObject ballonobj = ResoucesLoading.Instance.Instantiate(ResoucesLoading.NORMAL_BALLON, pos, Quaternion.identity);
            ballonobj.GetComponent<Balloon>().Initialize(UnityEngine.Random.Range(m_ballon[0].ballonSpeed_min, m_ballon[0].ballonSpeed_max), m_ballon[0].height);

            ballonobj.renderer.material.color = RandomColor();

            // The integer Random.Range excludes the upper bound, so gold ranges three either way:
            // gold 10 gives 7 to 13. Batch balloons pass a score of 0 and false.
            ballonobj.GetComponent<BallonDamage>().SetData(UnityEngine.Random.Range(m_ballon[0].ballon_gold - 3, m_ballon[0].ballon_gold + 4), 0, false);

            count++;
        }

        // Starting a fresh coroutine after the spawn makes the cycle repeat for as long as the
        // component's coroutines keep running.
        StartCoroutine(InstantiateBallon());
    }

    IEnumerator InstantiateCatBallon()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(m_ballon[1].timeDelta_min, m_ballon[1].timeDelta_max));

        Vector3 ballonPos = this.transform.position;
        // X is a float range of width / 2 either side, using integer division, so width 5 spans -2
        // to +2 from the centre. Y is fixed at -4 and z lies 1 to 2 units behind this object.
        Vector3 pos = new Vector3(UnityEngine.Random.Range(ballonPos.x - (m_ballon[1].width / 2), this.transform.position.x + (m_ballon[1].width / 2)),
           -4, UnityEngine.Random.Range(this.transform.position.z - 2, this.transform.position.z - 1));
        GameObject ballonobj = ResoucesLoading.Instance.Instantiate(ResoucesLoading.HOMEWORK_BALLON, pos, Quaternion.identity);
        ballonobj.GetComponent<Balloon>().Initialize(UnityEngine.Random.Range(m_ballon[1].ballonSpeed_min, m_ballon[1].ballonSpeed_max), m_ballon[1].height);
        ballonobj.GetComponent<BallonDamage>().SetData(UnityEngine.Random.Range(m_ballon[1].ballon_gold - 3, m_ballon[1].ballon_gold + 4), m_ballon[1].ballon_score, true);

        StartCoroutine(InstantiateCatBallon());
    }

    IEnumerator InstantiateDogBallon()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(m_ballon[2].timeDelta_min, m_ballon[2].timeDelta_max));

        Vector3 ballonPos = this.transform.position;
        Vector3 pos = new Vector3(UnityEngine.Random.Range(ballonPos.x - (m_ballon[2].width / 2), this.transform.position.x + (m_ballon[2].width / 2)),
           -4, UnityEngine.Random.Range(this.transform.position.z - 2, this.transform.position.z - 1));

        GameObject ballonobj = ResoucesLoading.Instance.Instantiate(ResoucesLoading.HOMEWORK_BALLON, pos, Quaternion.identity);
        // Apart from its config row, this spawner differs from the row 1 one only here: the same
        // prefab is turned 180 degrees about the vertical axis.
        ballonobj.transform.Rotate(Vector3.up, 180);
        ballonobj.GetComponent<Balloon>().Initialize(UnityEngine.Random.Range(m_ballon[2].ballonSpeed_min, m_ballon[2].ballonSpeed_max), m_ballon[2].height);
        ballonobj.GetComponent<BallonDamage>().SetData(UnityEngine.Random.Range(m_ballon[2].ballon_gold - 3, m_ballon[2].ballon_gold + 4), m_ballon[2].ballon_score, true);

        StartCoroutine(InstantiateDogBallon());
    }

    Color RandomColor()
    {
        Color color = Color.white;
        // The integer range 1 to 6 returns 1 through 5, so each of the five colours has an equal
        // chance.
        int index = UnityEngine.Random.Range(1, 6);
        switch (index)
        {
            case 1:
                {
                    return color = Color.red;
                }
            case 2:
                {
                    return color = Color.green;
                }
            case 3:
                {
                    return color = Color.blue;
                }
            case 4:
                {
                    return color = Color.yellow;
                }
            case 5:
                {
                    return color = Color.white;
                }
        }
        return color;
    }

    /// <summary>
    /// Builds a grid of 3 rows by width points, one unit apart, stored row by row so that index =
    /// row * width + column. With width 5 at x 0, x runs from -2 to 2 and z from position.z - 2 to
    /// position.z, giving 15 points at this object's height.
    /// </summary>
    List<Vector3> SetIndexMap(int _width)
    {
        List<Vector3> indexMap = new List<Vector3>();
        int width = _width;
        int height = 3;
        Vector3[,] index = new Vector3[height,width];
        for (int i = 0; i < height; ++i)
        {
            for (int j = 0; j < width; ++j )
            {
                index[i,j] = new Vector3(this.transform.position.x - (width / 2) + j, this.transform.position.y, this.transform.position.z - 2 + i);
                indexMap.Add(index[i, j]);
            }
        }

        return indexMap;
    }

    /// <summary>
    /// Shuffles the list 0..Count-1 with 20 random pair swaps and returns its first _num entries.
    /// Swaps keep it a permutation, so the returned indices are distinct; a swap where first equals
    /// second leaves the order unchanged.
    /// </summary>
    List<int> RandomIndex(int _num)
    {
        List<int> index = new List<int>();
        int[] indexnum = new int[m_indexMap.Count];
        for(int i = 0; i < indexnum.Length; ++i)
        {
            indexnum[i] = i;
        }
        for (int i = 0; i < 20; ++i)
        {

            int first = UnityEngine.Random.Range(0, m_indexMap.Count);
            int second = UnityEngine.Random.Range(0, m_indexMap.Count);

            int num = indexnum[first];
            indexnum[first] = indexnum[second];
            indexnum[second] = num;
        }

        for (int i = 0; i < _num; ++i)
        {
            index.Add(indexnum[i]);
        }

       return index;
    }


   
}

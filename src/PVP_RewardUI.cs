/*
 * A reward panel with a ranking tab and a score tab, which fills a pooled list of PVP_RewardItem
 * rows. Enabling it opens the day-ranking tab and binds the buttons. Disabling it unbinds them, so
 * listeners do not stack across re-openings. The ranking tab asks the server and shows one row on
 * a status 0 reply, while the score tab shows one row per tier available at the player's score
 * without any request.
 */
using pvp;
using Network;

using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class PVP_RewardUI : MonoBehaviour
{
    private Button rankBtn;
    private Image rankSelectImg;

    private Button scoreBtn;
    private Image scoreslectImg;


    private Button closeBtn;

    private GridLayoutGroup grid;

    private PVP_RewardItem itemPrefab;

    /// <summary>
    /// Type handed to each row: 1 day, 2 week, 3 score. The reply handlers read it again when a
    /// reply arrives.
    /// </summary>
    private int curType = 0;

    private List<PVP_RewardItem> itemList = new List<PVP_RewardItem>();

    private void Awake()
    {
        rankBtn = transform.Find("RankButton").GetComponent<Button>();
        rankSelectImg = transform.Find("RankButton/Image").GetComponent<Image>();

        scoreBtn = transform.Find("ScoreButton").GetComponent<Button>();
        scoreslectImg = transform.Find("ScoreButton/Image").GetComponent<Image>();
        closeBtn = transform.Find("CloseButton").GetComponent<Button>();

        grid = transform.Find("ScrollRect/Grid").GetComponent<GridLayoutGroup>();
        itemPrefab = transform.Find("ScrollRect/Grid/RewardItem").GetComponent<PVP_RewardItem>();
    }

    private void OnEnable()
    {
        GetDayRankReward();
        rankBtn.onClick.AddListener(GetDayRankReward);
        scoreBtn.onClick.AddListener(GetScoreRankReward);
        closeBtn.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });
    }

    private void OnDisable()
    {
        rankBtn.onClick.RemoveAllListeners();
        scoreBtn.onClick.RemoveAllListeners();
        closeBtn.onClick.RemoveAllListeners();
    }

    public void GetScoreRankReward()
    {
        rankSelectImg.gameObject.SetActive(false);
        scoreslectImg.gameObject.SetActive(true);
        curType = 3;

        // Score-tier IDs available at the player's current score. Each becomes the config ID of
        // one row.
        List<int> sequenceID = PvpNetManager.Instance.IsHaveScoreReward(BaseData.Instance.NetPlayerUserInfo.score);

        int count = sequenceID.Count;

        RefrshItem(count);


        for (int i = 0; i < count; i++)
        {
            itemList[i].Refresh(curType, sequenceID[i]);
        }
    }

    public void GetDayRankReward()
    {
        rankSelectImg.gameObject.SetActive(true);
        scoreslectImg.gameObject.SetActive(false);

        // Rows are hidden before the request so the previous tab's rows do not stay visible while
        // waiting. A successful reply shows a single row.
        RefrshItem(0);

        curType = 1;

        uint cmd = 100030u;

        pvp.RankRewardReq req = new pvp.RankRewardReq();

        req.rank_type = curType;

        HttpUtility.Instance.HttpRequest(3, false, false, cmd, req, OnGetDayRankReward);
    }

    public void GetWeekRankReward()
    {
        curType = 2;

        uint cmd = 100030u;

        pvp.RankRewardReq req = new pvp.RankRewardReq();

        req.rank_type = curType;

        HttpUtility.Instance.HttpRequest(3, false, false, cmd, req, OnGetWeekRankReward);
    }

    private void OnGetDayRankReward(uint cmd, byte[] content)
    {
        RankRewardRes res = PackCodec.Deserialize<RankRewardRes>(content);
        // A null or non-zero reply leaves the list empty, with no message.
        if (res != null && res.status == 0)
        {
            RefrshItem(1);
            itemList[0].Refresh(curType, res);
        }
    }

    private void OnGetWeekRankReward(uint cmd, byte[] content)
    {
        RankRewardRes res = PackCodec.Deserialize<RankRewardRes>(content);

        // A null reply closes the whole panel and asks the player to reconnect, while a non-zero
        // status is ignored.
        if (res != null)
        {
            if (res.status == 0)
            {
                RefrshItem(1);
                itemList[0].Refresh(curType, res);
            }
        }
        else
        {
            gameObject.SetActive(false);
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "联网失败\n\n请联网进入荣誉奖励", false, 0);
        }
    }

    /// <summary>
    /// Grows the pool but never destroys rows. With 2 pooled and needCount 5, both are shown and 3
    /// clones are added. With needCount 1, row 0 stays shown and row 1 is hidden.
    /// </summary>
    private void RefrshItem(int needCount)
    {
        int count = itemList.Count;
        if (needCount > count)
        {
            for (int i = 0; i < count; i++)
            {
                itemList[i].gameObject.SetActive(true);
            }
            for (int i = count; i < needCount; i++)
            {
                // Clones the template row already in the grid. Position and scale are reset after
                // re-parenting so the grid layout places the clone cleanly.
                GameObject item = GameObject.Instantiate(itemPrefab.gameObject) as GameObject;
                item.transform.SetParent(grid.transform);

                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.SetActive(true);

                PVP_RewardItem itemComponent = item.GetComponent<PVP_RewardItem>();
                itemList.Add(itemComponent);
            }
        }
        else
        {
            for (int i = needCount; i < count; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < needCount; i++)
            {
                itemList[i].gameObject.SetActive(true);
            }
        }
    }
}

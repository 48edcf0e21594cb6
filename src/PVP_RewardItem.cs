/*
 * Shows and claims one reward row of the PVP reward list in one of three modes set by Refresh: 1
 * for a day ranking, 2 for a week ranking, 3 for a score tier. Refresh fills curInfos, the title,
 * the date and the button states, and CreateGoodsItem draws up to two goods slots. The get button
 * runs GetReward. Ranking rewards are sent to the server and granted in OnAddServerGoods, while
 * score rewards are marked and granted locally at once.
 */
using pvp;
using Network;

using UnityEngine;
using UnityEngine.UI;

using static GlobalData;


using CodeStage.AntiCheat.ObscuredTypes;

public class PVP_RewardItem : MonoBehaviour
{
    private Text titelText;
    private Text timeText;

    private Button getButton;
    private Button finishButton;
    private Button noButton;

    private Image good_1_icon;

    private Image good_2_icon;

    private GameObject good_1_go;

    private GameObject good_2_go;

    private Text good_1_text;

    private Text good_2_text;

    /// <summary>
    /// 1 = day ranking, 2 = week ranking, 3 = score tier. It selects the claim path in GetReward
    /// and OnAddServerGoods.
    /// </summary>
    private int curType;

    private GameDefine.ObjectInfo[] curInfos;


    /// <summary>
    /// Reward time from the server. It supplies the displayed date and is the key for the day and
    /// week claimed-state checks.
    /// </summary>
    ObscuredInt timestamp;

    RankRewardRes respone;

    private void Awake()
    {
        titelText = transform.Find("titleText").GetComponent<Text>();
        timeText = transform.Find("timeText").GetComponent<Text>();

        noButton = transform.Find("NoButton").GetComponent<Button>();
        finishButton = transform.Find("FinishButton").GetComponent<Button>();
        getButton = transform.Find("GetButton").GetComponent<Button>();

        good_1_icon = transform.Find("GoodsItem_1/Image").GetComponent<Image>();
        good_2_icon = transform.Find("GoodsItem_2/Image").GetComponent<Image>();

        good_1_text = transform.Find("GoodsItem_1/Text").GetComponent<Text>();
        good_2_text = transform.Find("GoodsItem_2/Text").GetComponent<Text>();

        good_1_go = transform.Find("GoodsItem_1").gameObject;
        good_2_go = transform.Find("GoodsItem_2").gameObject;

        // Bound once in Awake, so a row that is refreshed many times keeps a single click handler.
        getButton.onClick.AddListener(GetReward);
    }

    ObscuredInt scoreID;

    /// <summary>
    /// Grant reason passed with added goods. GetReward resets it to -1, and it becomes 51, 52 or 53
    /// on the matching claim path.
    /// </summary>
    private int reason;

    private void GetReward()
    {
        uint cmd = 100032u;
        AddServerGoodsReq req = new AddServerGoodsReq();
        for (int i = 0; i < curInfos.Length; i++)
        {
            GoodsInfo info = new GoodsInfo();
            info.type = (int)curInfos[i].objectType;
            info.id = curInfos[i].objectId;
            info.num = (int)curInfos[i].objectNum;
            req.add_goods_list.Add(info);
        }
        // Day and week claims go through the server and are granted only in OnAddServerGoods, so
        // no reply means nothing is granted.
        reason = -1;
        if (curType == 1)
        {
            HttpUtility.Instance.HttpRequest(3, false, true, cmd, req, OnAddServerGoods);
        }
        else if (curType == 2)
        {
            HttpUtility.Instance.HttpRequest(3, false, true, cmd, req, OnAddServerGoods);
        }
        else if (curType == 3)
        {
            PvpNetManager.Instance.GetScoreReward((int)scoreID);
            reason = 53;
            // After GetScoreReward, IsGotScoreReward picks the visible button: 0 shows the no
            // button, 1 the get button, 2 the finished button.
            noButton.gameObject.SetActive(SaveManager.Instance.IsGotScoreReward((int)scoreID) == 0);
            getButton.gameObject.SetActive(SaveManager.Instance.IsGotScoreReward((int)scoreID) == 1);
            finishButton.gameObject.SetActive(SaveManager.Instance.IsGotScoreReward((int)scoreID) == 2);
            for (int i = 0; i < curInfos.Length; i++)
            {
                AddObjectManager.Instance.AddObjectByObjectInfo(curInfos[i], reason);
            }
        }
    }

    public void Refresh(int type, RankRewardRes res)
    {
        curType = type;
        curInfos = PvpNetManager.Instance.GetReward(res.reward_list);

        // The timestamp is narrowed to int before it is stored, so it must fit in an int.
        timestamp = (int)res.reward_timestamp;

        timeText.gameObject.SetActive(true);

        timeText.text = HttpUtility.StrToDateTime(timestamp.ToString()).ToString("yyyy/MM/dd");

        if (curType == 1)
        {
            titelText.text = "天排名:" + res.player_ranking;
            noButton.gameObject.SetActive(false);
            // Claimed and unclaimed are exclusive, so exactly one of get and finished shows, and
            // the no button stays hidden for ranking rows.
            getButton.gameObject.SetActive(!PvpNetManager.Instance.IsGetDayRankReward(timestamp));
            finishButton.gameObject.SetActive(PvpNetManager.Instance.IsGetDayRankReward(timestamp));
        }
        else if (curType == 2)
        {
            titelText.text = "周排名:" + res.player_ranking;
            noButton.gameObject.SetActive(false);
            getButton.gameObject.SetActive(!PvpNetManager.Instance.IsGetWeekRankReward(timestamp));
            finishButton.gameObject.SetActive(PvpNetManager.Instance.IsGetWeekRankReward(timestamp));
        }
        CreateGoodsItem();
    }


    public void Refresh(int type, int configID)
    {
        scoreID = configID;
        curType = type;

        // Reward and title come from the PVP_points row whose id is configID, in the
        // Division_reward and Division columns.
        string reward = PVP_points.Instance().getById(scoreID.ToString(), "Division_reward");

        curInfos = PvpNetManager.Instance.GetReward(reward);

        titelText.text = PVP_points.Instance().getById(scoreID.ToString(), "Division");
        noButton.gameObject.SetActive(SaveManager.Instance.IsGotScoreReward((int)scoreID) == 0);
        getButton.gameObject.SetActive(SaveManager.Instance.IsGotScoreReward((int)scoreID) == 1);
        finishButton.gameObject.SetActive(SaveManager.Instance.IsGotScoreReward((int)scoreID) == 2);

        timeText.gameObject.SetActive(false);

        CreateGoodsItem();
    }

    private void CreateGoodsItem()
    {
        // Only two slots exist. Index 0 fills the first, and every later index writes the second,
        // so with three items the second slot shows the third.
        good_1_go.SetActive(curInfos.Length >= 1);
        good_2_go.SetActive(curInfos.Length >= 2);
        for (int i = 0; i < curInfos.Length; i++)
        {
            if (i == 0)
            {
                good_1_icon.sprite = IconManager.Instance.GetSpriteOfItemByItemId(curInfos[i].objectId);
                good_1_icon.SetNativeSize();
                good_1_text.text = curInfos[i].objectNum.ToString();

            }
            else
            {
                good_2_icon.sprite = IconManager.Instance.GetSpriteOfItemByItemId(curInfos[i].objectId);
                good_2_icon.SetNativeSize();
                good_2_text.text = curInfos[i].objectNum.ToString();
            }
        }
    }

    private void OnAddServerGoods(uint cmd, byte[] content)
    {
        AddServerGoodsRes res = PackCodec.Deserialize<AddServerGoodsRes>(content);

        if (res != null)
        {
            // Status 1 grants the goods as objects with reason still -1 from GetReward. Statuses
            // other than 0 and 1 do nothing.
            if (res.status == 1)
            {
                for (int i = 0; i < curInfos.Length; i++)
                {
                    AddObjectManager.Instance.AddObjectByObjectInfo(curInfos[i], reason);
                }
            }
            else if (res.status == 0)
            {
                // Status 0 records the claim for this timestamp and switches to the finished
                // button. It then adds each item's count as honor with reason 51 for day or 52 for
                // week.
                if (curType == 1)
                {
                    PvpNetManager.Instance.GetDayRankReward(timestamp);
                    reason = 51;
                    getButton.gameObject.SetActive(!PvpNetManager.Instance.IsGetDayRankReward(timestamp));
                    finishButton.gameObject.SetActive(PvpNetManager.Instance.IsGetDayRankReward(timestamp));
                }
                else if (curType == 2)
                {
                    PvpNetManager.Instance.GetWeekRankReward(timestamp);
                    reason = 52;
                    getButton.gameObject.SetActive(!PvpNetManager.Instance.IsGetWeekRankReward(timestamp));
                    finishButton.gameObject.SetActive(PvpNetManager.Instance.IsGetWeekRankReward(timestamp));
                }
                for (int i = 0; i < curInfos.Length; i++)
                {
                    CurrencyManager.Instance.AddHonor((int)curInfos[i].objectNum, reason);
                }
            }
        }
        else
        {
            // A null result means the reply could not be deserialized. The player is asked to
            // reconnect and claim again, and the buttons stay unchanged.
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "领取失败\n\n请联网重新领取", false, 0);
        }
    }
}

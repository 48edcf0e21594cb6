/*
 * Builds and runs the endless-mode results panel. Awake records the panel's anchored position and
 * starts a slide to the left; Start then finds the child widgets by path and fills in the score,
 * coin, diamond and VIP bonus texts. It also adds one entry per dropped item to the scroll
 * content. After that it adds this run's kill and headshot counts to the lifetime and daily
 * totals, saves, switches from music to the success sound, commits the rank score and sends a
 * report. Timers then show the title effect at 0.5s, end the level at 1.5s and enable both buttons
 * at 1.6s.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class SucessBoardManager2 : MonoBehaviour
{
    /// <summary>
    /// These widget references are all null until Start resolves them, so showMoney and
    /// ShowDropItem can only run after those lookups.
    /// </summary>
    Text m_coinValue;
    Text m_diamondValue;
    Transform m_coinValuePercent;
    Transform m_diamondValuePercent;
    Text m_coinVipValue;
    Text m_diamondVipValue;
    Button m_returnChoose;
    Button m_repeatGame;
    Transform m_success_ScrollZ;
    Text m_allCountT;
    Text m_headCountT;
    Text m_comboMaxT;
    Text m_vipPercent;

    /// <summary>
    /// The panel's own RectTransform and its anchored position at Awake. That position is the
    /// origin of the slide tween.
    /// </summary>
    RectTransform m_resultSuccessIg;
    Vector3 m_posResultSuccess;

    void Awake()
    {
        // Awake runs before Start, so the slide begins before any child widget is looked up.
        m_resultSuccessIg = transform.GetComponent(typeof(RectTransform)) as RectTransform;
        m_posResultSuccess = m_resultSuccessIg.anchoredPosition3D;
        PlaySuccessImg();
    }

    void PlaySuccessImg()
    {
        // Moves only x, by -578, over 0.25s; y and z are kept. For example, a start of (200, 40,
        // 0) ends at (-378, 40, 0).
        m_resultSuccessIg.DOAnchorPos3D(new Vector3(m_posResultSuccess.x-578, m_posResultSuccess.y, m_posResultSuccess.z), 0.25f);
    }

    void Start()
    {
        // Paths are relative to this panel. If a child is missing, Find returns null and the
        // GetComponent call throws.
        m_allCountT = this.transform.Find("endCounts/allCount").GetComponent<Text>();
        m_headCountT = this.transform.Find("endCounts/headCount").GetComponent<Text>();
        m_comboMaxT = this.transform.Find("endCounts/comboMax").GetComponent<Text>();
        m_vipPercent = this.transform.Find("endCounts/vipPercent").GetComponent<Text>();

        m_coinValue = this.transform.Find("passImg/goldImg/coin_value").GetComponent<Text>();
        m_diamondValue = this.transform.Find("passImg/diamondImg/diamond_value").GetComponent<Text>();
        m_coinValuePercent = this.transform.Find("passImg/goldImg/goldPercent");
        m_diamondValuePercent = this.transform.Find("passImg/diamondImg/dimondPercent");
        // The VIP texts sit under the percent containers, so hiding a container in showMoney also
        // hides its text.
        m_coinVipValue = m_coinValuePercent.Find("vipValue").GetComponent<Text>();
        m_diamondVipValue = m_diamondValuePercent.Find("vipValue").GetComponent<Text>();
        m_returnChoose = transform.Find("ok").GetComponent<Button>();
        m_repeatGame = transform.Find("repeat").GetComponent<Button>();
        m_success_ScrollZ = transform.Find("sucess_ScrollP/sucess_ScrollZ");

        // The board is filled from the run's data before the lifetime and daily totals are updated
        // and saved.
        showMoney();
        showSucessBoard();

        // The same run counts go to the lifetime totals and the daily stats. The save comes after
        // both so it includes them.
        PlayerDataManager.GetInstance().P_gameData.m_KillNum += (ObscuredInt)GameStatistics.GetKillEnemyCount();
        PlayerDataManager.GetInstance().P_gameData.m_HeadShootNum += (ObscuredInt)GameStatistics.GetHitHeadCount();

        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_killNum, GameStatistics.GetKillEnemyCount());
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_headShoot, GameStatistics.GetHitHeadCount());

        SaveManager.Instance.SaveGameData(PlayerDataManager.GetInstance().P_gameData);
        // Stops the music, then plays the success effect through this object's audio source.
        vp_GlobalEvent<bool>.Send(EventName.MUSICSTOP, true);
        AudioMusicManager.PlayEffectByID("BG_sucess", this.audio);
        RankManager.Instance.CommitScore();

        DataReportManager.instance.levelRecordInfinite(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 5);//无尽模式关卡学习报告
    }

    void showMoney()
    {
        m_allCountT.text = string.Format("{0}", GlobalLevelData.Instance.GetEndLessScore());
        SaveManager.Instance.SaveMaxScrollLevelScore("maxInfinite");
        m_headCountT.text = string.Format("要害消灭 : {0}", EndlessCalculation.Instance.HeadCount);
        m_comboMaxT.text = string.Format("最大连续消灭 : {0}", EndlessCalculation.Instance.ComboMax);
        m_coinValue.text = GlobalLevelData.Instance.GetEndlessCoin().ToString();
        m_diamondValue.text = DropItemDataManger.Instance.GetDropItemNumByType(DropItemDataManger.EN_DropItemType.e_diamond).ToString();

        if (VipManage.GetInstance().GetIsBuyVip())
        {
            // The bonus rates are multiplied by 100 for display. For example, a score bonus of 0.2
            // shows as 20 followed by %.
            m_vipPercent.text = string.Format("会 员 分 数 加 成 : {0}%", VipManage.GetInstance().GetScoreAdd() * 100);
            m_coinVipValue.text = "+" + VipManage.GetInstance().GetGoldAdd() * 100 + "%";
            m_diamondVipValue.text = "+" + VipManage.GetInstance().GetDiamondAdd() * 100 + "%";
        }
        else
        {
            // Non-VIP players see no bonus lines. Hiding the percent containers also hides their
            // vipValue texts.
            m_coinValuePercent.gameObject.SetActive(false);
            m_diamondValuePercent.gameObject.SetActive(false);
            m_vipPercent.gameObject.SetActive(false);
        }
    }

    void showSucessBoard()
    {
        ShowDropItem();

        // The three delayed calls run in a fixed order: the title effect at 0.5s, the level end at
        // 1.5s and the buttons at 1.6s. The drop list is built at once.
        TimerUtil.In(0.5f, new TimerUtil.Callback(showTitleEffect));
        TimerUtil.In(1.5f, new TimerUtil.Callback(LevelEnd));
        TimerUtil.In(1.6f, new TimerUtil.Callback(EnableButton));
    }

    void LevelEnd()
    {
        GlobalLevelData.Instance.InfiniteLevelEnd();
    }

    void showTitleEffect()
    {
        GameObject animObj = this.gameObject.transform.Find("Amin").gameObject;
        animObj.SetActive(true);
    }

    void EnableButton()
    {
        // The buttons become usable only after LevelEnd has run 0.1s earlier.
        m_returnChoose.interactable = true;
        m_repeatGame.interactable = true;
    }

    void ShowDropItem()
    {
        // Each key is an item id. It selects the icon, the board background and the name row for
        // one entry.
        Dictionary<int, DropItem> dict = DropItemDataManger.Instance.GetItems();
        foreach (var iter in dict.Keys)
        {
            // The prefab is loaded from Resources and instantiated once per dropped item.
            GameObject item = Instantiate(Resources.Load("common/SucDropItem")) as GameObject;
            item.transform.SetParent(m_success_ScrollZ);
            // SetParent keeps the world transform by default, so the local scale is reset to one
            // after parenting.
            item.transform.localScale = Vector3.one;
            var icon = IconManager.Instance.GetSpriteOfItemByItemId(iter);
            var icon_img = item.transform.Find("icon").GetComponent<Image>();
            icon_img.sprite = icon;

            var bg = IconManager.Instance.GetSpriteOfBoardByTypeAndId(GameDefine.EN_ObjectType.ObjectItem, iter);
            var bg_img = item.transform.Find("iconbg").GetComponent<Image>();
            bg_img.sprite = bg;

            string various = items.Instance().getById(iter.ToString(), "items_name");
            var m_name = item.transform.Find("name").GetComponent<Text>();
            m_name.text = various;

            int various2 = (int)dict[iter].itemCount;
            var m_num = item.transform.Find("num").GetComponent<Text>();
            m_num.text = various2.ToString();
        }
        var rect = m_success_ScrollZ.transform.GetComponent<RectTransform>();
        // Content width is 100 per entry at a fixed height of 120. For example, 3 items give
        // 300x120 and no drops give width 0.
        rect.sizeDelta = new Vector2(dict.Count * 100, 120);
    }

    public void ExitButton()
    {
    }

    public void repeatButton()
    {
    }
}

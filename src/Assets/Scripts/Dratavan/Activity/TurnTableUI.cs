/*
 * Drives the turntable screen. Awake loads both tables from TurnTableManager, finds its widgets by
 * hierarchy path, builds one tab per table and one prize slot per grid cell, and collects the luck
 * boxes under Root/Luck. Choosing a tab runs Refresh, which updates the draw buttons, luck slider,
 * prize slots, boxes and banner for selectTableItem. The draw buttons charge the cost through
 * CostByItem first and draw only if that succeeds; the drawn slot is then highlighted, the display
 * refreshed and the reward window opened. While enabled, it redraws on player data changes and
 * handles the back event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TurnTableUI : MonoBehaviour
{
    private GridLayoutGroup leftGrid;
    private Button TurnTableItem;

    private Transform trans;
    private SnakeGrid rightGrid;
    private GameObject lotteryItem;


    private Button redBagButton;
    private Image redbagBtnImage;
    private Text redBagText;

    private Button unitButton;
    private Image unitBtnImage;
    private Text unitText;

    private Button tenButton;
    private Image tenBtnImage;
    private Text tenText;

    private Slider luckSlider;
    private Text redBagNumText;
    private Text bannerText;

    private GameObject redBagDiamondGo;
    private GameObject redBagGoldGo;

    private GameObject tenDiamondGo;
    private GameObject unitDiamondGo;

    private GameObject tenGoldGo;
    private GameObject unitGoldGo;
    private GameObject DiamondBananerGo;
    private GameObject GoldBananerGo;

    /// <summary>
    /// These are the tables from Awake's InitData call. The tabs keep these same objects, and slot
    /// matching in TurnTable depends on those references.
    /// </summary>
    private TurnTableData[] datas;
    private List<TurnTableItem> turnTableList;
    private List<LotteryItem> lotteryList;

    private TurnTableItem selectTableItem;
    private LotteryItem selectLotteryItem;

    private List<LuckBoxItem> luckBoxList;

    private GameObject DiamondLightGo;
    private GameObject GoldLightGo;

    /// <summary>
    /// Indexed by Type - 1, so it needs one sprite for each table type.
    /// </summary>
    public Sprite[] BgButtonSprite;
    private Text sliderText;

    private void Awake()
    {
        trans = transform;
        datas = TurnTableManager.Instance.InitData();

        leftGrid = trans.Find("Root/LeftGrid").GetComponent<GridLayoutGroup>();
        rightGrid = trans.Find("Root/TurnTable/RightGrid").GetComponent<SnakeGrid>();
        TurnTableItem = trans.Find("Root/LeftGrid/TurnTableItem").GetComponent<Button>();
        lotteryItem = trans.Find("Root/TurnTable/RightGrid/LotteryItem").gameObject;

        redBagButton = trans.Find("Root/TurnTable/RedBagButton").GetComponent<Button>();
        redbagBtnImage = trans.Find("Root/TurnTable/RedBagButton").GetComponent<Image>();
        redBagText = trans.Find("Root/TurnTable/RedBagButton/Text").GetComponent<Text>();

        unitButton = trans.Find("Root/TurnTable/UnitButton").GetComponent<Button>();
        unitBtnImage = trans.Find("Root/TurnTable/UnitButton").GetComponent<Image>();
        unitText = trans.Find("Root/TurnTable/UnitButton/Text").GetComponent<Text>();

        tenButton = trans.Find("Root/TurnTable/TenButton").GetComponent<Button>();
        tenBtnImage = trans.Find("Root/TurnTable/TenButton").GetComponent<Image>();
        tenText = trans.Find("Root/TurnTable/TenButton/Text").GetComponent<Text>();

        luckSlider = trans.Find("Root/Luck/Slider").GetComponent<Slider>();
        sliderText = trans.Find("Root/Luck/Slider/Handle Slide Area/Handle/Text").GetComponent<Text>();

        redBagNumText = trans.Find("Root/RedBagText").GetComponent<Text>();
        bannerText = trans.Find("Root/Banner/Text").GetComponent<Text>();

        tenDiamondGo = trans.Find("Root/TurnTable/TenButton/Diamond").gameObject;
        unitDiamondGo = trans.Find("Root/TurnTable/UnitButton/Diamond").gameObject;

        tenGoldGo = trans.Find("Root/TurnTable/TenButton/Gold").gameObject;
        unitGoldGo = trans.Find("Root/TurnTable/UnitButton/Gold").gameObject;

        DiamondBananerGo = trans.Find("Root/TurnTable/DiamondImage").gameObject;
        GoldBananerGo = trans.Find("Root/TurnTable/GoldImage").gameObject;

        redBagDiamondGo = trans.Find("Root/TurnTable/RedBagButton/Diamond").gameObject;
        redBagGoldGo = trans.Find("Root/TurnTable/RedBagButton/Gold").gameObject;

        DiamondLightGo = trans.Find("Root/DiamondLight").gameObject;
        GoldLightGo = trans.Find("Root/GoldLight").gameObject;

        redBagButton.onClick.AddListener(OnRedBagButton);
        unitButton.onClick.AddListener(OnUnitButton);
        tenButton.onClick.AddListener(OnTenButton);

        turnTableList = new List<TurnTableItem>();
        // Must exist before the tab loop, because CreateTurnTableItem appends each tab's hint
        // object.
        hints = new List<GameObject>();
        for (int i = 0; i < datas.Length; i++)
        {
            CreateTurnTableItem(datas[i]);
        }

        lotteryList = new List<LotteryItem>();
        // Creates one slot per grid cell. RefreshLotteries fills slot i from Lotteries[i], so each
        // table needs at least this many entries.
        for (int i = 0; i < rightGrid.GetCount(); i++)
        {
            CreateLotteryItem();
        }

        // The boxes are placed in the scene, not created here; RefreshLuckBox pairs box i with
        // LuckBoxs[i].
        LuckBoxItem[] tmp = trans.Find("Root/Luck").GetComponentsInChildren<LuckBoxItem>();
        luckBoxList = new List<LuckBoxItem>();
        for (int i = 0; i < tmp.Length; i++)
        {
            luckBoxList.Add(tmp[i]);
        }
    }


    private void OnEnable()
    {
        // On first enable, or after OnDisable has cleared the selection, the screen opens on the
        // first tab.
        if (selectTableItem == null)
        {
            selectTableItem = turnTableList[0];
        }

        Refresh(selectTableItem);
        RefreshHint();

        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, DataRefresh);
        vp_TargetEvent.Register(trans, EventName.MAINMENUBACK, OnBackMain);
    }

    void DataRefresh()
    {
        Refresh(selectTableItem);
        RefreshHint();
    }

    private void RefreshHint()
    {
        // Each InitData call rebuilds both tables and rewrites box states. NeedObjs[1] is the
        // single-draw cost, so a hint shows when the balance covers one draw of that table.
        hints[0].SetActive((int)PlayerDataManager.GetInstance().Diamonds >= (int)TurnTableManager.Instance.InitData()[0].NeedObjs[1].objectNum);
        hints[1].SetActive((int)PlayerDataManager.GetInstance().GoldMoney >= (int)TurnTableManager.Instance.InitData()[1].NeedObjs[1].objectNum);
    }

    void OnDisable()
    {
        // Deselects the tab and clears it so the next OnEnable starts again on the first tab; the
        // unregister calls mirror the registrations in OnEnable.
        selectTableItem.CancelSelect();

        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, DataRefresh);
        vp_TargetEvent.Unregister(trans, EventName.MAINMENUBACK, OnBackMain);

        selectTableItem = null;
    }

    private void OnBackMain()
    {
        MainFunc.back();
    }

    private void CreateLotteryItem()
    {
        // Clones the slot template; SnakeGrid.AddItem places the clone.
        GameObject go = Instantiate(lotteryItem) as GameObject;

        rightGrid.AddItem(go.transform);

        LotteryItem item = go.GetComponent<LotteryItem>();
        lotteryList.Add(item);
    }

    private void CreateTurnTableItem(TurnTableData data)
    {
        // Clones the hidden tab template, parents it under the grid, resets its position and
        // scale, and activates it; the click listener captures this tab's item.
        GameObject go = Instantiate(TurnTableItem.gameObject) as GameObject;
        go.transform.SetParent(leftGrid.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);

        TurnTableItem item = go.GetComponent<TurnTableItem>();
        item.UpdateItem(data);
        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            Refresh(item);
        });
        turnTableList.Add(item);
        hints.Add(item.hint);
    }

    private List<GameObject> hints;
    private void Refresh(TurnTableItem item)
    {
        // Clears the previous highlight so only one tab is selected at a time.
        if (selectTableItem != null)
        {
            selectTableItem.CancelSelect();
        }

        selectTableItem = item;
        selectTableItem.Select();

        DiamondLightGo.SetActive(item.Data.Type == 1);
        GoldLightGo.SetActive(item.Data.Type == 2);

        RefreshButton();
        RefreshLuckyValue();
        RefreshLotteries();
        RefreshLuckBox();

        // The banner names the first final-reward entry of the selected table.
        bannerText.text = "幸运值满必中:<color=#E1E352>" + TurnTableManager.Instance.GetFianlRewardNoLogic(selectTableItem.Data).NickName + "</color>";
    }

    private void RefreshButton()
    {
        // Compares the count of item 7001 with NeedObjs[0]. When there are enough, the red bag
        // button takes the single-draw button's place; the ten-draw button is unaffected.
        int redbagNum = ItemManager.instance.getItemNumById(7001);
        redBagNumText.text = redbagNum.ToString();

        if (redbagNum >= (int)selectTableItem.Data.NeedObjs[0].objectNum)
        {
            redBagButton.gameObject.SetActive(true);
            unitButton.gameObject.SetActive(false);
            if (selectTableItem.Data.Type == 1)
            {
                redBagText.color = new Color(0f / 255, 9f / 255, 99f / 255, 255);
            }
            else
            {
                redBagText.color = new Color(116f / 255, 6f / 255, 0f / 255, 255);
            }
            redBagText.text = "X" + selectTableItem.Data.NeedObjs[0].objectNum;

            redBagDiamondGo.SetActive(selectTableItem.Data.Type == 1);
            redBagGoldGo.SetActive(selectTableItem.Data.Type == 2);
        }
        else
        {
            redBagButton.gameObject.SetActive(false);
            unitButton.gameObject.SetActive(true);
        }

        unitDiamondGo.SetActive(selectTableItem.Data.Type == 1);
        tenDiamondGo.SetActive(selectTableItem.Data.Type == 1);
        DiamondBananerGo.SetActive(selectTableItem.Data.Type == 1);

        unitGoldGo.SetActive(selectTableItem.Data.Type == 2);
        tenGoldGo.SetActive(selectTableItem.Data.Type == 2);
        GoldBananerGo.SetActive(selectTableItem.Data.Type == 2);


        unitText.text = selectTableItem.Data.NeedObjs[1].objectNum.ToString();
        tenText.text = selectTableItem.Data.NeedObjs[2].objectNum.ToString();

        redbagBtnImage.sprite = BgButtonSprite[selectTableItem.Data.Type - 1];
        unitBtnImage.sprite = BgButtonSprite[selectTableItem.Data.Type - 1];
        tenBtnImage.sprite = BgButtonSprite[selectTableItem.Data.Type - 1];
    }

    private void RefreshLuckyValue()
    {
        // The float cast before dividing avoids integer division; a luck of 37 gives 0.37 rather
        // than 0.
        luckSlider.value = (float)SaveManager.Instance.GetLuckyValue(selectTableItem.Data.Type) / 100;
        sliderText.text = SaveManager.Instance.GetLuckyValue(selectTableItem.Data.Type).ToString();
    }

    private void RefreshLotteries()
    {
        int len = lotteryList.Count;
        for (int i = 0; i < len; i++)
        {
            lotteryList[i].UpdateItem(selectTableItem.Data.Lotteries[i]);
            lotteryList[i].Cancel();
        }

        // Each refresh moves the highlight back to the first slot.
        selectLotteryItem = lotteryList[0];
        selectLotteryItem.Select();
    }

    private void RefreshLuckBox()
    {
        // Passes 45 for Type 1 and 44 otherwise as the last UpdateItem argument.
        int type = 44;
        if (selectTableItem.Data.Type == 1)
        {
            type = 45;
        }

        int len = luckBoxList.Count;
        for (int i = 0; i < len; i++)
        {
            luckBoxList[i].UpdateItem(selectTableItem.Data, selectTableItem.Data.LuckBoxs[i], selectTableItem.Data.LuckBoxs[i].State, type);
        }
    }

    private void OnUnitButton()
    {
        DataReportManager.EN_ITEMSOURCE source = DataReportManager.EN_ITEMSOURCE.ITEM_GOLDLOTTERYONCE;
        if (selectTableItem.Data.Type == 1)
        {
            source = DataReportManager.EN_ITEMSOURCE.ITEM_DIAMONDLOTTERYONCE;
        }
        // The draw runs only when the cost was taken; on a shortage, CostByItem has already shown
        // the popup.
        if (TurnTableManager.Instance.CostByItem(selectTableItem.Data.NeedObjs[1], source))
        {
            TurnTable();
        }

    }

    private void OnRedBagButton()
    {
        // The red bag draw reports under the same single-draw source but charges NeedObjs[0].
        DataReportManager.EN_ITEMSOURCE source = DataReportManager.EN_ITEMSOURCE.ITEM_GOLDLOTTERYONCE;
        if (selectTableItem.Data.Type == 1)
        {
            source = DataReportManager.EN_ITEMSOURCE.ITEM_DIAMONDLOTTERYONCE;
        }
        if (TurnTableManager.Instance.CostByItem(selectTableItem.Data.NeedObjs[0], source))
        {
            TurnTable();
        }
    }

    private void OnTenButton()
    {
        DataReportManager.EN_ITEMSOURCE source = DataReportManager.EN_ITEMSOURCE.ITEM_GOLDLOTTERYTEN;
        if (selectTableItem.Data.Type == 1)
        {
            source = DataReportManager.EN_ITEMSOURCE.ITEM_DIAMONDLOTTERYTEN;
        }
        if (TurnTableManager.Instance.CostByItem(selectTableItem.Data.NeedObjs[2], source))
        {
            TenTurnTable();
        }
    }

    private void TurnTable()
    {
        // The drawn entry is matched to its slot by reference, which works because the slots were
        // filled from this table's Lotteries list.
        var data = TurnTableManager.Instance.TakeOnce(selectTableItem.Data);

        LotteryItem item = null;

        int len = lotteryList.Count;

        for (int i = 0; i < len; i++)
        {
            if (data == lotteryList[i].Data)
            {
                item = lotteryList[i];
                break;
            }
        }

        selectLotteryItem.Cancel();
        selectLotteryItem = item;
        selectLotteryItem.Select();

        // RefreshLotteries is not called here because it would move the highlight back to slot 0.
        RefreshButton();
        RefreshLuckyValue();
        RefreshLuckBox();

        GameDefine.ObjectInfo[] items = RewardManager.GetReward(selectLotteryItem.Data.RewardID);

        int rewardType = 40;
        if (selectTableItem.Data.Type == 1)
        {
            rewardType = 42;
        }

        // A final, non-weapon reward shows a fixed title with the first reward's amount and a
        // fixed icon; any other result shows the entry's own name and picture. Both branches use
        // RewardID, not SpareRewardID.
        if (selectLotteryItem.Data.FinalReward && items[0].objectType != GameDefine.EN_ObjectType.ObjectWeapen)
        {
            RewardManager.ShowReward(items, "钻石*" + items[0].objectNum, EN_REWARDSHOW.e_ShowAndGet, "z_diamond2", rewardType);
        }
        else
        {
            RewardManager.ShowReward(items, selectLotteryItem.Data.NickName, EN_REWARDSHOW.e_ShowAndGet, data.PicName, rewardType);
        }
    }

    private void TenTurnTable()
    {
        var datas = TurnTableManager.Instance.TakeTen(selectTableItem.Data);

        LotteryItem item = null;

        int len = lotteryList.Count;
        for (int i = 0; i < len; i++)
        {
            // Highlights the slot of the last of the ten results.
            if (datas[datas.Count - 1] == lotteryList[i].Data)
            {
                item = lotteryList[i];
                break;
            }
        }

        selectLotteryItem.Cancel();
        selectLotteryItem = item;
        selectLotteryItem.Select();

        RefreshLuckyValue();
        RefreshLuckBox();

        // Picks the reward window's title and numeric code by table type.
        if (selectTableItem.Data.Type == 1)
        {
            RewardManager.ShowTenReward(datas, "钻石十连抽", 43);
        }
        else
        {
            RewardManager.ShowTenReward(datas, "金币十连抽", 41);
        }
    }
}

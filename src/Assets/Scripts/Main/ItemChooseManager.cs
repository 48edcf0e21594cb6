/*
 * Runs the pre-battle item shop panel with four boards. Boards 1–3 sell stacks of consumable items
 * and board 4 sells a random battle buff, all priced in diamonds from the item_shop table with the
 * VIP discount applied. Enabling the panel refreshes the owned counts and the prices, and each
 * purchase refreshes them again. A bought buff is held in this component's fields until
 * setPlayerBuffStatus copies it onto the player data. Purchases are free while the guide reports
 * the matching special type, and the guide system is notified on entry and after each purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ItemChooseManager : MonoBehaviour 
{
    [SerializeField]
    private Sprite m_coinImage;
    [SerializeField]
    private Sprite m_diamondImage;
    /// <summary>
    /// Caption on the battle buff board; Awake finds it, and buyBuff writes the rolled buff's name
    /// into it.
    /// </summary>
    Text m_battleBuffText;
    GameObject m_battleBuff;

    /// <summary>
    /// Table id of the last rolled buff (601–609), or 0 if none has been bought since this
    /// component was created.
    /// </summary>
    private int m_randBuffType = 0;
    /// <summary>
    /// Rolled strength of the buff as a fraction, for example 0.15 shown as 15%.
    /// </summary>
    private float m_randBuffValue = 0.0f;
	// Use this for initialization

    void Awake()
    {
        // Walks three levels up the hierarchy, so the panel must sit at that depth below the
        // object holding itemBattleButton, or Find returns null and this line throws.
        m_battleBuff = transform.parent.parent.parent.Find("itemBattleButton/bufferBoard").gameObject;
        m_battleBuffText = transform.parent.parent.parent.Find("itemBattleButton/bufferBoard/bufferText").GetComponent<Text>();
    }
	void Start () 
    {
        vp_GlobalEvent<int>.Send("GUIDE_START", 200);
        for (int i = 1; i < 5; i++)
        {
            // Each board is named by its 1-based index, matching the ids used in the item_shop
            // table.
            Transform curItemTran = transform.Find("itemChooseBoard_" + i);

            switch (i)
            {
                // A board's grey overlay is removed only when ButtonUnblock allows it and the
                // required level in mode group 1 is unlocked; otherwise the board stays greyed
                // out.
                case 1:
                    int btnId_index_ = LevelLockManager.btnId_index11;                    
                    if(ButtonUnblock.Instance().GetIsShow("itemChooseBoard_1") && SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(6))
                    {
                        curItemTran.Find("greyShader").gameObject.SetActive(false);
                    }
                    break;
                case 2:
                    int btnId_index_2 = LevelLockManager.btnId_index4;
                    if(ButtonUnblock.Instance().GetIsShow("itemChooseBoard_2") && SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(3)) 
                    {
                        curItemTran.Find("greyShader").gameObject.SetActive(false);
                    }
                    break;
                case 3:
                    int btnId_index_3 = LevelLockManager.btnId_index7;
                    if(ButtonUnblock.Instance().GetIsShow("itemChooseBoard_3") && SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(4)) 
                    {
                        curItemTran.Find("greyShader").gameObject.SetActive(false);
                    }
                    break;
                // For board 4 the condition has an empty body, so its overlay is left as it is in
                // the scene.
                case 4:
                    int btnId_index_4 = LevelLockManager.btnId_index2;
                    if (ButtonUnblock.Instance().GetIsShow("itemChooseBoard_4")) 
                    {
                    }
                    break;
                default:
                    break;
            }           
        }
        vp_GlobalEvent<int>.Send("GUIDE_START", 200);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterUI", "ItemChoose");
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterUI", "ItemChooseBuy");
        GuideSystem.NoShieldTouch();
	}
    /// <summary>
    /// 是否免费购买
    /// </summary>
    public bool isFreeFun(int index) 
    {
        // Maps a board index to the guide special type that makes it free: 1→6, 2→4, 3→5, 4→3. Any
        // other index, or any other special type, returns false.
        switch (index)
        {
            case 4:
                if (GuideSystem.Instance().getSpecialType() == 3)
                {
                    return true;
                }
                break;
            case 1:
                if (GuideSystem.Instance().getSpecialType() == 6)
                {
                    return true;
                }
                break;
            case 2:
                if (GuideSystem.Instance().getSpecialType() == 4)
                {
                    return true;
                }
                break;
            case 3:
                if (GuideSystem.Instance().getSpecialType() == 5)
                {
                    return true;
                }
                break;
        }
        return false;
    }
    void OnEnable()
    {
        RefreshItemNum();
        RefreshPrice();
        GuideSystem.NoShieldTouch();
    }
    /// <summary>
    /// 刷新钻石商店价格数据
    /// </summary>
    public void RefreshPrice()
    {
        // Only boards 1–3 get text and a price here. Board 4's labels are not touched by this
        // loop.
        for (int i = 1; i < 4; i++)
        {
            Transform curItemTran = transform.Find("itemChooseBoard_" + i);

            curItemTran.Find("name").GetComponent<Text>().text = item_shop.Instance().getById(i.ToString(), "item_name");
            curItemTran.Find("describe").GetComponent<Text>().text = item_shop.Instance().getById(i.ToString(), "item_describe");
            if (isFreeFun(i))
            {
                curItemTran.Find("buy/Text").GetComponent<Text>().text = "免费";
            }
            else
            {
                // The shown price is out_price times the VIP discount. For example, 20 × 0.8
                // displays as 16.
                curItemTran.Find("buy/Text").GetComponent<Text>().text = (item_shop.Instance().getIntById(i.ToString(), "out_price") * VipManage.GetInstance().GetDiamondDiscount()).ToString();
                
            }
            //解锁条件文本
            curItemTran.Find("greyShader/lockText").GetComponent<Text>().text = item_shop.Instance().getById(i.ToString(), "unlock_word");
            
            // out_unit 2 shows the diamond icon and 3 shows the coin icon. Any other value leaves
            // the sprite as set in the scene.
            if (item_shop.Instance().getIntById(i.ToString(), "out_unit") == 2)
            {
                curItemTran.Find("buy/priceType").GetComponent<Image>().sprite = m_diamondImage;
            }
            else if (item_shop.Instance().getIntById(i.ToString(), "out_unit") == 3)
            {
                curItemTran.Find("buy/priceType").GetComponent<Image>().sprite = m_coinImage;
            }


        }
        
    }
    /// <summary>
    /// 刷新当前道具数量
    /// </summary>
    private void RefreshItemNum()
    {
        // Loops over four boards but only 1–3 have counts, because the buff on board 4 is not
        // stocked.
        for (int i = 1; i < 5; i++)
        {
            Transform curItemTran = transform.Find("itemChooseBoard_" + i);

            if (i < 4)
            {
                ObscuredInt curItemNum = ItemManager.instance.getItemNumById(item_shop.Instance().getIntById(i.ToString(), "item_ID"));

                curItemTran.Find("num/Text").GetComponent<Text>().text = curItemNum.ToString();

                // Mirrors the same count onto the matching battleItem slot two levels up, so both
                // views show the same number.
                Transform tempBattleTran = transform.parent.parent.Find("battleItem/battleItem_" + i);
                tempBattleTran.Find("itemNumBoard/Text").GetComponent<Text>().text = curItemNum.ToString();
            }
        }  
    }
    /// <summary>
    /// 加道具数量
    /// </summary>
    public void addItemNum(int itemID)
    {
        bool isFree = false;
        // itemID is the board index and the row id in item_shop, not the granted item's id, which
        // is read from item_ID below.
        int price =  item_shop.Instance().getIntById(itemID.ToString(), "out_price");
        if (isFreeFun(itemID))
        {
            isFree = true;
            price = 0;
        }

        AudioMusicManager.PlayEffectByID("UI_button");  
        // DiamondsChange is called before isFree is tested. When the item is free the price is
        // already 0, so it requests a zero change, and the purchase still goes ahead through
        // isFree.
        if (PlayerDataManager.GetInstance().DiamondsChange((int)(-1 * price * VipManage.GetInstance().GetDiamondDiscount())) || isFree)
        {
            transform.Find("buyEffect_" + itemID).GetComponent<ParticleSystem>().Play();
            transform.Find("buyEffect2_" + itemID).GetComponent<ParticleSystem>().Play();

            GameDefine.ObjectInfo curInfo = new GameDefine.ObjectInfo();
            curInfo.objectType = GameDefine.EN_ObjectType.ObjectItem;
            // One purchase grants item_number units of the item_ID item, so a single click can add
            // a whole stack.
            curInfo.objectNum = item_shop.Instance().getIntById(itemID.ToString(), "item_number");
            curInfo.objectId = item_shop.Instance().getIntById(itemID.ToString(), "item_ID");

            AddObjectManager.Instance.AddObjectByObjectInfo(curInfo, 3);
            if (itemID == 1)
            {
                // Each board reports its own guide step (44, 42 and 43 for boards 1–3) and its
                // button path, so the tutorial can advance.
                vp_GlobalEvent<int>.Send("GUIDE_FINISH", 44);               
                vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "itemChooseBoard_1/buy");
                if (!isFree)
                {
                    // The report multiplies by the discount cast to int, so this amount can differ
                    // from the diamonds actually deducted above.
                    DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_szRPG, item_shop.Instance().getIntById("1", "out_price") * (int)VipManage.GetInstance().GetDiamondDiscount(), (long)PlayerDataManager.GetInstance().Diamonds);
                }
            }
            if (itemID == 2)
            {
                vp_GlobalEvent<int>.Send("GUIDE_FINISH", 42);
                vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "itemChooseBoard_2/buy");
                if (!isFree)
                {
                    DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_szGrenda, item_shop.Instance().getIntById("2", "out_price") * (int)VipManage.GetInstance().GetDiamondDiscount(), (long)PlayerDataManager.GetInstance().Diamonds);
                }
            }
            if (itemID == 3)
            {
                vp_GlobalEvent<int>.Send("GUIDE_FINISH", 43);
                vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "itemChooseBoard_3/buy");
                if (!isFree)
                {
                    DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_szCure, item_shop.Instance().getIntById("3", "out_price") * (int)VipManage.GetInstance().GetDiamondDiscount(), (long)PlayerDataManager.GetInstance().Diamonds);
                }
            }
        }
        else
        {    //钻石不足则显示提示框
            DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_MAINDIAMOND;
            PresentModel.m_isDeficiency = true;
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_NormalConfirm, "您的钻石不足，是否进入商城购买?", false ,0);
        }
        // Runs after success and after failure alike, so the prices and the "免费" label update once
        // the guide moves on.
        RefreshPrice();
        RefreshItemNum();
    }
    /// <summary>
    /// 购买战斗内随机buff
    /// </summary>
    public void buyBuff() 
    {
        AudioMusicManager.PlayEffectByID("UI_button");  
        bool isFree = false;
        int price = item_shop.Instance().getIntById("4", "out_price");
        if (isFreeFun(4))
        {
            isFree = true;
            price = 0;
        }
        // Here isFree is tested first, so a free buff never calls DiamondsChange.
        if (isFree || PlayerDataManager.GetInstance().DiamondsChange((int)(-1 * price * VipManage.GetInstance().GetDiamondDiscount())))
        {
            transform.Find("buyEffect_4").GetComponent<ParticleSystem>().Play();
            if (!isFree)
            {
                DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_szBUFF, item_shop.Instance().getIntById("4", "out_price") * (int)VipManage.GetInstance().GetDiamondDiscount(), (long)PlayerDataManager.GetInstance().Diamonds);
            }
            // Counts one buff use toward the daily data, whether the buff was paid for or free.
            SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_useBuff, 1);
            //得到随机地球币内容
            int rand = UnityEngine.Random.Range(1, 104);
            if (rand <= 20)
            {
                m_randBuffType = 601;
            }
            else if (rand <= 40)
            {
                m_randBuffType = 602;
            }
            else if (rand <= 60)
            {
                m_randBuffType = 603;
            }
            else if (rand <= 80)
            {
                m_randBuffType = 604;
            }
            else if (rand <= 100)
            {
                m_randBuffType = 605;
            }
            else if (rand <= 101)
            {
                m_randBuffType = 606;
            }
            else if (rand <= 102)
            {
                m_randBuffType = 607;
            }
            else if (rand <= 103)
            {
                m_randBuffType = 608;
            }
            else if (rand <= 104)
            {
                m_randBuffType = 609;
            }
            ItemUseData curData = new ItemUseData();
            // Buff names, damage bounds and texts come from the ItemUseData row with the rolled
            // id.
            curData.LoadDataById(m_randBuffType.ToString());

            // The float overload of Range includes both bounds. For example, bounds 0.1 and 0.3
            // might roll 0.15.
            m_randBuffValue = UnityEngine.Random.Range(curData.Item_damage_lower, curData.Item_damage_upper);
            // The "D%" placeholder in the name becomes the rounded percentage, so 0.15 turns into
            // "15%".
            m_battleBuffText.text = curData.Item_name.Replace("D%", (m_randBuffValue * 100).ToString("f0") + "%");

            // GameObject.Find searches the whole scene by path, not just this panel, so only one
            // active itemChooseBoard_4 should exist.
            GameObject.Find("itemChooseBoard_4/buffEffect").GetComponent<BufferEffect>().PlayBuffEffect();
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 11);
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "itemChooseBoard_4/buy");
            // Only the prices are refreshed here, because a buff adds no item count.
            RefreshPrice();
        }
        else
        {    //钻石不足则显示提示框
            DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_MAINDIAMOND;
            PresentModel.m_isDeficiency = true;
            // This failure path opens a different popup from the one addItemNum shows when the
            // player lacks diamonds.
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_ABigDiamond,true);
        }
    }
    public void showBuffInterface() 
    {
        vp_GlobalEvent<int>.Send("GUIDE_START", 10);
        // Shows the buff board that Awake located, after starting guide step 10.
        m_battleBuff.SetActive(true);
    }
    /// <summary>
    /// Copies the last rolled buff onto the player data. If no buff was bought, it writes id 0 and
    /// value 0.
    /// </summary>
    public void setPlayerBuffStatus() 
    {
        PlayerDataManager.GetInstance().m_battlebuffID = m_randBuffType;
        PlayerDataManager.GetInstance().m_battlebuffValue = m_randBuffValue;
    }
}

/*
 * Popup for buying extra challenge attempts in golden modes. Refresh must be called with a mode
 * before the buy button is pressed: it stores the mode and picks the title and price texts from
 * the saved purchase count. In E_Golden1 or E_Golden2, buying goes through an SDK purchase whose
 * kind depends on that count. In E_Golden5, buying works through the save data and broadcasts
 * PLAYERDATACHANGE.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class GoldenBuyBoard : MonoBehaviour
{
    private Text needDiamondText;
    private Text buyCountText;
    private Button buyButton;

    private Text m_LittleTitleTextT;
    private Text m_TitleTextT;
    private Button closeButton;

    private ObscuredInt num;
    private EN_MODETYPE curType;
    private GameObject tip;
    private GameObject tip_catDog;

    /// <summary>
    /// Price in diamonds of one E_Golden5 attempt. It is also passed to ShowDiamondGift when the
    /// balance falls short.
    /// </summary>
    private ObscuredInt needDiamond = 1000;
    /// <summary>
    /// Refresh picks these by index: m_bigTag by 0 or 1, and m_smallTag and m_Tag by 0 to 3, with
    /// index 3 used only for E_Golden5.
    /// </summary>
    string[] m_bigTag = new string[2] { "抱歉您今天免费挑战次数已经用完", "抱歉您挑战次数已经用完" };
    string[] m_smallTag = new string[4] { "每日首次购买次数仅需2元", "二次购买需4元", "多次购买需8元", "1000钻石购买一次" };
    string[] m_Tag = new string[4] { "赏金次数购买一", "赏金次数购买二", "赏金次数购买三", "活动购买" };
    private void Awake()
    {
        needDiamondText = transform.Find("Canvas/NeedDiamondText").GetComponent<Text>();
        buyCountText = transform.Find("Canvas/BuyCountText").GetComponent<Text>();
        buyButton = transform.Find("Canvas/BuyButton").GetComponent<Button>();
        closeButton = transform.Find("Canvas/CancelButton").GetComponent<Button>();
        tip = transform.Find("Canvas/TipText").gameObject;
        tip_catDog = transform.Find("Canvas/TipText_CatDog").gameObject;
        m_LittleTitleTextT = transform.Find("Canvas/LittleTitleText").GetComponent(typeof(Text)) as Text;
        m_TitleTextT = transform.Find("Canvas/TitleText").GetComponent(typeof(Text)) as Text;
        // Listeners are added once in Awake rather than per enable, so hiding and showing the
        // popup keeps a single handler per button.
        buyButton.onClick.AddListener(BuyGoldenTimes);
        closeButton.onClick.AddListener(CloseWindow);
    }
    
    public void Refresh(EN_MODETYPE type)
    {
        curType = type;
        num = SaveManager.Instance.LoadGoldenTimesBuyCount(type);
        // E_Golden5 ignores the purchase count and always shows the index 3 texts.
        if (curType == EN_MODETYPE.E_Golden5)
        {
            m_LittleTitleTextT.text  = m_bigTag[0];
            needDiamondText.text = m_smallTag[3];
            m_TitleTextT.text = m_Tag[3];
        }
        else
        {
            // A count of 1 picks index 0, 2 picks index 1, and 3 or more picks index 2. A count
            // below 1 changes no text, so the popup keeps what it showed before.
            if (num == 1)
            {
                m_LittleTitleTextT.text  = m_bigTag[0];
                needDiamondText.text = m_smallTag[0];
                m_TitleTextT.text = m_Tag[0];
            }
            else if (num == 2)
            {
                m_LittleTitleTextT.text  = m_bigTag[1];
                needDiamondText.text = m_smallTag[1];
                m_TitleTextT.text = m_Tag[1];
            }
            else if (num >= 3)
            {
                m_LittleTitleTextT.text  = m_bigTag[1];
                needDiamondText.text = m_smallTag[2];
                m_TitleTextT.text = m_Tag[2];
            }
        }
        
    }

 

    private void BuyGoldenTimes()
    {
        // The popup hides before anything else happens, in every mode.
        gameObject.SetActive(false);

        string _type = string.Empty;
        if (curType == EN_MODETYPE.E_Golden1 || curType == EN_MODETYPE.E_Golden2)
        {
            if (curType == EN_MODETYPE.E_Golden1)
            {
                 DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_golden_1Push;
                  _type = "7";
            }
            else if (curType == EN_MODETYPE.E_Golden2){
                 DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_golden_2Push;
                 _type = "8";
            }

            GoldenStatic.m_curModeType = curType;
            // The count is read again here rather than taken from num. It picks the product in the
            // same 1, 2, 3-or-more steps as Refresh, and a count below 1 starts no purchase.
            ObscuredInt _num = SaveManager.Instance.LoadGoldenTimesBuyCount(curType);
            if (_num == 1)
            {
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_GRATUITYUI;
                BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_GoldNun1,_type , EN_PAYMENT.SDK);
            }
            else if (_num == 2)
            {
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_GRATUITYUI;
                BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_GoldNun2, _type, EN_PAYMENT.SDK);
            }
            else if (_num >= 3)
            {
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_GRATUITYUI;
                BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_GoldNun3,_type , EN_PAYMENT.SDK);
            }
        }
        else if (curType == EN_MODETYPE.E_Golden5)
        {
            // If the balance covers needDiamond, the purchase count rises by one, the attempts are
            // saved as 1, and PLAYERDATACHANGE listeners refresh. Otherwise a diamond gift offer
            // for needDiamond opens. Both paths close the window.
            if (DroneLevelManager.Instance.IsDiamondEnough(needDiamond))
            {
                SaveManager.Instance.SaveGoldenTimesBuyCount(curType, SaveManager.Instance.LoadGoldenTimesBuyCount(curType) + 1);
                SaveManager.Instance.SaveGoldenTimes(curType, 1);
                vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
                
                CloseWindow();
            }
            else{
                PopUiManager.GetInstance().ShowDiamondGift(needDiamond);
                CloseWindow();
            }
        }
        {
           
            DataReportManager.instance.useDiamond(DataReportManager.EN_ITEMBUY.ITEM_CHRISTMAS, -needDiamond, int.Parse(PlayerDataManager.GetInstance().Diamonds.ToString()));
        }
    }

    private void CloseWindow()
    {
        gameObject.SetActive(false);
    }
}

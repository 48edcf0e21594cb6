/*
 * Drives a five-card PVP reward board whose card flips are paid in honor. Awake binds the card
 * slots and buttons by child path. OnEnable resets the counters, wires the buttons and registers
 * global events, and OnDisable removes them again. Board data arrives through UPDATE_CARDBOARD
 * into AddData, and m_flipTimes picks the row of m_cardData that supplies the current prices.
 * Close destroys the board's parent and reports the result. A paid purchase of m_goodType is
 * confirmed with the server before the prices are refreshed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using pvp;

/// <summary>
/// This is the payload of UPDATE_CARDBOARD; CardData needs at least m_flipTimes + 1 rows, because
/// CardBoard indexes it by that counter.
/// </summary>
public class CardBoardData
{
    public BaseBoardData PvpData;
    public List<Flop> CardData;
    public int Cost;
    public int Rating;
}

public class CardBoard : MonoBehaviour
{
    #region
    //成员变量
    public int m_flipTimes;
    /// <summary>
    /// This is the price shown on the all-open button; it is compared with current honor to colour
    /// that text.
    /// </summary>
    public int m_allCost;
    /// <summary>
    /// JustFlip adds to this honor total and Close reports it, except that Close sends -1 instead
    /// while m_flipTimes is still 0.
    /// </summary>
    public int m_flipCost;
    /// <summary>
    /// While this is true, RefreshCards and RefreshCardsColor leave the prices of unflipped cards
    /// alone; Reset clears it.
    /// </summary>
    public bool m_allFlip;
    public BuyManager.EN_KindType m_goodType;

    private Text m_allCostText;
    private BaseBoardData m_data;
    public List<Flop> m_cardData;
    private CardItem[] m_cards;
    public Button m_allButton;
    public Button m_directQuitButton;
    public Button m_quitButton;

    private Image m_ratingImage;
    #endregion

    /// <summary>
    /// This is sent as cur_buy_num and saved with the unsent order in SMSPaySuccess.
    /// </summary>
    public uint m_curInfoBuyNum;
    #region 
    public List<BuyManager.EN_KindType> m_popList;
    public int m_popIndex;
    #endregion
    /// <summary>
    /// Every path looked up here must exist under this object; Find returns null for a missing
    /// child, and the GetComponent call on it then throws.
    /// </summary>
    void Awake()
    {
        m_allCostText = transform.Find("AllOpenButton/AllCostText").GetComponent<Text>();
        m_allButton = transform.Find("AllOpenButton").GetComponent<Button>();
        m_directQuitButton = transform.Find("DirectQuitButton").GetComponent<Button>();
        m_quitButton = transform.Find("QuitButton").GetComponent<Button>();
        m_ratingImage = transform.Find("Image/RatingImage").GetComponent<Image>();
        m_data = new BaseBoardData();
        m_cardData = new List<Flop>();
        // There are five slots, CardItem1 to CardItem5, matching the limit of 5 flips checked in
        // RefreshAllCost.
        m_cards = new CardItem[5];
        for (int i = 0; i < m_cards.Length; i++)
        {
            m_cards[i] = transform.Find("CardPanel/CardItem" + (i + 1)).GetComponent<CardItem>();
        }
        m_popList = new List<BuyManager.EN_KindType>();
        m_popList.Add(BuyManager.EN_KindType.e_HonorBig);
        m_popList.Add(BuyManager.EN_KindType.e_FightGift);
        m_popList.Add(BuyManager.EN_KindType.e_GrowUpGift);
    }

    void OnEnable()
    {
        m_flipTimes = 0;
        m_allCost = 0;
        m_flipCost = 0;
        m_allFlip = false;
        // Listeners are added on each enable and all removed on disable, so repeated enable and
        // disable cycles do not stack duplicate handlers.
        m_allButton.onClick.AddListener(AllFlip);
        m_directQuitButton.onClick.AddListener(Close);
        m_quitButton.onClick.AddListener(Close);
        vp_GlobalEvent<CardBoardData>.Register(EventName.UPDATE_CARDBOARD, AddData);
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, RefreshCardsColor);
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnSdkCallBack);
        // All three buttons start non-interactable and the quit button starts hidden.
        EnableButton(false);
        m_quitButton.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        // RemoveAllListeners clears every runtime listener on these buttons, not only the ones
        // OnEnable added.
        m_allButton.onClick.RemoveAllListeners();
        m_directQuitButton.onClick.RemoveAllListeners();
        m_quitButton.onClick.RemoveAllListeners();
        vp_GlobalEvent<CardBoardData>.Unregister(EventName.UPDATE_CARDBOARD, AddData);
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, RefreshCardsColor);
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnSdkCallBack);
    }

    void AllFlip()
    {
        // Only the first unflipped card uploads its data; m_allFlip marks the rest of the flow as
        // an all-open.
        m_allFlip = true;
        for (int i = 0; i < m_cards.Length; i++)
        {
            if (!m_cards[i].m_flipped)
            {
                m_cards[i].UploadCardData();
                break;
            }
        }
    }

    public void JustFlip()
    {
        // This adds the current row's all-open price: with cost_all 120 and 30 already spent,
        // m_flipCost becomes 150.
        m_flipCost += m_cardData[m_flipTimes].cost_all;
        // Every card still face down is flipped, and afterwards only the quit button stays
        // visible.
        for (int i = 0; i < m_cards.Length; i++)
        {
            if (!m_cards[i].m_flipped)
            {
                m_cards[i].FlipCard();
            }
        }
        m_allButton.gameObject.SetActive(false);
        m_directQuitButton.gameObject.SetActive(false);
        m_quitButton.gameObject.SetActive(true);
    }

    void Close()
    {
        if (m_flipTimes == 0)
        {
            m_flipCost = -1;
        }
        // Unity's Destroy takes effect at the end of the frame, so the event and push below still
        // run with this component's data.
        Destroy(transform.parent.gameObject);
        vp_GlobalEvent<BaseBoardData, int>.Send(EventName.UPDATE_PVP_SUECCESS_HONOR, m_data, m_flipCost);
        PushManager.Instance.PushPoint("pvpagainst_successPush", SaveManager.Instance.LoadEnterPVPCount().ToString(), true);//PVP快被挑战了，提示推送
    }

    public void AddData(CardBoardData _data)
    {
        m_data = _data.PvpData;
        m_cardData = _data.CardData;
        m_allCost = _data.Cost;
        // Cost is written to the text first, but RefreshAllCost then replaces it with the current
        // row's cost_all while fewer than five flips are done. For example, Cost 100 with row 0
        // cost_all 80 ends with 80 shown.
        m_allCostText.text = m_allCost.ToString();
        RefreshRating(_data.Rating);
        RefreshAllCost();
    }

    /// <summary>
    /// This replaces the row list only; the displayed prices change on the next refresh.
    /// </summary>
    public void AddData(List<Flop> _cardData)
    {
        m_cardData = _cardData;
    }

    /// <summary>
    /// Free status is cleared on every unflipped card, and prices come from the current row's cost
    /// only outside all-open mode.
    /// </summary>
    public void RefreshCards()
    {
        for (int i = 0; i < m_cards.Length; i++)
        {
            if (!m_cards[i].m_flipped)
            {
                if (m_cards[i].m_isFree)
                {
                    m_cards[i].m_isFree = false;
                }
                if (!m_allFlip)
                {
                    m_cards[i].RefreshInterface(m_cardData[m_flipTimes].cost);
                }
            }
        }
    }

    /// <summary>
    /// This runs on PLAYERDATACHANGE so price colours follow current honor. The all-open text turns
    /// red when honor is below m_allCost, for example 50 honor against a cost of 80.
    /// </summary>
    private void RefreshCardsColor()
    {
        for (int i = 0; i < m_cards.Length; i++)
        {
            if (!m_cards[i].m_flipped)
            {
                if (!m_allFlip)
                {
                    m_cards[i].RefreshColor(m_cardData[m_flipTimes].cost);
                }
            }
        }
        if (CurrencyManager.Instance.Honor < m_allCost)//荣誉不足变红
        {
            m_allCostText.color = new Color(255, 0, 0);
        }
        else
        {
            m_allCostText.color = new Color(0, 0, 0);
        }
    }

    public void RefreshAllCost()
    {
        // Five or more flips means every card is open, so only the quit button remains.
        if (m_flipTimes >= 5)
        {
            m_allButton.gameObject.SetActive(false);
            m_directQuitButton.gameObject.SetActive(false);
            m_quitButton.gameObject.SetActive(true);
        }
        else
        {
            m_allCost = m_cardData[m_flipTimes].cost_all;
            m_allCostText.text = m_allCost.ToString();
            if (CurrencyManager.Instance.Honor < m_allCost)
            {
                m_allCostText.color = new Color(255, 0, 0);
            }
            else
            {
                m_allCostText.color = new Color(0, 0, 0);
            }
        }

    }

    public void RefreshButton(bool _state)
    {
        for (int i = 0; i < m_cards.Length; i++)
        {
            if (!m_cards[i].m_flipped)
            {
                m_cards[i].m_button.interactable = _state;
            }
        }
    }

    public void EnableButton(bool _state)
    {
        m_directQuitButton.interactable = _state;
        m_allButton.interactable = _state;
        m_quitButton.interactable = _state;
    }

    public void Reset()
    {
        m_allFlip = false;
        m_cardData[m_flipTimes].open_all = 0;
    }

    private void RefreshRating(int _rating)
    {
        // Ratings 1 to 5 map to the S, A, B, C and D sprites; any other value keeps the previous
        // sprite.
        switch (_rating)
        {
            case 1:
                m_ratingImage.sprite = IconManager.Instance.GetSpriteByImgName("CardUI/Ratings_S");
                break;
            case 2:
                m_ratingImage.sprite = IconManager.Instance.GetSpriteByImgName("CardUI/Ratings_A");
                break;
            case 3:
                m_ratingImage.sprite = IconManager.Instance.GetSpriteByImgName("CardUI/Ratings_B");
                break;
            case 4:
                m_ratingImage.sprite = IconManager.Instance.GetSpriteByImgName("CardUI/Ratings_C");
                break;
            case 5:
                m_ratingImage.sprite = IconManager.Instance.GetSpriteByImgName("CardUI/Ratings_D");
                break;
        }
    }

    private void OnSdkCallBack(BuyManager.EN_KindType arg1, EN_PAYSTATE arg2)
    {
        // Only a successful payment for this board's m_goodType leads to server confirmation;
        // other goods and failed payments are ignored.
        if (arg2 == EN_PAYSTATE.SUCCESS)
        {
            if (arg1 == m_goodType)
            {
                SMSPaySuccess();
            }
        }
    }

    private void SMSPaySuccess()
    {
        uint buycmd = (uint)pvp.CMD_PVP_ID.CMD_PVP_BUY_SOMETHING;
        pvp.RMBPaySuccessReq req = new pvp.RMBPaySuccessReq();
        req.packge_info = new pvp.PackgeInfo();
        req.packge_info.packge_ID = (uint)m_goodType;
        req.packge_info.packge_num = 1;
        req.packge_info.cur_buy_num = m_curInfoBuyNum;
        // money_type is read from the unit column of the goods row keyed by the good's numeric id.
        req.packge_info.money_type = (uint)goods.Instance().getIntById(((int)m_goodType).ToString(), "unit");

        req.statistics_info = new pvp.RMBStatisticsInfo();
        req.statistics_info.etatistics_uid = FunctionSwitch.UID;
        req.statistics_info.pay_platform_type = (string)GlobalData.PayPlatform;
        req.statistics_info.total_money = (uint)SaveManager.Instance.LoadCostMoney();
        req.statistics_info.cur_money = (uint)(float)SaveManager.Instance.LoadHonorCostMoney();
        // The order is saved locally before the request, and OnSMSPaySuccess deletes it only after
        // the server confirms, so a failed request leaves the order stored.
        SaveManager.Instance.SaveUnUploadOrder(req.packge_info.packge_ID, req.packge_info.cur_buy_num);
        HttpUtility.Instance.HttpRequest(3, false, true, buycmd, req, OnSMSPaySuccess);
    }

    private void OnSMSPaySuccess(uint cmd, byte[] content)//购买成功
    {
        pvp.RMBPaySuccessRes res = Network.PackCodec.Deserialize<pvp.RMBPaySuccessRes>(content);
        // A null response or any non-success status skips granting and leaves the local order in
        // place.
        if (res != null && res.status == (int)E_ERROR_ID.OP_SUCCESSED)
        {
            int nID = goods.Instance().getIntById(((int)m_goodType).ToString(), "net");
            // The good is granted locally only when its net column is positive.
            if (nID > 0)
            {
                BuyManager.GetInstance().AddObject(m_goodType,DataReportManager.EN_ITEMSOURCE.ITEM_SHOP);
            }
            SaveManager.Instance.DeleteLocalOrder();
            // Card prices are refreshed only after at least one flip, while the all-open price is
            // refreshed on every confirmed purchase.
            if (m_flipTimes > 0)
                RefreshCards();
            RefreshAllCost();
        }
    }
}

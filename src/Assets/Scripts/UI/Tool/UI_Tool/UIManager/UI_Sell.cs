/*
 * Drives a sell dialog for one item. UpdateUI loads the item's name, price and icon from the
 * GunDebris table and resets the chosen count. The add, decrease and max buttons change that
 * count, and every change redraws the count and total price through SetSellNum. Sell sends the
 * count to the server, and OnSell credits honor on success, hides the dialog and asks for fresh
 * player state.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISell : MonoBehaviour
{
    Text titleText;

    Text nameText;

    Text haveNumText;

    Text sellNumText;

    Text priceText;

    Image iconImage;

    Image iconBgImage;

    Image unitImage;

    Button addButton; //添加出售个数按钮

    Button mulButton; //减少出售个数按钮

    Button maxButton; //出售最大按钮

    Button sellButton; //出售按钮

    Button closeButton; //关闭按钮
    
    /// <summary>
    /// Owned amount, the upper bound for the chosen count.
    /// </summary>
    int mHaveNumber;
    int mID;
    /// <summary>
    /// Count currently chosen to sell: 1 after UpdateUI, or 0 when nothing is owned. The same value
    /// is sent to the server and used for the honor reward.
    /// </summary>
    int mIntervalNumber = 1;
    float price = 0;  //出售单价

    /// <summary>
    /// Every widget is found by hierarchy path, so moving or renaming a child in the prefab makes
    /// Find return null and the GetComponent call throw. Listeners are added once here, not on each
    /// enable.
    /// </summary>
    void Awake()
    {
        titleText = transform.Find("Panel/TitleBg/Title").GetComponent<Text>();
    
        nameText = transform.Find("Panel/Panel/TextSellName").GetComponent<Text>();

        haveNumText = transform.Find("Panel/Panel/TextItemNum").GetComponent<Text>();

        sellNumText = transform.Find("Panel/Panel/Panel/Image/TextSellNum").GetComponent<Text>();

        priceText = transform.Find("Panel/Panel/Panel/Price/TextItemPrice").GetComponent<Text>();

        iconImage = transform.Find("Panel/Panel/ImageSellQuality/ImageSellItem").GetComponent<Image>();

        iconBgImage = transform.Find("Panel/Panel/ImageSellQuality").GetComponent<Image>();

        unitImage = transform.Find("Panel/Panel/Panel/Price/Image").GetComponent<Image>();

        addButton = transform.Find("Panel/Panel/Panel/Image/ButtonSellAdd").GetComponent<Button>();

        mulButton = transform.Find("Panel/Panel/Panel/Image/ButtonSellDec").GetComponent<Button>();

        maxButton = transform.Find("Panel/Panel/Panel/ButtonSellMax").GetComponent<Button>();

        sellButton = transform.Find("Panel/Panel/ButtonSell").GetComponent<Button>();

        closeButton = transform.Find("Panel/TitleBg/Close").GetComponent<Button>();

        addButton.onClick.AddListener(delegate() { ChangeSellNum(1); });

        mulButton.onClick.AddListener(delegate() { ChangeSellNum(-1); });

        maxButton.onClick.AddListener(delegate()
            {
                // Max sets the count straight to the owned amount, without passing through
                // ChangeSellNum's bounds; with nothing owned that is 0.
                mIntervalNumber = mHaveNumber;
                SetSellNum(mHaveNumber);
            });

        sellButton.onClick.AddListener(Sell);

        closeButton.onClick.AddListener(delegate() { gameObject.SetActive(false); });
    }

    //更新显示
    public void UpdateUI(string title,int id,int haveNum)
    {
        titleText.text = title;
        mHaveNumber = haveNum;
        mID = id;
        mIntervalNumber = 1;
        nameText.text = GunDebris.Instance().getById(mID.ToString(), "name");
        haveNumText.text = mHaveNumber.ToString();
        price = GunDebris.Instance().getFloatById(mID.ToString(), "price");
        iconImage.sprite = IconManager.Instance.GetSpriteByImgName(GunDebris.Instance().getById(mID.ToString(), "pic"));
        iconImage.SetNativeSize();
        // With nothing owned, the count drops to 0 and selling is disabled, so the dialog shows 0
        // and a total of 0.
        if (mHaveNumber <= 0)
        {
            mIntervalNumber = 0;
            sellButton.interactable=false;
        }else
        {
            sellButton.interactable=true;
        }

        SetSellNum(mIntervalNumber);
    }

    void ChangeSellNum(int addNum)
    {
        // Rejects any step that would leave the range 1..mHaveNumber. For example, owning 3 with 3
        // chosen, +1 gives 4 and is ignored; at 1, -1 gives 0 and is ignored.
        if (mIntervalNumber + addNum > mHaveNumber || mIntervalNumber + addNum <= 0)
        {
            return;
        }
        mIntervalNumber = mIntervalNumber + addNum;
        SetSellNum(mIntervalNumber);
    }

    void SetSellNum(int num)
    {
        sellNumText.text = num.ToString();
        // Total is unit price times count, e.g. price 2.5 and count 4 shows 10.
        priceText.text = (price * num).ToString();
    }

    void Sell()
    {
        // Sends the item id and chosen count; the result arrives in OnSell.
        PvpNetManager.Instance.UseDebris(OnSell, mID, 2, mIntervalNumber);
    }

    void OnSell(GlobalData.NetStatus NetStatus)
    {
        if (NetStatus == GlobalData.NetStatus.Successful)
        {
            //添加金币荣誉值
            CurrencyManager.Instance.AddHonor(price * mIntervalNumber,58);
            gameObject.SetActive(false);
            vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
            // Refreshes player state from the server; only the plunder count is taken from the
            // reply.
            GetPlayerInfo();
        }
        else
        {
            PopUiManager.GetInstance().ShowNetError((int)NetStatus);
        }
    }

    void GetPlayerInfo()
    {
        NetUtil.Instance.GetPlayerState(OnGetPlayerInfo);
    }

    private void OnGetPlayerInfo(uint cmd, byte[] content)
    {
        pvp.GetPlayerStateRes msg = Network.PackCodec.Deserialize<pvp.GetPlayerStateRes>(content);
        if (msg != null)
        {
            if (msg.status == 0)
            {
                //初始化玩家数据
                BaseManager.Instance.PlunderNumber = msg.player.rob_max;
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowNetError(msg == null ? -2 : msg.status);
        }
    }
}

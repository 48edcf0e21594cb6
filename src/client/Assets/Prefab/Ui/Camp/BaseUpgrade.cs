/*
 * Drives the upgrade panel for the base's attack and defense energy stones, and also completes
 * paid purchases for that panel. The shared selection BaseManager.Instance.BaseEnergyType decides
 * which stone every method reads, requests and refreshes. RefreshEnergyStone fills the panel from
 * the stone's BaseManager record and the PVP_energy_promote table. Upgrade either opens the honor
 * item shop or sends a level-up request, and OnBaseLevelUp writes the server result back into
 * BaseManager and redraws both this panel and its parent. A successful SDK payment event leads to
 * SMSPaySuccess and then OnSMSPaySuccess, which use curPayInfo and curBuyNum.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseUpgrade : MonoBehaviour 
{
    #region 界面字段
    private Text m_itemNameText;
    private Text m_itemLvText;
    private Text m_itemCurInfoText;
    private Text m_itemNextInfoText;
    private Text m_materialNumText;
    private Text m_materialNameText;
    private Image m_materialImage;
    private Image m_materialImageBG;
    private Button m_upgradeButton;
    private Button m_closeButton;
    private GameObject m_max;
    private GameObject m_text;
    private GameObject m_materialObj;
    private GameObject m_attackImageObj;
    private GameObject m_defenseImageObj;
    #endregion

    /// <summary>
    /// Parent UI found in Awake; it receives the close, back-to-main and post-upgrade refresh
    /// calls.
    /// </summary>
    public BaseUI m_root;
    /// <summary>
    /// Product being bought; OnSdkCallBack matches incoming payment events against its kindId, and
    /// the server request copies its id and currency unit.
    /// </summary>
    private BuyManager.KindsInfo curPayInfo;
    /// <summary>
    /// Purchase count sent with the payment report; it is overwritten by the server's count in
    /// OnPushPoint and OnSMSPaySuccess.
    /// </summary>
    private uint curBuyNum;

    public void Awake()
    {
        m_itemNameText = transform.Find("ItemImage/Name").GetComponent<Text>();
        m_itemLvText = transform.Find("ItemImage/Level").GetComponent<Text>();
        m_itemCurInfoText = transform.Find("CurText").GetComponent<Text>();
        m_itemNextInfoText = transform.Find("NextText").GetComponent<Text>();

        m_materialNumText = transform.Find("MaterialImage/Num").GetComponent<Text>();
        m_materialNameText = transform.Find("MaterialImage/Name").GetComponent<Text>();
        m_materialImage = transform.Find("MaterialImage/Image").GetComponent<Image>();
        m_materialImageBG = transform.Find("MaterialImage").GetComponent<Image>();

        m_upgradeButton = transform.Find("UpgradeButton").GetComponent<Button>();

        m_closeButton = transform.Find("CloseButton").GetComponent<Button>();

        m_max = transform.Find("MaxImage").gameObject;
        m_text = transform.Find("Text").gameObject;
        m_materialObj = transform.Find("MaterialImage").gameObject;

        m_attackImageObj = transform.Find("ItemImage/AttckImage").gameObject;
        m_defenseImageObj = transform.Find("ItemImage/DefenseImage").gameObject;

        // The panel must sit two levels below the BaseUI object, or m_root stays null and closing
        // or refreshing fails.
        m_root = transform.parent.parent.GetComponent<BaseUI>();
        // Each time the panel loads, the shared selection is reset to the attack stone, so later
        // calls start from attack until another part sets the type.
        BaseManager.Instance.BaseEnergyType = BaseManager.EnergyType.AttackEnergy;
    }

    private void OnEnable()
    {
        m_max.SetActive(false);
        // Listeners are added on every enable and removed in OnDisable. This keeps each click from
        // firing more than once after the panel is shown again.
        m_upgradeButton.onClick.AddListener(Upgrade);
        m_closeButton.onClick.AddListener(() =>
        {
            m_root.CloseUpgradePanel();
        });
        // The payment event is registered only while the panel is enabled, so purchases made while
        // it is hidden are not handled here.
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnSdkCallBack);
    }

    /// <summary>
    ///　隐藏后处理
    /// </summary>
    private void OnDisable()
    {
        // RemoveAllListeners is used because the close handler is an anonymous lambda that cannot
        // be removed one by one.
        m_upgradeButton.onClick.RemoveAllListeners();
        m_closeButton.onClick.RemoveAllListeners();
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnSdkCallBack);
    }

    /// <summary>
    /// 刷新能量石数据
    /// </summary>
    /// <param name="_type"></param>
    public void RefreshEnergyStone(BaseManager.EnergyType _type)
    {
        // For the two handled types, this placeholder is replaced by the matching BaseManager
        // record.
        BaseEnergyData energyData = new BaseEnergyData();
        switch (_type)
        {
            case BaseManager.EnergyType.AttackEnergy:
                energyData = BaseManager.Instance.AttackEnergy;
                m_itemNameText.text = "进攻能量器";
                m_attackImageObj.SetActive(true);
                m_defenseImageObj.SetActive(false);
                break;
            case BaseManager.EnergyType.DefenseEnergy:
                energyData = BaseManager.Instance.DefenseEnergy;
                m_itemNameText.text = "防御能量器";
                m_attackImageObj.SetActive(false);
                m_defenseImageObj.SetActive(true);
                break;
        }

        m_itemLvText.text = string.Format("等级.{0}", PVP_energy_promote.Instance().getIntById(energyData.EnergyID, "energy_level"));
        m_itemCurInfoText.text = "当前：" + PVP_energy_promote.Instance().getById(energyData.EnergyID,"describe");
        // The next level is the row whose id is the current EnergyID plus one as an integer; for
        // example, "1005" looks up "1006". A description of "-1" is shown as no next level.
        if (PVP_energy_promote.Instance().getById((int.Parse(energyData.EnergyID) + 1).ToString(), "describe") == "-1")
        {
            m_itemNextInfoText.text = "下一级：无";
        }
        else
        {
            m_itemNextInfoText.text = "下一级：" + PVP_energy_promote.Instance().getById((int.Parse(energyData.EnergyID) + 1).ToString(), "describe");
        }
        int itemID = PVP_energy_promote.Instance().getIntById(energyData.EnergyID, "cost_id");
        if(itemID ==-1)  //-1表示最高级
        {
            // At max level the max marker replaces the cost text, the material and the button, so
            // Upgrade cannot be clicked.
            m_max.SetActive(true);
            m_text.SetActive(false);
            m_materialObj.SetActive(false);
            m_upgradeButton.gameObject.SetActive(false);
        }
        else
        {
            m_max.SetActive(false);
            m_text.SetActive(true);
            m_materialObj.SetActive(true);
            m_upgradeButton.gameObject.SetActive(true);

            // Shows owned over required; for example, 3 owned and 5 needed shows "3/5" in red,
            // while 5/5 or more shows in green.
            m_materialNumText.text = string.Format("{0}/{1}", energyData.MaterialNum, energyData.CostNum);
            if (energyData.MaterialNum < energyData.CostNum)
            {
                m_materialNumText.color = new Color(255,0,0);
            }
            else
            {
                m_materialNumText.color = new Color(30 / 255f, 1f, 0);
            }
            m_materialNameText.text = items.Instance().getById(itemID.ToString(), "items_name");

            // The background frame is chosen by material type and id, and the inner icon by
            // material id alone.
            m_materialImageBG.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId((GameDefine.EN_ObjectType)energyData.MaterialType, energyData.MaterialID);
            m_materialImage.sprite = IconManager.Instance.GetSpriteOfItemByItemId(energyData.MaterialID);
        }
    }

    /// <summary>
    /// 付款回调
    /// </summary>
    /// <param name="goodKind">道具表Id</param>
    /// <param name="payState"></param>
    private void OnSdkCallBack(BuyManager.EN_KindType goodKind, EN_PAYSTATE payState)
    {
        // Ignores failed payments and any success for a product other than curPayInfo, which must
        // already be set by OnPushPoint.
        if (payState == EN_PAYSTATE.EN_PAYSTATE_SUCCESS && goodKind == curPayInfo.kindId)
        {
            SMSPaySuccess();
        }
    }

    private void SMSPaySuccess()
    {
        uint CMDID = (uint)pvp.CS_PROTO_TYPE.CS_PROTO_RMB_PAY_SUCCESS;
        pvp.RMBPaySuccessReq cs = new pvp.RMBPaySuccessReq();
        cs.packge_info = new pvp.PackgeInfo();
        cs.packge_info.packge_ID = (uint)curPayInfo.kindId;
        cs.packge_info.packge_num = 1;
        cs.packge_info.cur_buy_num = curBuyNum;
        cs.packge_info.money_type = (uint)curPayInfo.goodUnit;
        cs.statistics_info = new pvp.RMBStatisticsInfo();
        cs.statistics_info.pay_platform_type = GlobalData.PayPlatform;
        cs.statistics_info.etatistics_uid = FunctionSwitch.UID;
        // Both cumulative spend totals are read from local saves and cast to uint for the
        // statistics block.
        cs.statistics_info.total_money = (uint)SaveManager.Instance.LoadCostMoney();
        cs.statistics_info.cur_money = (uint)SaveManager.Instance.LoadHonorCostMoney();
        // The order is saved locally before the request and deleted only when the server returns
        // status 0. An unanswered purchase therefore stays on record.
        SaveManager.Instance.SaveUnUploadOrder(cs.packge_info.packge_ID, cs.packge_info.cur_buy_num);
        HttpUtility.Instance.HttpRequest(3, false, true, CMDID, cs, OnSMSPaySuccess);
    }

    void OnSMSPaySuccess(uint cmd, byte[] content)
    {
        pvp.RMBPaySuccessRes res = Network.PackCodec.Deserialize<pvp.RMBPaySuccessRes>(content);
        if (res != null)
        {
            if (res.status == 0)
            {
                // The server's purchase count replaces the local one.
                curBuyNum = res.packge_info.cur_buy_num;
                int type = goods.Instance().getIntById(((int)curPayInfo.kindId).ToString(), "net");
                // Only goods whose table column "net" is above zero are granted on the client
                // through BuyManager, tagged as coming from the base.
                if(type > 0)
                {
                    BuyManager.GetInstance().AddObject(curPayInfo.kindId, DataReportManager.EN_ITEMSOURCE.ITEM_BASE);
                }
                SaveManager.Instance.DeleteLocalOrder();
                // Redraws the selected stone so the new material count and colour show.
                RefreshEnergyStone(BaseManager.Instance.BaseEnergyType);
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowNetError(res == null ? (int)pvp.ERROR_CODE.ERR_PRC_DECODE : res.status);
            m_root.OnBackMain();
        }
    }

    /// <summary>
    /// 升级按钮响应
    /// </summary>
    void Upgrade()
    {
        // Despite the names, these hold the stone's MaterialNum and CostNum.
        int honor = 0;
        int needHonor = 0;
        switch (BaseManager.Instance.BaseEnergyType)
        {
            case BaseManager.EnergyType.AttackEnergy:
                honor = BaseManager.Instance.AttackEnergy.MaterialNum;
                needHonor = BaseManager.Instance.AttackEnergy.CostNum;
                break;
            case BaseManager.EnergyType.DefenseEnergy:
                honor = BaseManager.Instance.DefenseEnergy.MaterialNum;
                needHonor = BaseManager.Instance.DefenseEnergy.CostNum;
                break;
        }

        // With too little material the honor item shop opens with its flag set; otherwise the
        // level-up request is sent, and the server checks the amount again.
        if (honor < needHonor)
        {
            GlobalData.OpenHonorItem = true;
            MainFunc.GotoNewShop(GameDefine.ShopType.HonorItemShop);
        }
        else
        {
            BaseLevelUp();
        }


    }

    void OnPushPoint(uint cmd,byte[] content)
    {
        pvp.QueryPackgeBuyNumRes res = Network.PackCodec.Deserialize<pvp.QueryPackgeBuyNumRes>(content);
        if (res != null)
        {
            if (res.status == 0)
            {
                // Only the first package entry is used; its id selects curPayInfo and its count
                // becomes curBuyNum.
                curPayInfo = BuyManager.GetInstance().GetKindsById((BuyManager.EN_KindType)res.packge_info_list[0].packge_ID);
                curBuyNum = res.packge_info_list[0].cur_buy_num;
                // At or above the product's buy limit a limit dialog is shown; below it the
                // material purchase popup opens.
                if (res.packge_info_list[0].cur_buy_num >= (int)curPayInfo.buyLimit)
                {
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "已经超出购买上限", false, 0);
                }
                else
                {
                    PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_BaseMater, true);
                }

            }
        }
        else
        {
            PopUiManager.GetInstance().ShowNetError(res == null ? (int)pvp.ERROR_CODE.ERR_PRC_DECODE : res.status);
        }
    }

    void BaseLevelUp()
    {
        uint CMDID = (uint)pvp.CS_PROTO_TYPE.CS_PROTO_BASE_LEVEL_UP;
        pvp.BaseLevelUpReq cs = new pvp.BaseLevelUpReq();
        // Maps the selected stone to the protocol's stone id; the server upgrades the stone it
        // names.
        switch (BaseManager.Instance.BaseEnergyType)
        {
            case BaseManager.EnergyType.AttackEnergy:
                cs.energy_stone_id = (int)pvp.STONE_ID.STONE_ID_ATK;
                break;
            case BaseManager.EnergyType.DefenseEnergy:
                cs.energy_stone_id = (int)pvp.STONE_ID.STONE_ID_DEF;
                break;
        }
        HttpUtility.Instance.HttpRequest(3, false, false, CMDID, cs, OnBaseLevelUp);

    }

    void OnBaseLevelUp(uint _cmd, byte[] _content)
    {
        pvp.CSBaseLevelUpRes res = Network.PackCodec.Deserialize<pvp.CSBaseLevelUpRes>(_content);
        if (res != null && res.status == (int)pvp.ERROR_CODE.ERR_OK)
        {
            // Reports the base level, derived from total exp, together with the level of the first
            // stone in the list.
            DataReportManager.instance.BaseDevelopment(PVP_PublicMethod.GetBaseLevel((int)res.base_info.exp), res.base_info.stone_list[0].level);
            switch (BaseManager.Instance.BaseEnergyType)
            {
                case BaseManager.EnergyType.AttackEnergy:
                    // Attack reads stone_list index 0 and defense index 1, so the response is
                    // expected to list the stones in that order.
                    BaseManager.Instance.AttackEnergy.UpgradeRefresh(res.base_info.stone_list[0],res.base_info.stone_cost_list);
                    break;
                case BaseManager.EnergyType.DefenseEnergy:
                    BaseManager.Instance.DefenseEnergy.UpgradeRefresh(res.base_info.stone_list[1], res.base_info.stone_cost_list);
                    break;
            }
            // BaseManager is updated first, and this panel and then the parent are redrawn from
            // it.
            RefreshEnergyStone(BaseManager.Instance.BaseEnergyType);
            m_root.UpgradeRefresh();

        }
        else if(res != null && res.status == (int)pvp.ERROR_CODE.ERR_BADGE_NOT_ENOUGH)
        {
            // The server's not-enough-material status gets its own dialog; a null response or any
            // other status goes to the generic network error popup.
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "材料不足！", false, 0);
        }
        else
        {
            PopUiManager.GetInstance().ShowNetError(res == null ? (int)pvp.ERROR_CODE.ERR_PRC_DECODE : res.status);
        }
    }
}

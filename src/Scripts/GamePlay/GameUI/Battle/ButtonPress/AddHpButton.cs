/*
 * Drives a battle HUD button for healing item 403: it shows the owned count plus a "+n" count of
 * temporary items, asks for a heal on click, and runs a 3-second cooldown with a draining fill
 * image. Global events link the steps: a click sends SKILLADDHP, and the item is only consumed
 * when UIADDHP arrives and UIAddHp runs, spending temporary items before inventory ones. Handlers
 * registered in Awake are removed in OnDestroy. When SetButtonStatus(false) hides it, the button
 * turns transparent and ignores clicks and effect toggles. With no items, outside robot mode, a
 * click opens the item purchase popup instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine.UI;

public class AddHpButton : MonoBehaviour,IPointerClickHandler
{
    /// <summary>
    /// True from a consumption in UIAddHp until CoolingEnding runs 3 seconds later; while true,
    /// clicks do nothing.
    /// </summary>
    private bool m_isCoolingTime=false;
    private ObscuredFloat m_updateTime;
    private ObscuredInt m_itemNum;
    /// <summary>
    /// Temporary items added through ADDTEMPCURE, kept apart from the inventory count and spent
    /// first.
    /// </summary>
    private ObscuredInt m_itemTempNum = 0;
    /// <summary>
    /// Set only through SetButtonStatus; while false, clicks and ShowHPEffect are ignored.
    /// </summary>
    private bool m_isShowButton = true;
    private Image m_coolingProgress;
    private Text m_tempText;
    /// <summary>
    /// 临时医疗包效果
    /// </summary>
    private GameObject m_tempEffect;
    /// <summary>
    /// 使用医疗包效果
    /// </summary>
    private Transform m_HpEffect;
    // Use this for initialization

    void Awake()
    {
        // Registration comes before the item_4 deactivation below, so the hidden item_4 copy still
        // gets UIHPEFEECT and can show itself.
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, updateItemNum);
        vp_GlobalEvent.Register(EventName.UIADDHP, UIAddHp);
        vp_GlobalEvent<bool>.Register(EventName.UIHPEFEECT, ShowHPEffect);
        vp_GlobalEvent<int>.Register(EventName.ADDTEMPCURE, AddTempItem);
        m_HpEffect = transform.FindChild("ef_yiliaobaotishi_item_3");
        m_coolingProgress = transform.Find("item3_progress").GetComponent<Image>();
        m_tempText = transform.Find("TempText").GetComponent<Text>();
        m_tempEffect = transform.Find("ef_daojushiqu").gameObject;

        m_HpEffect.gameObject.SetActive(false);
        if (this.gameObject.name.Equals("item_4"))
        {
            this.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, updateItemNum);
        vp_GlobalEvent.Unregister(EventName.UIADDHP, UIAddHp);
        vp_GlobalEvent<bool>.Unregister(EventName.UIHPEFEECT, ShowHPEffect);
        vp_GlobalEvent<int>.Unregister(EventName.ADDTEMPCURE, AddTempItem);
    }

    /// <summary>
    /// 添加临时药品
    /// </summary>
    /// <param name="itemID"></param>
    private void AddTempItem(int itemID)
    {
        // Only id 403 adds a temporary item; any other id just refreshes the labels.
        if (itemID == 403)
        {
            m_itemTempNum += 1;
            m_tempEffect.SetActive(true);
            TimerUtil.In(1f, delegate() { m_tempEffect.SetActive(false); });
        }
        refreshItemNum();
    }

    void Start()
    {
        m_isCoolingTime = false;
        m_updateTime = 0;

        // Under battle buff 609 the count is set to 999 instead of being read from the inventory.
        if (PlayerDataManager.GetInstance().m_battlebuffID == 609)
        {
            m_itemNum = 999;
        }
        else
        {
            m_itemNum = ItemManager.instance.getItemNumById(403);
        }
        refreshItemNum();
        if (ButtonUnblock.Instance().GetIsShow("item_3"))
        {
            SetButtonStatus(true);
        }
        else
        {
            SetButtonStatus(false);
        }

    }

    private void ShowHPEffect(bool _show)
    {
        if (!m_isShowButton) { }
        else
        {
            if (this.gameObject.name.Equals("item_4"))
            {
                this.gameObject.SetActive(_show);
            }
            m_HpEffect.gameObject.SetActive(_show);
        }
    }

    private void minItemNum(ObscuredInt itemID)
    {
        // A temporary item is spent first and the method returns, leaving the inventory and
        // m_itemNum untouched.
        if (itemID == 403&&m_itemTempNum>0)
        {
            m_itemTempNum--;
            refreshItemNum();
            return;
        }


        {
            // The inventory is charged only when it holds one: a -1 item entry is submitted with
            // source code 16 and the daily use counter rises by 1.
            if (ItemManager.instance.getItemNumById(itemID) > 0)
            {
                GameDefine.ObjectInfo tempObj = new GameDefine.ObjectInfo();
                tempObj.objectType = GameDefine.EN_ObjectType.ObjectItem;
                tempObj.objectNum = -1;
                tempObj.objectId = itemID;
                AddObjectManager.Instance.AddObjectByObjectInfo(tempObj, 16);

                SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_useItem, 1);
            }
        }

        // The local count drops on every non-temporary use, including under the buff: 999 becomes
        // 998.
        m_itemNum--;

        refreshItemNum();
    }
    /// <summary>
    /// 数量刷新
    /// </summary>
    private void refreshItemNum()
    {
        transform.Find("Text").GetComponent<Text>().text = m_itemNum.ToString();
        m_tempText.text = "+" + m_itemTempNum.ToString();
        // The "+n" label appears only when at least one temporary item exists.
        m_tempText.gameObject.SetActive(m_itemTempNum >= 1);
    }

    private void updateItemNum(){
        // Player data changes re-read the inventory count of 403 into m_itemNum.
        m_itemNum = ItemManager.instance.getItemNumById(403);
        transform.Find("Text").GetComponent<Text>().text = m_itemNum.ToString();
        m_tempText.text = "+" + m_itemTempNum.ToString();
        m_tempText.gameObject.SetActive(m_itemTempNum >= 1);
    }
    // Update is called once per frame
    void Update()
    {
        if (m_isCoolingTime)
        {
            coolingProgressAction();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if(!gameObject.activeInHierarchy)
        {
            return;
        }
        if (m_isShowButton)
        {
        }

        // Temporary items count too: with m_itemNum 0 and m_itemTempNum 1 the sum is 1, so the
        // heal request is sent.
        if (!m_isCoolingTime && m_itemNum + m_itemTempNum > 0 && m_isShowButton)
        {
            vp_GlobalEvent.Send(EventName.SKILLADDHP);//使用医疗包
        }
        else if (!m_isCoolingTime && m_isShowButton && !(bool)GlobalLevelData.Instance.IsRobotMode())
        {
            DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_FIGHT;
            //调用数数上报弹出页面
            DataReportManager.instance.DataEyeForView(BuyManager.EN_KindType.e_ItemPre, 16);

            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Item, true);
        }
    }

    private void UIAddHp()
    {
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "item_3");//简易医疗包
        minItemNum(403);

        GameStatistics.addHpItemCount(1);
        
        // Cooldown starts full; Update drains the fill and the Invoke clears the flag after 3
        // seconds.
        m_isCoolingTime = true;
        m_updateTime = 0;
        m_coolingProgress.fillAmount = 1;
        Invoke("CoolingEnding", 3f);
    }

    /// <summary>
    /// 进度条控制
    /// </summary>
    private void coolingProgressAction()
    {
        m_updateTime += Time.deltaTime;

        // Lerp clamps its factor, so at 1.5 s the fill is 0.5 and from 3 s on it stays 0.
        float _Re_speed = Mathf.Lerp(1, 0, m_updateTime / (float)(3));//设置进度条

        m_coolingProgress.fillAmount = _Re_speed;
    }

    public void CoolingEnding()
    {
        m_isCoolingTime = false;
    }


    /// <summary>
    /// 设置按钮状态
    /// </summary>
    /// <param name="buttonStatus"></param>
    public void SetButtonStatus(bool buttonStatus)
    {
        m_isShowButton = buttonStatus;
        Color _showColor;

        if (m_isShowButton)
        {
            _showColor = new Color(1, 1, 1, 1);
        }
        else
        {
            _showColor = new Color(1, 1, 1, 0);
        }
        // Alpha 0 hides the button but keeps it active, so clicks still arrive and m_isShowButton
        // is what makes them be ignored.
        GetComponent<Image>().color = _showColor;
        transform.Find("Image").GetComponent<Image>().color = _showColor;
        transform.Find("item3_progress").GetComponent<Image>().color = _showColor;
        transform.Find("Text").GetComponent<Text>().color = _showColor;
    }
}

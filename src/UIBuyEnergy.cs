/*
 * Energy purchase dialog. Awake finds its texts and buttons by child name, and SetInfo fills them
 * and wires Buy and Cancel. Buy asks EnergyMgr to make the purchase: on success it broadcasts
 * PLAYERDATACHANGE and closes; otherwise it flags a shortage, closes and opens the diamond gift
 * popup with the needed amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBuyEnergy : MonoBehaviour
{
    //标题
    private Text m_titleText = null;
    //小标题
    private Text m_littleTitleText = null;
    //需要钻石
    private Text m_needDiamondText = null;
    //已购买次数
    private Text m_buyCountText = null;
    private Text m_tipText = null;
    //购物按钮
    private Button m_buyButton = null;
    //放弃按钮
    private Button m_cancelButton = null;
    void Awake()
    {
        m_titleText = transform.Find("TitleText").GetComponent<Text>();
        m_littleTitleText = transform.Find("LittleTitleText").GetComponent<Text>();
        m_needDiamondText = transform.Find("NeedDiamondText").GetComponent<Text>();
        m_buyCountText = transform.Find("BuyCountText").GetComponent<Text>();
        m_tipText = transform.Find("TipText").GetComponent<Text>();
        m_buyButton = transform.Find("BuyButton").GetComponent<Button>();
        m_cancelButton = transform.Find("CancelButton").GetComponent<Button>();
    }
    /// <summary>
    /// 设置文本信息
    /// </summary>
    public void SetInfo(string title, int addEnergy, int needDiamond, int buyCount, int recoverTime)
    {
        m_titleText.text = title;
        // A rich-text color tag highlights the energy amount inside the question.
        m_littleTitleText.text = string.Format("是否确认购买<color=#28ff00>{0}点</color>行动力,需消耗", addEnergy);
        m_needDiamondText.text = needDiamond.ToString();
        m_buyCountText.text = string.Format("(今日已购买{0}次)", buyCount);
        m_tipText.text = string.Format("小提示：行动力每{0}分钟恢复1点", recoverTime);
        /// 购买按钮监听
        m_buyButton.onClick.AddListener(Buy);
        /// 取消按钮监听
        m_cancelButton.onClick.AddListener(Cancel);
    }
    /// <summary>
    /// 购买行动力
    /// </summary>
    private void Buy()
    {
        if (EnergyMgr.Instance.BuyEnergy())
        {
            vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
            Cancel();
        }
        else
        {
            // The needed amount is read back from the label SetInfo filled, so that label must
            // hold a plain integer for int.Parse.
            PresentModel.m_isDeficiency = true;
            Cancel();
            // Records the popup source for reporting before showing it.
            DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_NOSTRENGTH;
            PopUiManager.GetInstance().ShowDiamondGift(int.Parse(m_needDiamondText.text));
        }
    }
    /// <summary>
    /// 关闭面板
    /// </summary>
    private void Cancel()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        // Destroys the parent object, which removes the whole popup along with this dialog.
        Destroy(transform.parent.gameObject);
    }
    /// <summary>
    /// 取消按钮监听
    /// </summary>
    void OnDestory()
    {
        // Clears the listeners that SetInfo added to both buttons.
        m_buyButton.onClick.RemoveAllListeners();
        m_cancelButton.onClick.RemoveAllListeners();
    }
}

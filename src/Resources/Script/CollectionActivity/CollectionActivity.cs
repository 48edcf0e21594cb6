/*
 * Builds the collection activity panel. Awake finds the widgets and clones the template
 * CollectionItem once for each award in CollectionManager.Instance.AwardCount. OnEnable wires the
 * buttons and subscribes to REFRESH_COLLECTION_ACT, whose pvp.CollectActiveInfo payload
 * RefreshData spreads over the cloned items. OnDisable removes the same listeners, so enabling the
 * panel again does not stack handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using static PopGiftManager;
public class CollectionActivity : MonoBehaviour 
{
    Text m_titleText;            //标题
    
    Text m_timeText;             //活动时间

    Text m_collectText;          //持有金币(勋章)

    Text m_ruleText;             //活动规则

    Button m_ruleButton;        //活动说明按钮
    Button m_ruleCloseButton;   //活动说明关闭按钮
    Button m_closeButton;       //活动关闭

    GameObject m_rulePanel;     //说明面板

    Transform m_awardGrid;
    GameObject m_awardItem;

    List<CollectionItem> m_items = new List<CollectionItem>();

    void Awake () 
	{
        m_titleText = transform.Find("TitleBg/TitleText").GetComponent<Text>();
        m_timeText = transform.Find("TimeText").GetComponent<Text>();
        m_collectText = transform.Find("CollecBG/CollectText").GetComponent<Text>();
        m_ruleText = transform.Find("RulePanel/bg/scrollrect/ruleInfo").GetComponent<Text>();
        m_ruleButton = transform.Find("RuleButton").GetComponent<Button>();
        m_closeButton = transform.Find("CloseButton").GetComponent<Button>();
        m_ruleCloseButton = transform.Find("RulePanel/bg/closeButton").GetComponent<Button>();
        m_rulePanel = transform.Find("RulePanel").gameObject;
        m_awardGrid = transform.Find("AwardScroll/grid");
        // This template child is used only as the clone source; each clone is activated in
        // CreateAwardItems.
        m_awardItem = m_awardGrid.transform.Find("CollectionItem").gameObject;
        CreateAwardItems();
	}

    void OnEnable()
    {
        m_rulePanel.SetActive(false);
        m_ruleButton.onClick.AddListener(()=> { m_rulePanel.SetActive(true); });
        m_ruleCloseButton.onClick.AddListener(() => { m_rulePanel.SetActive(false); });
        // Destroys the parent object, which removes the whole panel rather than just this
        // component.
        m_closeButton.onClick.AddListener(()=> { DestroyImmediate(transform.parent.gameObject); });
        vp_GlobalEvent<pvp.CollectActiveInfo>.Register(EventName.REFRESH_COLLECTION_ACT, RefreshData);
    }

    void OnDisable()
    {
        m_ruleButton.onClick.RemoveAllListeners();
        m_ruleCloseButton.onClick.RemoveAllListeners();
        m_closeButton.onClick.RemoveAllListeners();
        vp_GlobalEvent<pvp.CollectActiveInfo>.Unregister(EventName.REFRESH_COLLECTION_ACT, RefreshData);
    }

    void RefreshData(pvp.CollectActiveInfo _data)
    {
        m_timeText.text = HttpUtility.StrToDateTime(_data.start_time_stamp.ToString()).ToString("yyyy/MM/dd") + " - " + HttpUtility.StrToDateTime(_data.end_time_stamp.ToString()).ToString("yyyy/MM/dd");
        m_ruleText.text = _data.rule;
        // Shows how many of the collection drop item, whose id SaveManager holds, the player owns.
        m_collectText.text = ItemManager.instance.getItemNumById(SaveManager.Instance.GetCollectDropID()).ToString();
        // Sorts the received list in place by ascending reward_level, so item i gets the i-th
        // lowest level.
        _data.reward_info.Sort((pvp.CollectRewardInfo left, pvp.CollectRewardInfo right) =>
        {
            return left.reward_level.CompareTo(right.reward_level);
        });
        // Needs reward_info.Count to be no larger than the number of cloned items; extra entries
        // would index past m_items.
        for (int i = 0; i < _data.reward_info.Count; i++)
        {
            m_items[i].GetData(_data.reward_info[i]);
        }
    }

    void CreateAwardItems()
    {
        for (int i = 0; i < (int)CollectionManager.Instance.AwardCount; i++)
        {
            GameObject item = Instantiate(m_awardItem) as GameObject;
            // Each clone goes under the grid with its scale reset to one after reparenting.
            item.transform.SetParent(m_awardGrid);
            item.transform.localScale = Vector3.one;
            item.SetActive(true);
            m_items.Add(item.transform.GetComponent<CollectionItem>());
        }
    }
}

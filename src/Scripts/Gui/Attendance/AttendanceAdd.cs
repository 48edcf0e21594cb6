/*
 * Builds the cumulative sign-in reward strip: one icon per row of the sign_in_total table, laid
 * out horizontally, plus a detail panel that lists the selected reward's items and shows its claim
 * state. Start finds sibling UI objects by fixed relative paths, creates the icons, shows the
 * stored day count and selects the first unclaimed reward. Progress lives in PlayerPrefs:
 * "attendanceDays" holds the accumulated day count, and "awardStatus_N" is nonzero once reward N
 * has been claimed. GetAward grants the selected reward's items, marks it claimed, rebuilds the
 * panel and plays a rising confirmation text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AttendanceAdd : MonoBehaviour
{
    public GameObject m_awardPrefab;
    private Transform m_addInfoPanel;
    private Text m_addDays;
    private Transform m_checkText;
    /// <summary>
    /// ID of the reward shown in the detail panel, which GetAward and refreshAllAwardStatus act on;
    /// it stays 0 until a reward is selected.
    /// </summary>
    private int m_awardID;
    private GameObject m_getAwardButton;
    private GameObject m_getAwardFinish;
    private GameObject m_getAwardUnFinish;
    /// <summary>
    /// Number of reward rows; reward IDs run from 1 to m_allCount and match the icon names
    /// "addAward_i".
    /// </summary>
    int m_allCount;
    /// <summary>
    /// Width of one icon slot, used both for spacing the icons and for scrolling the strip.
    /// </summary>
    float m_oneHeight;
    void Start()
    {
        m_allCount = sign_in_total.Instance().num();//获得签到累计奖励的总数
        m_oneHeight = 131;
        RectTransform rt = (RectTransform)transform;
        // The strip is sized to three slots, so three icons fit before scrolling is needed; the
        // height is kept.
        rt.sizeDelta = new Vector2(m_oneHeight * 3, rt.sizeDelta.y);
        // These path lookups must run before RefreshDefaultAward, which writes into the panel and
        // indicators; a wrong path leaves a null that fails there.
        m_checkText = transform.parent.parent.parent.parent.Find("checkText");
        m_addDays = transform.parent.parent.Find("addTitle/addText").GetComponent<Text>();
        m_addInfoPanel = transform.parent.parent.Find("addInfoPanel");
        m_getAwardButton = transform.parent.parent.Find("addGetAward/addGetAwardButton").gameObject;
        m_getAwardFinish = transform.parent.parent.Find("addGetAward/addGetAwardFinish").gameObject;
        m_getAwardUnFinish = transform.parent.parent.Find("addGetAward/addGetAwardUnFinish").gameObject;
        CreateAllAward();  //生成累计奖励

        RefreshAddDay();
        RefreshDefaultAward();
    }

    void CreateAllAward()
    {
        for (int i = 1; i <= m_allCount; ++i)
        {
            // Icons sit one slot apart: icon 1 at x 0 and icon 4 at x 393.
            Vector3 addPosi = new Vector3(0 + m_oneHeight * (i - 1), 0, 0);
            GameObject addAward = Instantiate(m_awardPrefab, addPosi, Quaternion.identity) as GameObject;  //生奖励图标
            // Passing false keeps addPosi as the local offset inside the strip.
            addAward.transform.SetParent(transform, false);
            // Every other method finds the icons through this name, so it must match "addAward_"
            // plus the reward ID.
            addAward.name = "addAward_" + i.ToString();
        }
    }

    /// <summary>
    /// Refreshes each icon's own state and recomputes the claim indicators for m_awardID, without
    /// rebuilding the item list.
    /// </summary>
    public void refreshAllAwardStatus()
    {
        for (int i = 1; i <= m_allCount; ++i)
        {
            transform.Find("addAward_" + i.ToString()).GetComponent<AttendanceAddAward>().refreshAwardStatus();
        }

        m_getAwardButton.SetActive(false);
        m_getAwardFinish.SetActive(false);
        m_getAwardUnFinish.SetActive(false);

        // Only one indicator ends up active: claimed, days not yet reached, or claimable.
        if (GetAwardStatus(m_awardID))
        {
            m_getAwardFinish.SetActive(true);
        }
        else if (GetAttendanceAddDay() < sign_in_total.Instance().getIntById(m_awardID.ToString(), "day"))  //签到未达到累计天数
        {
            m_getAwardUnFinish.SetActive(true);
        }
        else
        {
            m_getAwardButton.SetActive(true);
        }
    }

    void RefreshAddDay()
    {
        m_addDays.text = GetAttendanceAddDay().ToString();
    }

    void RefreshDefaultAward()
    {
        for (int i = 1; i <= m_allCount; ++i)
        {
            // If every reward is claimed, nothing is selected, so m_awardID stays 0 and the panel
            // stays empty.
            if (!GetAwardStatus(i))
            {
                RefreshAwardInfo(i);
                RefreshAwardScollPos(i);

                return;
            }
        }
    }

    void RefreshAwardScollPos(int awardNo)
    {
        // The first three icons fit in view. For a later one the strip shifts left by its offset:
        // awardNo 5 moves it by 131 × 4 = 524, so icon 5 lands where icon 1 started.
        if (awardNo > 3)
        {
            Vector3 addPosi = new Vector3(m_oneHeight * (awardNo - 1), 0, 0);
            transform.localPosition = (transform.localPosition - addPosi);
        }
    }

    public void RefreshAwardInfo(int awardID)
    {
        // Destroy takes effect at the end of the frame, so the children are still there to index
        // while the loop runs.
        int iMax = m_addInfoPanel.childCount;
        for (int i = 0; i < iMax; i++)
        {
            Transform child = m_addInfoPanel.GetChild(i);
            Destroy(child.gameObject);
        }

        m_awardID = awardID;

        // Only the selected icon is shown pressed; all the others are reset to normal.
        for (int i = 1; i <= m_allCount; ++i)
        {
            if (i != awardID)
            {
                transform.Find("addAward_" + i.ToString()).GetComponent<AttendanceAddAward>().setAwardNormal();
            }
            else
            {
                transform.Find("addAward_" + i.ToString()).GetComponent<AttendanceAddAward>().setAwardPress();
            }
        }

        // The per-item columns carry suffixes 1 to itemTotal, for example "items_ID1" and
        // "items_type1".
        int itemTotal = sign_in_total.Instance().getIntById(awardID.ToString(), "items_nub");   //道具数目
        for (int i = 1; i <= itemTotal; ++i)
        {
            Transform addItem = GetAddItem(i);  //道具

            Image underImage = addItem.GetComponent<Image>();
            int itemID = sign_in_total.Instance().getIntById(awardID.ToString(), "items_ID" + i.ToString());
            int itemType = sign_in_total.Instance().getIntById(awardID.ToString(), "items_type" + i.ToString());
            Image itemImage = addItem.Find("itemImage").GetComponent<Image>();
            switch((GameDefine.EN_ObjectType)itemType)
            {
                // Weapons get a wide 320×140 board, an icon named by wpnConfig's "wpn_config"
                // field and no count text. Every other type uses 100×100 sprites and shows its
                // count.
                case GameDefine.EN_ObjectType.ObjectWeapen:
                    Vector2 vec2 = new Vector2(320f, 140f);
                    underImage.sprite = IconManager.Instance.GetSpriteByImgName("bg_weapon_borad_at");
                    underImage.rectTransform.sizeDelta = vec2;
                    vec2 = new Vector2(300, 120f);
                    itemImage.sprite = IconManager.Instance.GetSpriteByImgName(wpnConfig.Instance().getById("" + itemID, "wpn_config"));
                    itemImage.rectTransform.sizeDelta = vec2;
                    addItem.Find("underboard/itemName").GetComponent<Text>().text = sign_in_total.Instance().getById(awardID.ToString(), "items_name" + i.ToString());
                    addItem.Find("countUnderBoard/Text").gameObject.SetActive(false);
                    break;
                default:
                    vec2 = new Vector2(100f, 100f);
                    underImage.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId((GameDefine.EN_ObjectType)itemType,itemID);
                    underImage.rectTransform.sizeDelta = vec2;
                    itemImage.sprite = IconManager.Instance.GetSpriteOfItemByItemId(itemID);
                    itemImage.rectTransform.sizeDelta = vec2;
                    addItem.Find("underboard/itemName").GetComponent<Text>().text = sign_in_total.Instance().getById(awardID.ToString(), "items_name" + i.ToString());
                    addItem.Find("countUnderBoard/Text").GetComponent<Text>().text = sign_in_total.Instance().getById(awardID.ToString(), "items_nub" + i.ToString());
                    break;
            }

        }
        
        m_getAwardButton.SetActive(false);
        m_getAwardFinish.SetActive(false);
        m_getAwardUnFinish.SetActive(false);

        if (GetAwardStatus(awardID))   //是否已经领取奖励
        {
            m_getAwardFinish.SetActive(true);
        }
        else if (GetAttendanceAddDay() < sign_in_total.Instance().getIntById(awardID.ToString(), "day"))  //签到未达到累计天数
        {
            m_getAwardUnFinish.SetActive(true);
            
        }
        else
        {
            m_getAwardButton.SetActive(true);
        }
    }

    /// <summary>
    /// Each call creates one item prefab under the panel and returns its first child, which holds
    /// the board Image, "itemImage" and the text children.
    /// </summary>
    Transform GetAddItem(int i)
    {
        GameObject go = Instantiate(Resources.Load("items/attendace/add_item")) as GameObject;
        // SetParent keeps the world transform here, so scale and local position are reset right
        // after it.
        go.transform.SetParent(m_addInfoPanel);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        Transform t = go.transform.GetChild(0);
        return t;
    }

    /// <summary>
    /// Runs when the rise tween ends. It moves the text back down 120 so the next GetAward starts
    /// from the same place.
    /// </summary>
    void HideCheckText()
    {
        m_checkText.gameObject.SetActive(false);
        m_checkText.localPosition = new Vector3(m_checkText.localPosition.x, m_checkText.localPosition.y - 120, m_checkText.localPosition.z);
    }

    public void GetAward()
    {
        m_checkText.gameObject.SetActive(true);
        // The confirmation text rises 120 units over 1.5 seconds.
        m_checkText.DOLocalMoveY(m_checkText.localPosition.y + 120f, 1.5f).OnComplete(HideCheckText);
        
        

        int itemTotal = sign_in_total.Instance().getIntById(m_awardID.ToString(), "items_nub");   //道具数目
        for (int i = 1;  i <= itemTotal; ++i)
        {
            GameDefine.ObjectInfo obj;
            obj.objectId = sign_in_total.Instance().getIntById(m_awardID.ToString(), "items_ID" + i.ToString());
            obj.objectType = (GameDefine.EN_ObjectType)sign_in_total.Instance().getIntById(m_awardID.ToString(), "items_type" + i.ToString());
            obj.objectNum = sign_in_total.Instance().getIntById(m_awardID.ToString(), "items_nub" + i.ToString());
            // Each item listed for the reward is granted with its configured type, ID and count.
            AddObjectManager.Instance.AddObjectByObjectInfo(obj, 10);
            if (obj.objectType == GameDefine.EN_ObjectType.ObjectWeapen)
            {
                PushManager.PushWeaponTip(new int[] { obj.objectId }, EN_WEAPONTIPTYPE.e_GetSuccess);
            }
        }

        // The reward is marked claimed before RefreshAwardInfo, so the rebuild shows the finished
        // indicator.
        SetAwardStatus(m_awardID);
        RefreshAwardInfo(m_awardID);



        // RefreshAwardInfo has just set this icon to pressed, so the finished state is applied
        // afterwards to override it.
        transform.Find("addAward_" + m_awardID.ToString()).GetComponent<AttendanceAddAward>().setAwardFinish();

        
    }

    public int GetAttendanceAddDay()
    {
        // PlayerPrefs.GetInt returns 0 when the key is absent, so a new player starts at zero
        // days.
        return PlayerPrefs.GetInt("attendanceDays");
    }

    /// <summary>
    /// Adds one day per call and updates only the day label; the claim indicators change on the
    /// next refresh.
    /// </summary>
    public void SetAttendanceAddDay()
    {
        int addDay = PlayerPrefs.GetInt("attendanceDays");
        addDay += 1;
        PlayerPrefs.SetInt("attendanceDays", addDay);
        RefreshAddDay();
    }

    void SetAwardStatus(int awardID)
    {
        PlayerPrefs.SetInt("awardStatus_" + awardID.ToString(), 1);
        // The event is sent after the flag is saved, so listeners read the new status.
        vp_GlobalEvent.Send(EventName.ATTENDMONTHDAY);
    }

    public bool GetAwardStatus(int awardID)
    {
        // An absent key reads as 0, so a reward never written counts as unclaimed.
        if (PlayerPrefs.GetInt("awardStatus_" + awardID.ToString()) == 0)
        {
            return false;
            
        }
        else
        {
            return true;
        }
    }

}

/*
 * Drives an adventure level info panel whose child nodes Awake caches by hierarchy path.
 * RefreshInfo switches between a locked-chapter view and an unlocked view; the public overload is
 * called directly, and the single-argument overload runs on the REFRESH_LEVEL global event while
 * the panel is enabled. The locked view reads the title and unlock tips from level_title by
 * chapter index. The unlocked view fills the name, three mission texts, image and reward slots
 * from level data by the stored level number. Reward slots are ItemSlot objects that are reused
 * across refreshes, and new ones are created from a prefab when too few exist.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class AdventureInfoUI : MonoBehaviour
{
    Text m_infoText;
    Text m_targetTextOne;
    Text m_targetTextTwo;
    Text m_targetTextThree;
    GameObject m_lockInfo;
    GameObject m_unLockInfo;
    GameObject m_lockButton;
    GameObject m_startButton;
    GameObject m_infoLockTips;
    GameObject m_itemChoose;
    GameObject m_levelInfo;
    Button m_startFight;
    Image m_infoImage;
    GameObject m_ItemRectNode;

    /// <summary>
    /// Level number read by every Refresh* helper, so it must be assigned before they run.
    /// </summary>
    private ObscuredInt m_levelNum = 0;
    /// <summary>
    /// Pool of reward slots; the slot at index i shows drop list entry i and is reused on later
    /// refreshes.
    /// </summary>
    private List<ItemSlot> m_ItemSlot = new List<ItemSlot>();

    void Awake()
    {
        // These paths must match the panel's hierarchy; if Find returns null, the chained call
        // throws.
        m_infoText = transform.Find("Title/info_text").GetComponent(typeof(Text)) as Text;
        m_targetTextOne = transform.Find("unlockInfo/target/missionOne/missionTextOne").GetComponent(typeof(Text)) as Text;
        m_targetTextTwo = transform.Find("unlockInfo/target/missionTwo/missionTextTwo").GetComponent(typeof(Text)) as Text;
        m_targetTextThree = transform.Find("unlockInfo/target/missionThree/missionTextThree").GetComponent(typeof(Text)) as Text;
        m_lockInfo = transform.Find("lockInfo").gameObject;
        m_unLockInfo = transform.Find("unlockInfo").gameObject;
        m_lockButton = transform.Find("ImageLock").gameObject;
        m_startButton = transform.Find("battleStart").gameObject;
        m_infoLockTips = transform.Find("lockInfo/lock_tips").gameObject;
        m_itemChoose = transform.Find("itemChoose").gameObject;
        m_levelInfo = transform.Find("info").gameObject;
        m_startFight = transform.Find("itemBattleButton").GetComponent(typeof(Button)) as Button;
        m_infoImage = transform.Find("info/info_image").GetComponent(typeof(Image)) as Image;
        m_ItemRectNode = transform.Find("unlockInfo/award/itemRect").gameObject;
    }

    void OnEnable()
    {
        vp_GlobalEvent<ObscuredInt>.Register(EventName.REFRESH_LEVEL, RefreshInfo);
        // Each time the panel is shown, it drops back from the item-choose view to the level info
        // view.
        ItemChooseReturn();
    }

    void OnDisable()
    {
        vp_GlobalEvent<ObscuredInt>.Unregister(EventName.REFRESH_LEVEL, RefreshInfo);
    }

    public void RefreshInfo(ObscuredInt levelNum, ObscuredBool isLock, ObscuredInt chapterIndex)
    {
        // RefreshInfo can be called before Awake has run, for example while the object is
        // inactive, so a null cached field triggers the lookups by hand.
        if (m_infoText == null)
            Awake();
        isLockChapter(levelNum, isLock, chapterIndex);
    }

    public void ItemChooseReturn()
    {
        if (m_itemChoose.activeSelf)
        {
            m_levelInfo.SetActive(true);
            m_unLockInfo.SetActive(true);
            m_itemChoose.SetActive(false);
            m_startFight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// If the item-choose view is open, this returns to the level info; otherwise it hands off to
    /// MainFunc.back.
    /// </summary>
    public void backFormLevel()
    {
        if (m_itemChoose.activeSelf)
        {
            m_levelInfo.SetActive(true);
            m_unLockInfo.SetActive(true);
            m_itemChoose.SetActive(false);
            m_startFight.gameObject.SetActive(false);
        }
        else
        {
            MainFunc.back();
        }
    }

    void isLockChapter(ObscuredInt levelNum, ObscuredBool isLock, ObscuredInt chapterIndex)
    {
        m_levelNum = levelNum;
        // The lock objects and unlock objects are always set to opposite states from the same
        // flag.
        m_lockInfo.SetActive(isLock);
        m_lockButton.SetActive(isLock);
        m_startButton.SetActive(!isLock);
        m_unLockInfo.SetActive(!isLock);
        if (isLock)
        {
            vp_GlobalEvent<int>.Send(EventName.CURCHAPTER, chapterIndex);
            m_infoText.text = level_title.Instance().getById(chapterIndex.ToString(), "level_name");
            // Every "d%" in the unlock text becomes a line break.
            m_infoLockTips.GetComponent<Text>().text = level_title.Instance().getById(chapterIndex.ToString(), "level_unlock").Replace("d%", "\n");
        }
        else
        {
            RefreshTitleInfo();
            RefreshTargetInfo();
            RefreshAwardInfo();
            RefreshTitleImage();
        }
    }

    /// <summary>
    /// Event handler: it takes only a level number and refreshes the unlocked contents without
    /// touching the lock or unlock objects.
    /// </summary>
    void RefreshInfo(ObscuredInt levelNum)
    {
        m_levelNum = levelNum;
        RefreshTitleInfo();
        RefreshTargetInfo();
        RefreshAwardInfo();
        RefreshTitleImage();
    }

    void RefreshTitleImage()
    {
        int imageId = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(m_levelNum), "image");
        m_infoImage.sprite = IconManager.Instance.GetSpriteByImgName("chapter/chapter_" + imageId);
    }

    void RefreshTitleInfo()
    {
        vp_GlobalEvent<int>.Send(EventName.CURCHAPTER, GlobalLevelData.Instance.GetLevelPageEx(m_levelNum));
        m_infoText.text = level.Instance().getById(GlobalLevelData.GetAdventrureLevelId(m_levelNum), "name");
    }

    void RefreshTargetInfo()
    {
        m_targetTextOne.text = MissionInfo.GetMissionInfo(m_levelNum, 1);
        m_targetTextTwo.text = MissionInfo.GetMissionInfo(m_levelNum, 2);
        m_targetTextThree.text = MissionInfo.GetMissionInfo(m_levelNum, 3);
    }

    void RefreshAwardInfo()
    {
        AddDRewardItem();
    }

    void AddDRewardItem()
    {
        // The key has the form "<level>_1", so level 12 gives "12_1"; the drop list is split on
        // '|', and "1001||1002" yields three entries, the middle one empty.
        string key = string.Format("{0}_1", m_levelNum);
        string dropInfo = level.Instance().getById(key, "dropitemlist");
        string[] dropitemlist = dropInfo.Split('|');

        int childCount = m_ItemRectNode.transform.childCount;
        int sloterCount = m_ItemSlot.Count;
        int drawTime = 0;
        if (sloterCount == 0)
            m_ItemSlot.Clear();

        for (int i = 0; i < dropitemlist.Length; i++)
        {
            if (string.IsNullOrEmpty(dropitemlist[i]))
            {
                // An empty entry hides the slot at the same index if one exists, so slot positions
                // stay aligned with the list.
                if (i < m_ItemSlot.Count)
                {
                    m_ItemSlot[i].gameObject.SetActive(false);
                }
                continue;
            }
            // int.Parse throws if an entry is not numeric.
            int itemid = int.Parse(dropitemlist[i]);
            string obType = items.Instance().getById(itemid.ToString(), "items_ID");
            // An items_ID of "-1" counts as no item, and its slot is hidden.
            if (obType == "-1")
            {
                if (i < m_ItemSlot.Count)
                {
                    m_ItemSlot[i].gameObject.SetActive(false);
                }
                continue;
            }
            // Only slots that existed before this pass are reused; sloterCount is captured before
            // the loop, so any index at or past it creates a new slot.
            if (childCount > 0 && i < sloterCount)
            {
                if (!m_ItemSlot[i].gameObject.activeInHierarchy)
                {
                    m_ItemSlot[i].gameObject.SetActive(true);
                }
                m_ItemSlot[i].SetItem(itemid);
            }
            else
            {
                GameObject obj = Instantiate((GameObject)Resources.Load("common/itemslot"));
                obj.transform.SetParent(m_ItemRectNode.transform);
                // SetParent keeps world scale by default, so local scale is reset to match the
                // layout.
                obj.transform.localScale = Vector3.one;
                ItemSlot itemSlot = (ItemSlot)obj.GetComponent(typeof(ItemSlot));
                m_ItemSlot.Add(itemSlot);
                itemSlot.SetItem(itemid);
            }
            drawTime += 1;
        }
        // Hides leftover slots from a longer earlier list; with 5 old slots and 3 new entries,
        // slots 3 and 4 are hidden.
        for (int index = dropitemlist.Length; index < sloterCount; index++)
        {
            m_ItemSlot[index].gameObject.SetActive(false);
        }
    }
}

/*
 * Fills the level info board for a level number. RefreshInfo runs in order: the lock-condition
 * check, the title and chapter event, the three mission texts, the drop-item slots, then the
 * chapter image. Most values come from the level table row given by
 * GlobalLevelData.GetAdventrureLevelId(levelNum). The drop list is read instead from the row
 * "{levelNum}_1". Reward slots are pooled in m_ItemSlot and reused from call to call, and surplus
 * slots are hidden rather than destroyed. RefreshStar decides which target star icons show. It
 * merges per-mission flags saved in PlayerPrefs with the result of the current run.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.UI;

public class InfoBoardManager : MonoBehaviour
{
    private UnityEngine.UI.Text m_infoText;
    private UnityEngine.UI.Text m_targetTextOne;
    private UnityEngine.UI.Text m_targetTextTwo;
    private UnityEngine.UI.Text m_targetTextThree;
    private GameObject m_conditionLock;
    private GameObject m_RectNode;
    /// <summary>
    /// One icon per mission row; index i pairs with the table columns obj_{i+1}.
    /// </summary>
    private GameObject[] m_targetStar = new GameObject[3];
    private Image m_infoImage;

    /// <summary>
    /// Slot pool that only grows; entries past the active count for the current level are hidden.
    /// </summary>
    private List<ItemSlot> m_ItemSlot = new List<ItemSlot>();
    // Use this for initialization
    void Awake()
    {
        m_conditionLock = base.gameObject.transform.Find("levelLockPanel").gameObject;
        m_infoText = base.gameObject.transform.Find("Image/info_text").gameObject.GetComponent<UnityEngine.UI.Text>();
        m_targetTextOne = base.gameObject.transform.Find("unlockInfo/target/missionOne/missionTextOne").gameObject.GetComponent<UnityEngine.UI.Text>();
        m_targetTextTwo = base.gameObject.transform.Find("unlockInfo/target/missionTwo/missionTextTwo").gameObject.GetComponent<UnityEngine.UI.Text>();
        m_targetTextThree = base.gameObject.transform.Find("unlockInfo/target/missionThree/missionTextThree").gameObject.GetComponent<UnityEngine.UI.Text>();
        m_infoImage = transform.Find("info/info_image").gameObject.GetComponent<Image>();
        m_RectNode = transform.Find("unlockInfo/award/Rect").gameObject;
        m_targetStar[0] = transform.Find("unlockInfo/target/missionOne/missionIcon").gameObject;
        m_targetStar[1] = transform.Find("unlockInfo/target/missionTwo/missionIcon").gameObject;
        m_targetStar[2] = transform.Find("unlockInfo/target/missionThree/missionIcon").gameObject;
    }

    public void RefreshInfo(int levelNum)
    {
        // Runs first because it hides the lock panel and blanks the three condition labels before
        // writing new ones.
        JudgeConditionFinish(levelNum);
        RefreshTitleInfo(levelNum);
        RefreshTargetInfo(levelNum);
        RefreshAwardInfo(levelNum);
        RefreshTitleImage(levelNum);
    }

    private void RefreshTitleImage(int levelNum)
    {
        // The integer image column picks the sprite name, so a value of 3 loads
        // "chapter/chapter_3".
        int chapterInfo = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(levelNum), "image");
        m_infoImage.sprite = IconManager.Instance.GetSpriteByImgName("chapter/chapter_" + chapterInfo);
    }

    private void JudgeConditionFinish(int levelNum)
    {
        // Counts unmet conditions; the count picks the label condition_1 to condition_3, so unmet
        // conditions fill the labels from the top whichever column they came from.
        int m_callCondition = 0;
        HideConditionLock();

        // Checks condition columns 2 to 4 and stops at the first one whose type is -1. Type 1
        // needs another level's status to be 2, type 2 needs a player level, type 3 needs a total
        // star count, and any other type is skipped.
        for (int i = 2; i <= 4; i++)
        {
            if (level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(levelNum), "condition_" + i + "_type") == -1)
            {
                return;
            }
        
            if (level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(levelNum), "condition_" + i + "_type") == 1)
            {
                // Any saved status other than 2 for the level named in the param column leaves
                // this condition unmet.
                if (SaveManager.Instance.loadLevelStatusForLevel(level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(levelNum), "condition_" + i + "_param")) != 2)
                {
                    m_callCondition++;
                    ShowConditionLock();
                    transform.Find("levelLockPanel/condition_" + m_callCondition).GetComponent<Text>().text = m_callCondition + ".通关" + GlobalLevelData.Instance.GetLevel(level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(levelNum), "condition_" + i + "_param")) + "解锁";
                }
            }
            else if (level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(levelNum), "condition_" + i + "_type") == 2)
            {
                if (PlayerDataManager.GetInstance().GetPlayerLevel() < level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(levelNum), "condition_" + i + "_param"))
                {
                    m_callCondition++;
                    ShowConditionLock();
                    transform.Find("levelLockPanel/condition_" + m_callCondition).GetComponent<Text>().text = m_callCondition + ".主角等级达到" + level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(levelNum), "condition_" + i + "_param") + "级";
                }
            }
            else if (level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(levelNum), "condition_" + i + "_type") == 3)
            {
                if (SaveManager.Instance.GetAllStarCount() < level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(levelNum), "condition_" + i + "_param"))
                {
                    m_callCondition++;
                    ShowConditionLock();
                    transform.Find("levelLockPanel/condition_" + m_callCondition).GetComponent<Text>().text = m_callCondition + ".获得星星总数达到" + level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(levelNum), "condition_" + i + "_param") + "颗";
                }
            }
          }
    }

    public void HideConditionLock()
    {
        this.m_conditionLock.SetActive(false);

        // Blanking all three labels keeps text from a previously shown level when fewer conditions
        // are unmet now.
        for (int i = 1; i <= 3; i++)
        {
            transform.Find("levelLockPanel/condition_" + i).GetComponent<Text>().text = string.Empty;
        }
    }

    private void ShowConditionLock()
    {
        this.m_conditionLock.SetActive(true);     
    }

    private void RefreshTitleInfo(int levelNum)
    {
        // Broadcasts the chapter page for this level so listeners can follow the board.
        vp_GlobalEvent<int>.Send(EventName.CURCHAPTER, GlobalLevelData.Instance.GetLevelPageEx(levelNum));
        this.m_infoText.text = level.Instance().getById(GlobalLevelData.GetAdventrureLevelId(levelNum), "name");
    }


    private void RefreshTargetInfo(int levelNum)
    {
         m_targetTextOne.text = MissionInfo.GetMissionInfo(levelNum, 1);
         m_targetTextTwo.text = MissionInfo.GetMissionInfo(levelNum, 2);
         m_targetTextThree.text = MissionInfo.GetMissionInfo(levelNum, 3);
    }

    private void RefreshAwardInfo(int levelNum)
    {
        AddDRewardItem(levelNum);
    }

    private void AddDRewardItem(int levelNum)
    {
        {   
            // Builds the row id directly, so level 5 reads row "5_1".
            string curLevelId = string.Format("{0}_1", levelNum);

            string dropItemstr = level.Instance().getById(curLevelId, "dropitemlist");
            // Drop ids are separated by '|'; empty pieces, such as the one after a trailing '|',
            // are skipped below, and int.Parse throws on a non-numeric piece.
            string[] dropArry = dropItemstr.Split('|');

            // An existing slot is reused only when Rect has children and the index is below the
            // pool size taken at entry.
            int syncHeroNum = m_RectNode.transform.childCount;
            int curSlotCount = m_ItemSlot.Count;
            int activeSlotCount = 0;

            if (curSlotCount == 0)
            {
                m_ItemSlot.Clear();
            }
            for (int i = 0; i < dropArry.Length; i++)
            {
                if (string.IsNullOrEmpty(dropArry[i]))
                {
                    continue;
                }
                int itemID = int.Parse(dropArry[i]);
                string tempInfo = items.Instance().getById(itemID.ToString(),"items_ID");
                // An id the items table does not know hides the slot at the current position
                // without advancing activeSlotCount, so the next valid item reactivates and fills
                // that same slot.
                if (tempInfo == "-1")
                {
                    if (activeSlotCount < m_ItemSlot.Count)
                    {
                        m_ItemSlot[activeSlotCount].gameObject.SetActive(false);
                    }
                    
                    continue;
                }
                if (syncHeroNum > 0 && activeSlotCount < curSlotCount)
                {
                    if (!m_ItemSlot[activeSlotCount].gameObject.activeInHierarchy)
                    {
                        m_ItemSlot[activeSlotCount].gameObject.SetActive(true);
                    }
                    m_ItemSlot[activeSlotCount].SetItem(itemID);  
                }
                else
                {
                    // New slots are instantiated from the Resources prefab "common/itemslot".
                    // SetParent keeps world transform by default, so the scale is reset to one
                    // afterwards.
                    GameObject itemSlot = (GameObject)GameObject.Instantiate(Resources.Load("common/itemslot"));
                    itemSlot.transform.SetParent(m_RectNode.transform);
                    itemSlot.transform.localScale = Vector3.one;

                    ItemSlot curCloneItemSlot = (ItemSlot)itemSlot.GetComponent(typeof(ItemSlot));

                    m_ItemSlot.Add(curCloneItemSlot);

                    curCloneItemSlot.SetItem(itemID);
                }


                activeSlotCount++;
            }
            // Hides leftover pooled slots; with a pool of 5 and 3 valid drops, slots 3 and 4 are
            // hidden.
            if (curSlotCount > activeSlotCount)
            {
                for (int j = activeSlotCount; j < curSlotCount; j++)
                {
                    m_ItemSlot[j].gameObject.SetActive(false);
                }
            }
        }
    }
    //设置奖励信息
    private void SetAward()
    {
        
    }
    //设置目标星星刷新
    private void RefreshStar(int levelNum)
    {
        int[] m_levelStatus = SaveManager.Instance.loadLevelStar();
        // Saved stars are indexed from zero, so level 1 reads element 0; a level with 3 stars
        // skips the whole refresh.
        int m_star = m_levelStatus[levelNum - 1];
        if (m_star != 3)
        {
            int[] type = new int[3]; 
            float[] param = new float[3];

            // Loads the type and parameter of the three missions from columns obj_1 to obj_3.
            for (int i = 0; i < 3;i++ )
            {
                type[i] = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(levelNum), "obj_" + (i + 1) + "_type");
                param[i] = level.Instance().getFloatById(GlobalLevelData.GetAdventrureLevelId(levelNum), "obj_" + (i + 1) + "_param");
            }
            // When GameStatistics holds data for this level, the current run is merged in;
            // otherwise the icons show the first m_star stars.
            if (GameStatistics.LoadLevelData(levelNum))
            {
                // The key "Star" + levelNum holds comma-separated 0/1 flags such as "1,0,1", and
                // the regex pulls out each digit run.
                string lastLevelData = PlayerPrefs.GetString("Star" + levelNum);
                if (!string.IsNullOrEmpty(lastLevelData))
                {
                    List<int> LastData = new List<int>();
                    foreach (Match match in Regex.Matches(lastLevelData, @"\d+"))
                    {
                        LastData.Add(int.Parse(match.Value));
                    }
                    //如果满星达成过
                    bool isFullStar = true;
                    // A single 0 flag means the level was not fully starred before.
                    for (int i = 0; i < LastData.Count; i++)
                    {
                        if (LastData[i] == 0)
                        {
                            isFullStar = false;
                        }
                    }
                    //满星了之前的数据
                    if (isFullStar)
                    {
                        for (int i = 0; i < m_targetStar.Length; i++)
                        {
                            m_targetStar[i].SetActive(true);
                        }
                    }
                    //未满星，继续比较当前数据和之前数据做比较 
                    else
                    {
                        int[] numData = new int[3];
                        // Flags already earned stay on, and unearned ones are tested against the
                        // current run, so missions add up across runs. Saved "1,0,0" with mission
                        // 3 done now is written back as "1,0,1".
                        for (int i = 0; i < LastData.Count; i++)
                        {
                            if (LastData[i] == 0)
                            {
                                m_targetStar[i].SetActive(MissionInfo.isFinishMission(type[i], param[i]));
                            }
                            else
                            {
                                m_targetStar[i].SetActive(true);
                            }
                            // The flag is read from activeInHierarchy, which also depends on the
                            // parent objects being active.
                            numData[i] = !m_targetStar[i].activeInHierarchy ? 0 : 1;
                        }
                        PlayerPrefs.SetString("Star" + levelNum, numData[0].ToString() + "," + numData[1].ToString() + "," + numData[2].ToString());        
                    }

                }
                else
                {
                    int[] numData = new int[3];
                    for (int i = 0; i < m_targetStar.Length; i++)
                    {
                        m_targetStar[i].SetActive(MissionInfo.isFinishMission(type[i], param[i]));
                        numData[i] = !m_targetStar[i].activeInHierarchy ? 0 : 1;
                    }
                    PlayerPrefs.SetString("Star" + levelNum, numData[0].ToString() + "," + numData[1].ToString() + "," + numData[2].ToString());
               
                }
                //重置数值
                GameStatistics.ResetData();
            }
            else
            {
                // Hides every icon, then lights the first m_star from the left, whichever missions
                // earned them.
                for (int i = 0; i < m_targetStar.Length; i++)
                {
                    m_targetStar[i].SetActive(false);
                }
                for (int i = 0; i < m_star; i++)
                {
                    m_targetStar[i].SetActive(true);
                }
            }
            
        }
    }
}

/*
 * Sets up the adventure battle-start panel and launches a level. Awake caches the Energy child and
 * its Text, which ShowNeedEnergy uses to display the current level's energy cost. StartLoading and
 * NextLevelBattle both read saved level statuses into GlobalLevelData, switch to adventure mode
 * and show the level's story before loading the "loading" scene. They also send guide events.
 */
using UnityEngine;
using UnityEngine.UI;
public class StartBattle : MonoBehaviour
{
    private GameObject m_energyGo;

    private GameObject m_needEnergyObject;

    private Text m_needEnergyText;

    void Awake()
    {
        m_energyGo = this.transform.Find("Energy").gameObject;
        m_needEnergyObject = this.transform.Find("Energy/Text").gameObject;
        if (m_needEnergyObject)
        {
            m_needEnergyText = m_needEnergyObject.GetComponent<Text>();
        }

    }
    void OnEnable()
    {
    }

    void ShowNeedEnergy()
    {
        // A cost of -1 hides the whole Energy group; any other value is shown with a minus sign,
        // so 5 becomes "-5".
        int needEnergy = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId((int)GlobalLevelData.Instance.levelNum), "energy");
        if (needEnergy == -1)
        {
            m_energyGo.SetActive(false);
        }
        else
        {
            m_energyGo.SetActive(true);
            if (m_needEnergyText)
            {
                m_needEnergyText.text = string.Format("-{0}", needEnergy);
            }
        }
    }

    public void StartLoading()
    {
        int[] states = SaveManager.Instance.loadLevelStatus();
        // Level numbers are 1-based, so level 3 reads states[2]. Only a Passed status sets the
        // flag; otherwise it is left unchanged.
        if (states[GlobalLevelData.Instance.levelNum - 1] == (int)GameDefine.EN_LevelStatus.EN_Passed)
        {
            GlobalLevelData.Instance.m_isfinishLevel = true;
        }

        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);

        // The scene load runs in the callback, so "loading" opens only after ShowStory invokes it.
        StoryManager.Instance.ShowStory((int)GlobalLevelData.Instance.levelNum, () =>
            Application.LoadLevel("loading"));

        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 5);

        vp_GlobalEvent<string,string>.Send("GuideSystemEventName", "ClickButton", "itemBattleButton");
        DataReportManager.instance.DotPointRecord(1);
    }

    public void NextLevelBattle()
    {
        DataReportManager.instance.DotPointRecord(5);
        int[] states = SaveManager.Instance.loadLevelStatus();
        // The flag is read from nextLevelNum before the next line copies it into levelNum, and
        // here it is set to false as well as true.
        GlobalLevelData.Instance.m_isfinishLevel = states[GlobalLevelData.Instance.nextLevelNum - 1] == (int)GameDefine.EN_LevelStatus.EN_Passed;
        GlobalLevelData.Instance.levelNum = GlobalLevelData.Instance.nextLevelNum;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        DataReportManager.instance.LevelAction((int)GlobalLevelData.Instance.nextLevelNum, 1);
        DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 7, 0);
        StoryManager.Instance.ShowStory((int)GlobalLevelData.Instance.levelNum, () =>
            Application.LoadLevel("loading"));

        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 5);

        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "itemBattleButton");
    }
}

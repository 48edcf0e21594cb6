/*
 * Fills in the pause panel's title and, for story levels, the three objective icons and texts.
 * Awake reads the mode from GlobalLevelData. For IsPUBG and IsBossCLG it hides this object and
 * sets a fixed title. For wave and battle modes it hides the three award slots. For story mode it
 * caches the slot images, their texts, each objective's type and parameter, and the level name.
 * OnEnable runs each time the panel is shown. It rewrites the title for wave, balloon and battle
 * modes, or calls showMission in story mode. showMission relies on the references cached in
 * Awake's story branch.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class PauseMissionManager : MonoBehaviour
{
    /// <summary>
    /// Both sprites are set in the inspector. An objective shows m_sucessImage when MissionInfo
    /// reports it finished, and m_failImage otherwise.
    /// </summary>
    [SerializeField]
    private Sprite m_sucessImage;
    [SerializeField]
    private Sprite m_failImage;
    private Image m_awardOne;
    private Image m_awardTwo;
    private Image m_awardThree;

    private Text m_awardTextOne;
    private Text m_awardTextTwo;
    private Text m_awardTextThree;

    /// <summary>
    /// Objective types and thresholds come from the level table columns obj_N_type and obj_N_param,
    /// and are read only in story mode.
    /// </summary>
    private int m_awardOneType;
    private int m_awardTwoType;
    private int m_awardThreeType;

    private float m_awardOneValue;
    private float m_awardTwoValue;
    private float m_awardThreeValue;

    private Text m_title;

    private void Awake()
    {
        // The title Text is a child named "title" under this object's parent. It is found first
        // because both Awake and OnEnable write to it.
        m_title = transform.parent.Find("title").GetComponent<Text>();

        if(GlobalLevelData.Instance.IsPUBG())
        {
            gameObject.SetActive(false);
            m_title.text = "荒野模式";
        }
        else if(GlobalLevelData.Instance.IsBossCLG())
        {
            gameObject.SetActive(false);
            m_title.text = "挑战模式";
        }

        // This check is separate from the one above, so a level can match both chains. These modes
        // only hide the slots and leave the award fields unset.
        if (GlobalLevelData.Instance.IsInfinite() || GlobalLevelData.Instance.IsGolden() || GlobalLevelData.Instance.IsBase() || GlobalLevelData.Instance.IsPve() || GlobalLevelData.Instance.IsPvp())
        {
            transform.Find("award_1").gameObject.SetActive(false);
            transform.Find("award_2").gameObject.SetActive(false);
            transform.Find("award_3").gameObject.SetActive(false);
        }
        else if(GlobalLevelData.Instance.IsStory())
        {
            m_awardOne = transform.Find("award_1").GetComponent<Image>();
            m_awardTwo = transform.Find("award_2").GetComponent<Image>();
            m_awardThree = transform.Find("award_3").GetComponent<Image>();
            m_awardTextOne = m_awardOne.transform.Find("awardText").GetComponent<Text>();
            m_awardTextTwo = m_awardTwo.transform.Find("awardText").GetComponent<Text>();
            m_awardTextThree = m_awardThree.transform.Find("awardText").GetComponent<Text>();
            // Every lookup uses the same adventure level id, derived from the current levelNum.
            m_awardOneType = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId((int)GlobalLevelData.Instance.levelNum), "obj_1_type");
            m_awardTwoType = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId((int)GlobalLevelData.Instance.levelNum), "obj_2_type");
            m_awardThreeType = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId((int)GlobalLevelData.Instance.levelNum), "obj_3_type");

            m_awardOneValue = level.Instance().getFloatById(GlobalLevelData.GetAdventrureLevelId((int)GlobalLevelData.Instance.levelNum), "obj_1_param");
            m_awardTwoValue = level.Instance().getFloatById(GlobalLevelData.GetAdventrureLevelId((int)GlobalLevelData.Instance.levelNum), "obj_2_param");
            m_awardThreeValue = level.Instance().getFloatById(GlobalLevelData.GetAdventrureLevelId((int)GlobalLevelData.Instance.levelNum), "obj_3_param");

            // In story mode the title is the level's "name" column.
            m_title.text = level.Instance().getById(GlobalLevelData.GetAdventrureLevelId((int)GlobalLevelData.Instance.levelNum), "name");
        }
    }

    private void OnEnable()
    {
        if (GlobalLevelData.Instance.IsInfinite())
        {
            // The displayed wave is GetScrollLevelCount() + 1, so a count of 0 shows wave 1.
            // Because this runs in OnEnable, each pause shows the current wave.
            m_title.text = string.Format("无尽模式-第{0}波", GlobalLevelData.Instance.GetScrollLevelCount() + 1);
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden1)
        {
            // The golden variants are told apart by CurModeType, with one title per variant.
            m_title.text = string.Format("赏金模式1-第{0}波", GlobalLevelData.Instance.GetScrollLevelCount() + 1);
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden2)
        {
            m_title.text = string.Format("赏金模式2-第{0}波", GlobalLevelData.Instance.GetScrollLevelCount() + 1);
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden3)
        {
            m_title.text = string.Format("赏金模式3-第{0}波", GlobalLevelData.Instance.GetScrollLevelCount() + 1);
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden4)
        {
            m_title.text = string.Format("赏金模式4-第{0}波", GlobalLevelData.Instance.GetScrollLevelCount() + 1);
        }
        else if (GlobalLevelData.Instance.IsBalloon())
        {
            // Balloon mode shows levelNum directly, with no +1.
            m_title.text = string.Format("热气球模式-第{0}关", GlobalLevelData.Instance.levelNum);
        }
        else if (GlobalLevelData.Instance.IsBase())
        {
            m_title.text = "对战模式";
        }
        else if (GlobalLevelData.Instance.IsPve())
        {
            m_title.text = "合作模式";
        }
        else if (GlobalLevelData.Instance.IsStory())
        {
            showMission();
        }
        else if (GlobalLevelData.Instance.IsPvp())
        {
            // Picks the title from the current PVP type. A type not listed leaves the title
            // unchanged.
            switch (PvpManager.CurPvpType)
            {
                case PvpManager.PVP_TYPE.P_1V1:
                    m_title.text = "1V1对战";
                    break;
                case PvpManager.PVP_TYPE.P_2V2:
                    m_title.text = "2V2对战";
                    break;
                case PvpManager.PVP_TYPE.P_3V3:
                    m_title.text = "人机对战";
                    break;
                case PvpManager.PVP_TYPE.P_4V4:
                    m_title.text = "4V4对战";
                    break;
            }
        }
        else if (GlobalLevelData.Instance.IsBossCLG())
        {
        }
    }

    /// <summary>
    /// Checks each of the three objectives on its own, so any mix of success and fail icons can
    /// appear. Slot texts come from MissionInfo by levelNum and slot numbers 1 to 3.
    /// </summary>
    private void showMission()
    {
        if (MissionInfo.isFinishMission(m_awardOneType, m_awardOneValue))
        {
            m_awardOne.sprite = m_sucessImage;
        }
        else
        {
            m_awardOne.sprite = m_failImage;
        }

        if (MissionInfo.isFinishMission(m_awardTwoType, m_awardTwoValue))
        {
            m_awardTwo.sprite = m_sucessImage;
        }
        else
        {
            m_awardTwo.sprite = m_failImage;
        }

        if (MissionInfo.isFinishMission(m_awardThreeType, m_awardThreeValue))
        {
            m_awardThree.sprite = m_sucessImage;
        }
        else
        {
            m_awardThree.sprite = m_failImage;
        }

        m_awardTextOne.text = MissionInfo.GetMissionInfo((int)GlobalLevelData.Instance.levelNum, 1);
        m_awardTextTwo.text = MissionInfo.GetMissionInfo((int)GlobalLevelData.Instance.levelNum, 2);
        m_awardTextThree.text = MissionInfo.GetMissionInfo((int)GlobalLevelData.Instance.levelNum, 3);
    }
}

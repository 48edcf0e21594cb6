/*
 * Drives one level node on the adventure map. It shows the node's icon by tier and mode, its lock
 * state, up to three stars and a reward box. RefreshData sets the node's state from the level
 * data. Tapping the node selects the level and moves the page's selection effect to it. Tapping
 * the box either grants the reward and saves it as claimed, or only previews it.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class AdventureMapLevel : MonoBehaviour
{
    public ObscuredInt m_levelNum = 0;
    Button m_button;
    Image m_image;
    GameObject m_numImage;
    GameObject m_bossImage;
    GameObject m_starBG;
    GameObject[] m_stars;
    Button m_box;
    GameObject m_boxEf;
    /// <summary>
    /// True only when the level is finished (status 2) and its box is not yet claimed (box is not
    /// 1).
    /// </summary>
    ObscuredBool m_getBox = false;

    void Awake()
    {
        m_button = transform.GetComponent(typeof(Button)) as Button;
        m_image = transform.GetComponent(typeof(Image)) as Image;
        m_numImage = transform.Find("NumImage").gameObject;
        m_bossImage = transform.Find("BossImage").gameObject;
        m_starBG = transform.Find("StarBG").gameObject;
        m_stars = new GameObject[3];
        m_box = transform.Find("box").GetComponent<Button>();
        m_boxEf = m_box.transform.Find("ef_baoxiang_texiao").gameObject;
        string str = string.Empty;
        for (int i = 0; i < m_stars.Length; i++)
        {
            // Each star is found under its own underboard, and both names use the same index, for
            // example "starUnderboard_2/star_2".
            str = string.Format("starUnderboard_{0}/star_{0}", i + 1);
            m_stars[i] = m_starBG.transform.Find(str).gameObject;
        }
    }

    void OnEnable()
    {
        m_button.onClick.AddListener(ChooseLevel);
        m_box.onClick.AddListener(GetBoxReward);
    }
    void OnDisable()
    {
        // RemoveAllListeners also removes any listeners that other code added to these buttons.
        m_button.onClick.RemoveAllListeners();
        m_box.onClick.RemoveAllListeners();
    }

    public void RefreshData(AdventureUIManager.MapLevelData _data)
    {
        // Data can arrive before Awake has run, so the references are cached here when they are
        // still missing.
        if (m_image == null)
            Awake();
        // _data.level counts from zero, and m_levelNum counts from one.
        m_levelNum = _data.level + 1;

        GameModeManager.E_MODE _modeId = (GameModeManager.E_MODE)AdventureUIManager.GetLevelModeById(_data.level + 1);

        // Status 0 means locked, 1 means open and 2 means finished. Any other value leaves the
        // current sprite in place.
        switch (_data.status)
        {
            case 0:
                m_image.sprite = _modeId == GameModeManager.E_MODE.BOSS ? AdventureUIManager.BossLockIcon : AdventureUIManager.LockIcon;
                break;
            case 1:
            case 2:
                m_image.sprite = ModeImage(m_levelNum, _modeId);
                break;
        }
        m_button.interactable = !(_data.status == 0);
        m_numImage.SetActive(!(_modeId == GameModeManager.E_MODE.BOSS));
        m_bossImage.SetActive(_modeId == GameModeManager.E_MODE.BOSS);
        m_image.SetNativeSize();
        m_starBG.SetActive(false);
        if (_data.status == 2)
        {
            m_starBG.SetActive(true);
            ShowStar(_data.star);
        }

        // The box shows on any unlocked level whose box is unclaimed, but only a finished level
        // can grant it. For example, status 1 with box 0 shows the box, and tapping it only
        // previews the reward.
        m_box.gameObject.SetActive(_data.status != 0 && _data.box != 1);
        m_getBox = _data.status == 2 && _data.box != 1;
        m_boxEf.SetActive(m_getBox);
    }

    /// <summary>
    /// Levels up to HardStartIndex get the normal icons, levels up to HellStartIndex get the hard
    /// icons, and all later levels get the hell icons. Each tier has its own boss variant.
    /// </summary>
    Sprite ModeImage(ObscuredInt _level, GameModeManager.E_MODE _mode)
    {
        if (_level <= AdventureUIManager.HardStartIndex)
        {
            return _mode == GameModeManager.E_MODE.BOSS ? AdventureUIManager.NormalBossIcon : AdventureUIManager.NormalIcon;
        }
        else if (_level <= AdventureUIManager.HellStartIndex)
        {
            return _mode == GameModeManager.E_MODE.BOSS ? AdventureUIManager.HardBossIcon : AdventureUIManager.HardIcon;
        }
        else
        {
            return _mode == GameModeManager.E_MODE.BOSS ? AdventureUIManager.HellBossIcon : AdventureUIManager.HellIcon;
        }
    }

    void ShowStar(ObscuredInt starCount)
    {
        for (int i = 0; i < m_stars.Length; i++)
        {
            m_stars[i].SetActive(false);
        }
        // starCount must not exceed three, because m_stars is indexed directly.
        for (int i = 0; i < starCount; i++)
        {
            m_stars[i].SetActive(true);
        }
    }

    void ChooseLevel()
    {
        if (m_levelNum == 1)
        {
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "level_1");
        }
        AudioMusicManager.PlayEffectByID("UI_button");

        // Gives the node's position on its page. Level 7 gives 7 % 5 - 1 = 1. Level 10 gives -1,
        // which becomes 4, the fifth node.
        int index = m_levelNum % 5 - 1;
        if (index == -1)
        { index = 4; }

        // Two levels up from the node is the transform of the map page that registered
        // SHOW_MAP_EFFECT.
        vp_TargetEvent<ObscuredInt>.Send(transform.parent.parent.transform, EventName.SHOW_MAP_EFFECT, index, vp_TargetEventOptions.DontRequireReceiver);

        GlobalLevelData.Instance.levelNum = m_levelNum;
        vp_GlobalEvent<ObscuredInt>.Send(EventName.REFRESH_LEVEL, m_levelNum);
    }

    void GetBoxReward()
    {
        // The reward comes from the level table row keyed "{level}_1". Its item name and picture
        // come from the items table, and the label reads "name*count".
        GameDefine.ObjectInfo[] objInfos = new GameDefine.ObjectInfo[1];
        string key = string.Format("{0}_1", m_levelNum);
        objInfos[0].objectId = level.Instance().getIntById(key, "box_reward_ID");
        objInfos[0].objectType = (GameDefine.EN_ObjectType)level.Instance().getIntById(key, "box_reward_type");
        objInfos[0].objectNum = level.Instance().getIntById(key, "box_reward_number");
        string str = string.Format("{0}*{1}", items.Instance().getById(objInfos[0].objectId.ToString(), "items_name"), objInfos[0].objectNum);
        string item_pic_name = items.Instance().getById(objInfos[0].objectId.ToString(), "items_pic");
        // A claimable box grants the reward, saves the box as claimed and hides it. Otherwise the
        // reward is only shown.
        if (m_getBox)
        {
            RewardManager.ShowReward(objInfos, str, EN_REWARDSHOW.e_ShowAndGet, item_pic_name, 74, MainFunc.m_adventureMenu.GetComponentInChildren<Canvas>().transform);
            SaveManager.Instance.saveLevelBox(m_levelNum, 1);
            m_box.gameObject.SetActive(false);
        }
        else
        {
            RewardManager.ShowReward(objInfos, str, EN_REWARDSHOW.e_ShowNoGet, item_pic_name, 74, MainFunc.m_adventureMenu.GetComponentInChildren<Canvas>().transform);
        }
    }

    /// <summary>
    /// Works inversely: true hides the box effect and false shows it. The effect changes only on
    /// levels whose box is claimable.
    /// </summary>
    public void SwitchEffect(ObscuredBool _active)
    {
        if (m_getBox)
        {
            m_boxEf.SetActive(!_active);
        }
    }

    void ShowReward()
    {
        string key = string.Format("{0}_1", m_levelNum);
        string dropInfo = level.Instance().getById(key, "dropitemlist");
    }
}

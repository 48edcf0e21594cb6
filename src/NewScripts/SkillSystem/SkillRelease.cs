/*
 * Runs the weapon skill button: it shows the icon and a cooldown fill, blocks use during cooldown,
 * and starts the skill through SkillManager.PlaySkill. The remaining cooldown is held in m_SkillCD
 * and copied into the shared SkillInfo. On a weapon change that time is saved back to
 * SkillManager's list; Init then picks the new weapon's entry and Refrash restores its stored
 * time. SkillManager must be awake before Start, because Init reads its instance.
 */
using UnityEngine;
using UnityEngine.UI;
using LogSystem;

public class SkillRelease : MonoBehaviour {

    #region define
    public float m_skillID;
    private SkillInfo m_skillInfo;

    Image m_progress;
    Image m_icon;
    Button m_ReleaseBT;
    /// <summary>
    /// Remaining cooldown in seconds; zero or less means the skill is ready.
    /// </summary>
    float m_SkillCD = 0;

    PlayerData m_playerdata;
    #endregion

    #region System.Unity Function Part
    void Awake()
    {
        m_icon = transform.Find("iconImage").GetComponent<Image>();
        m_progress = transform.Find("item_progress").GetComponent<Image>();
        m_ReleaseBT = this.GetComponent<Button>();
        // A click only announces the request. The skill is cast when SkillReleaseMSG or
        // MSG_SKILLRELEASE reaches ReleaseSkill.
        m_ReleaseBT.onClick.AddListener(ReleaseSkillClick);
        RegisterAllMessage();
    }

    void RegisterAllMessage()
    {
        // These registrations stay in place while the object is inactive, so a later weapon change
        // can still reach Init and show the button again.
        vp_GlobalEvent<GameDefine.MessageType, System.Object>.Register("GlobalMessageType", this.EventMessageHandle);
        vp_GlobalEvent.Register("SkillReleaseMSG", this.ReleaseSkill);
        vp_GlobalEventReturn<float>.Register(EventName.SKILL_CD, this.GetCDTime);
    }

    /// <summary>
    /// 获取技能当前CD时间
    /// </summary>
    /// <returns></returns>
    float GetCDTime()
    {
        return m_SkillCD;
    }

    void OnDestroy()
    {
        UnRegisterAllMessage();
    }

    void UnRegisterAllMessage()
    {
        vp_GlobalEvent<GameDefine.MessageType, System.Object>.Unregister("GlobalMessageType", this.EventMessageHandle);
        vp_GlobalEvent.Unregister("SkillReleaseMSG", this.ReleaseSkill);
        vp_GlobalEventReturn<float>.Unregister(EventName.SKILL_CD, this.GetCDTime);
    }

    void Start()
    {
        m_playerdata = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        gameObject.SetActive(true);
        if (!Init())
        {
            gameObject.SetActive(false);
            LogSystem.Logger.LogWarning("Init failed ! Are you sure the weapon has no skill !");
        }
    }

    bool Init()
    {
        // Prefers the listed entry so its stored cooldown carries over. Falls back to a new
        // SkillInfo when the manager has no entry for this ID.
        m_skillInfo = SkillManager.GetInstance().GetSkillinfoByList((int)m_playerdata.WeaponData.skillID);
        if (m_skillInfo == null)
        {
            m_skillInfo = SkillManager.GetInstance().GetSkillInfoByID((int)m_playerdata.WeaponData.skillID, (int)m_playerdata.WeaponData.skillLevel);
        }
        if (m_skillInfo == null)
        {
            gameObject.SetActive(false);
            return false;
        }
        else
        {
            gameObject.SetActive(true);
            // Notifies the guide system that a weapon skill is available.
            vp_GlobalEvent<int>.Send("GUIDE_START", 365);
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "GunSkillOk", string.Empty);

        }

        //还原冷却时间
        Refrash();
        return true;
    }

    bool GuideInit()
    {
        // Always builds a new SkillInfo, so the listed entry's remaining cooldown is not restored
        // here.
        m_skillInfo = SkillManager.GetInstance().GetSkillInfoByID((int)m_playerdata.WeaponData.skillID, (int)m_playerdata.WeaponData.skillLevel);
        if (m_skillInfo == null)
        {
            gameObject.SetActive(false);
            return false;
        }
        else
        {
            gameObject.SetActive(true);
        }
        //还原冷却时间
        Refrash();
        vp_GlobalEvent<int>.Send("GUIDE_START", 365);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "GunSkillOk", string.Empty);
        return true;
    }
    #endregion

    #region Event
    private void EventMessageHandle(GameDefine.MessageType _msgType, System.Object _arg)
    {
        switch (_msgType)
        {
            case GameDefine.MessageType.MSG_SKILLRELEASE:
                ReleaseSkill();
                break;
            case GameDefine.MessageType.MSG_CREAFESKILLEFFECT:
                // The argument is overwritten straight away by Init, which looks up the skill from
                // the current weapon again.
                m_skillInfo = (SkillInfo)_arg;
                if (m_skillInfo == null)
                {
                    Debug.Log("m_skillInfo is null");
                }
                Init();
                break;
            case GameDefine.MessageType.MSG_CHANGEWEAPONDONE:       //正常切换武器
                if (m_skillInfo != null)
                {
                    // Saves the old skill's remaining time before Init switches to the new
                    // weapon's entry.
                    SkillManager.GetInstance().SetSkillinfoCDTime((int)m_skillInfo.m_skill_ID, m_SkillCD);
                }
                Init();
                break;
            case GameDefine.MessageType.MSG_GUIDECHANGEWEAPONDONE:  //新手引导切换枪时
                if (m_skillInfo != null)
                {
                    SkillManager.GetInstance().SetSkillinfoCDTime((int)m_skillInfo.m_skill_ID, m_SkillCD);
                }
                GuideInit();
                break;
        }
    }
    #endregion

    #region update
    void Update()
    {
        //技能CD逻辑
        if (!PlayerDataManager.GetInstance().m_IsGameOver)
        {
            // Counts down only when a skill is set and the game is not over. The time is written
            // back to the SkillInfo, and the fill shows the remaining fraction; for example, 2.5 s
            // left of a 10 s cooldown gives 0.25.
            if (m_SkillCD > 0 && m_skillInfo != null)
            {
                m_SkillCD -= Time.deltaTime;
                m_skillInfo.m_skill_CDTime = m_SkillCD;
                m_progress.fillAmount = m_SkillCD / m_skillInfo.m_skill_CD;
            }
        }
    }
    #endregion

    #region Skill Switch
    /// <summary>
    /// 释放技能，开启UI界面，选择目标
    /// </summary>
    private void ReleaseSkillClick()
    {
        if (m_SkillCD > 0)
            return;

        vp_GlobalEvent<GameDefine.MessageType, System.Object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_SKILLRELEASECLICK, gameObject);
    }

    /// <summary>
    /// 释放技能，具体逻辑
    /// </summary>
    private void ReleaseSkill()
    {
        // The cooldown check is repeated here because a release can come from events, not only
        // from the button.
        if (m_SkillCD > 0)
            return;

        if (m_skillInfo != null)
        {
            // The full cooldown starts before the skill is cast.
            m_SkillCD = m_skillInfo.m_skill_CD;
        }
        // Uses the player as the release transform; the transform overload of CreateEffect
        // replaces it with each origin.
        m_skillInfo.m_ReleaseTransform = m_playerdata.transform;
        SkillManager.GetInstance().PlaySkill(m_skillInfo);

        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 204); 

        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "GunSkill");
    }
    #endregion

    #region action
    public void Refrash()
    {
        if (m_icon != null)
        {
            // Needs m_skillInfo to be set. The icon is fetched from IconManager by the skill's
            // icon name.
            m_icon.sprite = IconManager.Instance.GetSpriteByImgName(m_skillInfo.mres_skill_icon);
        }      
        // Restores the stored remaining cooldown, so switching weapons does not reset it.
        m_SkillCD = m_skillInfo.m_skill_CDTime;
        m_progress.fillAmount = m_SkillCD / m_skillInfo.m_skill_CD;
    }
    #endregion
}

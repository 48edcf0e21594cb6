/*
 * Turns a weapon's skill into spawned effects and tracks a cooldown for each skill. Init reads the
 * player's weapons at start and after each weapon change, and keeps one SkillInfo per distinct
 * skill ID. Update counts down the remaining cooldown on each of those entries. PlaySkill gathers
 * origin and target transforms for the skill type and pairs them up; CreateEffect then
 * instantiates one prefab per pair and sends it the SkillInfo as a targeted message. ActHitEffect
 * spawns the hit visual at a position; for most types it also runs a coroutine that replays the
 * particles at a fixed interval and then destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LogSystem;
using Random = UnityEngine.Random;
using CodeStage.AntiCheat.ObscuredTypes;

public class SkillManager : MonoBehaviour {

    #region var  

    /// <summary>
    /// Set in Awake to the most recent instance. GetInstance returns null until a SkillManager has
    /// woken, so code running in another script's Awake can get null.
    /// </summary>
    private static SkillManager m_SkillManager = null;
    private SkillInfo m_skillinfo = null;
    private PlayerData m_playerdata = null; 

    /// <summary>
    /// Found in Start by the object name "Main Camera"; its transform is the origin for
    /// DragonAttack.
    /// </summary>
    FPSCameraController CameraController;

    /// <summary>
    /// Origin and target transforms for the current PlaySkill. GetOrgATarPts replaces both through
    /// out parameters, so the Clear calls in PlaySkill empty the previous cast's lists, not the new
    /// ones.
    /// </summary>
    List<Transform> m_TargetList = new List<Transform>();
    List<Transform> m_OrgList = new List<Transform>();
    /// <summary>
    /// Aligned point lists written by the Vector3 SkillPointAlignhandle. The default branch of
    /// PlaySkill reads them right after that call, so nothing may touch them between the two steps.
    /// </summary>
    List<Vector3> m_OrgPtList = new List<Vector3>();
    List<Vector3> m_TarptList = new List<Vector3>();

    /// <summary>
    /// Every effect object created by CreateEffect is appended here.
    /// </summary>
    List<GameObject> m_EffectList = new List<GameObject>();         //效果列表
    /// <summary>
    /// One entry per distinct skill ID. Each entry keeps its own remaining cooldown in
    /// m_skill_CDTime, which SkillRelease reads and writes.
    /// </summary>
    List<SkillInfo> m_skillinfoList = new List<SkillInfo>();        //技能列表
    #endregion

    public static SkillManager GetInstance()
    {
        return m_SkillManager;
    }

    public SkillManager()
    {
        
    }

    #region System.Unity Function Part
    void Awake()
    {
        // Unity runs Awake on scene objects before any Start, so other scripts can use GetInstance
        // in their Start.
        m_SkillManager = this;
        RegisterAllMessage();
    }

    void Start()
    {
        CameraController = GameObject.Find("Main Camera").GetComponent<FPSCameraController>();
        Init();
    }
    #endregion

    #region Event
    private void RegisterAllMessage()
    {
        // Only MSG_CHANGEWEAPONDONE is acted on. The matching Unregister in OnDestroy stops the
        // static event from calling a destroyed manager.
        vp_GlobalEvent<GameDefine.MessageType, System.Object>.Register("GlobalMessageType", this.EventMessageHandle);
    }

    void OnDestroy()
    {
        UnRegisterAllMessage();
    }

    private void UnRegisterAllMessage()
    {
        vp_GlobalEvent<GameDefine.MessageType, System.Object>.Unregister("GlobalMessageType", this.EventMessageHandle);
    }

    private void EventMessageHandle(GameDefine.MessageType _msgType, System.Object _arg)
    {
        switch(_msgType)
        {
            // Re-scans the weapons so a newly equipped weapon's skill gets its own cooldown entry.
            case GameDefine.MessageType.MSG_CHANGEWEAPONDONE:       //切换武器(完成)
                Init();
                break;
        }
    }
    #endregion
    
    public bool Init()
    {
        // Player data comes from a global query. The loop below reads it, so the provider must
        // already be registered when Start or a weapon change runs.
        m_playerdata = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);

        for(int i=0; i<m_playerdata.P_weapondata.Length; i++)
        {
            SkillData CurrentskillData = SkillDataManager.Instance.GetSkillDataByUniqueID((int)m_playerdata.P_weapondata[i].m_UniqueID);

            // Skips weapons with no skill data, with a skill ID of zero or below, or whose skill
            // ID is already listed. Because of the duplicate check, repeated calls keep the
            // existing entries and their remaining cooldowns instead of resetting them.
            if(CurrentskillData != null && (int)CurrentskillData.SkillID>0 && GetSkillinfoByList((int)CurrentskillData.SkillID) == null)
            {
                SkillInfo skillinfo = GetSkillInfoByID((int)CurrentskillData.SkillID, (int)CurrentskillData.SkillLevel,(int)CurrentskillData.UniqueID);
                if (skillinfo != null)
                {
                    skillinfo.m_skill_UniqueID = CurrentskillData.UniqueID;
                    m_skillinfoList.Add(skillinfo);
                }
            }
        }

        if (m_skillinfo == null)
            {
                return false;
            }
        return true;
    }

    public SkillInfo GetCurSkillInfo()
    {
        // Builds a new SkillInfo from the equipped weapon on every call. It is not the listed
        // instance, so its cooldown is separate from m_skillinfoList.
        return GetSkillInfoByID((int)m_playerdata.WeaponData.skillID, (int)m_playerdata.WeaponData.skillLevel);
    }

    public SkillInfo GetSkillInfoByID(int _id, int _level)
    {
        // An ID of zero or below yields null, and SkillRelease.Init uses that null to hide its
        // button.
        if (_id <= 0)
            return null;
        SkillInfo skinfo = new SkillInfo(_id, _level);
        return skinfo;
    }

    public SkillInfo GetSkillInfoByID(int _id, int _level,int _uniqueID)
    {
        if (_id <= 0)
            return null;
        SkillInfo skinfo = new SkillInfo(_id, _level,_uniqueID);
        return skinfo;
    }

    /// <summary>
    /// 播放技能效果
    /// </summary>
    public void PlaySkill(SkillInfo _skillinfo)
    {
        m_OrgList.Clear();
        m_TargetList.Clear();
        // Each branch below depends on the origin and target sets that GetOrgATarPts builds for
        // the type. For example, E_CALLUAV gets targets but no origin, so the alignment in the
        // default branch returns false and nothing is spawned.
        GetOrgATarPts(_skillinfo.m_skill_type, out m_OrgList, out m_TargetList);
        switch (_skillinfo.m_skill_type)
        {
            case GameDefine.SkillType.E_SkillGoldStorm:
                // The alignment result only gates the call. The effects are built from freshly
                // converted lists, so the Vector3 PlaySkillEffect spawns them only when both
                // conversions have the same count.
                if (SkillPointAlignhandle(TransToPoint(m_OrgList), TransToPoint(m_TargetList)))
                {
                    PlaySkillEffect(_skillinfo, TransToPoint(m_OrgList), TransToPoint(m_TargetList));
                }
                break;
            case GameDefine.SkillType.E_PhoenixAttack:
                // Needs at least one target. The whole target list is stored on the SkillInfo so
                // the phoenix hit can step to further enemies. The single right-hand origin yields
                // one effect aimed at the first target.
                if (m_TargetList.Count > 0)
                {
                    _skillinfo.SetTargetList(m_TargetList);
                    PlaySkillEffect(_skillinfo, m_OrgList, m_TargetList);
                }
                break;
            case GameDefine.SkillType.E_SkillLaser:
                // No effect is spawned here. After 0.25 s a shoot-change message is broadcast, and
                // 0.2 s later a recover message, so 0.45 s after release in total.
                TimerUtil.In(0.25f, SkillReleaseDelay);
                break;
            case GameDefine.SkillType.E_DawnLight:
                // Only shows a ground warning; no effect object is created in this call.
                BattleUIManager.Instance.CreateWarnningGround();
                break;
            case GameDefine.SkillType.E_SplitBullet:
                // Spawns one effect from the gun fire point with a null target, because this type
                // collects no targets.
                PlaySkillEffect(_skillinfo, m_OrgList, m_TargetList);
                break;
            case GameDefine.SkillType.E_Chainlightning: //连锁闪电
                // The target list is stored even when empty. The effect aims at the first active
                // enemy, or at null when there is none.
                _skillinfo.SetTargetList(m_TargetList);
                PlaySkillEffect(_skillinfo, m_OrgList, m_TargetList);
                break;
            case GameDefine.SkillType.E_BloodSucking:   //吸血技能
                PlaySkillEffect(_skillinfo, m_OrgList, m_TargetList);
                break;
            default:
                // Covers DragonAttack (camera origin), LightAttack (gun fire point) and E_CALLUAV.
                // The alignment fills m_OrgPtList and m_TarptList, and those lists are used here.
                // For example, one origin and no targets yields one effect aimed at Vector3.zero.
                if (SkillPointAlignhandle(TransToPoint(m_OrgList), TransToPoint(m_TargetList))) 
                {
                    PlaySkillEffect(_skillinfo, m_OrgPtList, m_TarptList);
                }
                break;
        }
    }

    void SkillReleaseDelay()
    {
        vp_GlobalEvent<GameDefine.MessageType, System.Object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_SKILLCHANGESHOOT, this.gameObject);
        TimerUtil.In(0.2f, SkillRecover);
    }

    void SkillRecover()
    {
        vp_GlobalEvent<GameDefine.MessageType, System.Object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_SKILLCHANGERECOVER, this.gameObject);
    }

    #region Part : 施法位置和目标数量的对齐（属于数据层面的对齐）
    private bool SkillPointAlignhandle(List<Vector3> _orgPts, List<Vector3> _tarPts)
    {
        // Clears whatever lists the fields pointed to last. Below, the fields are pointed at the
        // caller's lists, so the padding appends into those lists.
        m_OrgPtList.Clear();
        m_TarptList.Clear();
        int num = _orgPts.Count <= _tarPts.Count ? _tarPts.Count : _orgPts.Count;

        if (_orgPts.Count > 0)
        {
            // The shorter list is extended by cycling through its own entries from the start; for
            // example, two origins and one target give targets [t0, t0]. The count check at the
            // end returns false if the lengths still differ.
            if (_orgPts.Count >= _tarPts.Count)
            {
                m_OrgPtList = _orgPts;
                if (_tarPts.Count > 0)
                {
                    m_TarptList = _tarPts;
                    int cir = 0;
                    for (int i = 0; i < (_orgPts.Count - _tarPts.Count); i++)
                    {
                        m_TarptList.Add(_tarPts[cir]);
                        cir++;
                        if (cir >= _tarPts.Count)
                        {
                            cir = 0;
                        }
                    }
                }
                else
                {
                    // With no targets, each origin is paired with Vector3.zero.
                    for (int i = 0; i < (_orgPts.Count); i++)
                    {
                        m_TarptList.Add(Vector3.zero);
                    }
                }
            }
            else
            {
                m_TarptList = _tarPts;
                m_OrgPtList = _orgPts;
                int cir = 0;
                for (int i = 0; i < (_tarPts.Count - _orgPts.Count); i++)
                {
                    m_OrgPtList.Add(_orgPts[cir]);
                    cir++;
                    if (cir >= _orgPts.Count)
                    {
                        cir = 0;
                    }
                }
            }
        }
        else
        {
            // With no origins there is nothing to spawn from, whatever the target count.
            Debug.Log("no create position !");
            return false;
        }

        if (m_OrgPtList.Count != m_TarptList.Count)
        {
            Debug.Log("Count is not the same !");
            return false;
        }
        return true;
    }

    private bool SkillPointAlignhandle(List<Transform> _orgPts, List<Transform> _tarPts)
    {
        // Pads the shorter list in place by cycling its own entries, which changes the caller's
        // lists. With no targets both lists are left unchanged. Returns false only when there are
        // no origins.
        int num = _orgPts.Count <= _tarPts.Count ? _tarPts.Count : _orgPts.Count;
        if (_orgPts.Count > 0)
        {
            if (_orgPts.Count >= _tarPts.Count)
            {
                if (_tarPts.Count > 0)
                {
                    int cir = 0;
                    for (int i = 0; i < (_orgPts.Count - _tarPts.Count); i++)
                    {
                        _tarPts.Add(_tarPts[cir]);
                        cir++;
                        if (cir >= _tarPts.Count)
                        {
                            cir = 0;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < (_orgPts.Count); i++)
                    {
                    }
                }
            }
            else
            {             
                int cir = 0;
                for (int i = 0; i < (_tarPts.Count - _orgPts.Count); i++)
                {
                    _orgPts.Add(_orgPts[cir]);
                    cir++;
                    if (cir >= _orgPts.Count)
                    {
                        cir = 0;
                    }
                }
            }
        }
        else
        {
            Debug.Log("no create position !");
            return false;
        }

        return true;
    }

    private void PlaySkillEffect(SkillInfo _efinfo, List<Transform> _orgPts, List<Transform> _tarPts)
    {
        // Spawns one effect per origin. Origins beyond the target count get a null target, so the
        // target list may be shorter than the origins, or empty.
        for (int i = 0; i < _orgPts.Count; i++)
        {
            if (i <= _tarPts.Count - 1)
            {
                CreateEffect(_efinfo, _orgPts[i], _tarPts[i]);
            }
            else
            {
                CreateEffect(_efinfo, _orgPts[i], null);
            }
        }
    }

    private void PlaySkillEffect(SkillInfo _efinfo, List<Vector3> _orgPts, List<Vector3> _tarPts)
    {
        // Both lists must have the same length, otherwise nothing is spawned.
        if (_orgPts.Count != _tarPts.Count)
        {
            Debug.Log("Count is not the same !");
            return;
        }
        for (int i = 0; i < _tarPts.Count; i++)
        {
            CreateEffect(_efinfo, _orgPts[i], _tarPts[i]);
        }
    }
    #endregion

    #region 创建整体效果【创建+数据初始化】

    /// <summary>
    /// Places the effect at the origin and sends it the SkillInfo. The same SkillInfo instance is
    /// written and sent for every effect of a cast, so a receiver that keeps the reference sees the
    /// values from the last CreateEffect call.
    /// </summary>
    public GameObject CreateEffect(SkillInfo _efinfo, Transform _orgPt, Transform _tarpt)
    {
        // An empty name is only logged; loading still goes ahead with the bare folder path.
        if (_efinfo.mres_prefab_name.Equals(string.Empty))
        {
            Debug.Log("prefab name is null !");
        }
        GameObject ef_res = Resources.Load("effect/" + _efinfo.mres_prefab_name) as GameObject;
        if (ef_res == null)
        {
            Debug.Log("ef_res is null !");
            return null;
        }
        GameObject ef_Obj = Instantiate(ef_res) as GameObject;
        if (ef_Obj == null)
        {
            Debug.Log("ef_Obj is null !");
            return null;
        }
        ef_Obj.transform.position = _orgPt.position;
        // A transform target clears the position target, and the origin transform becomes the
        // release transform, replacing the one SkillRelease set.
        _efinfo.m_tarPosition = Vector3.zero;
        _efinfo.m_tarTransform = _tarpt;
        _efinfo.m_ReleaseTransform = _orgPt;
        // DontRequireReceiver lets a prefab with no handler take the message without an error.
        vp_TargetEvent<GameDefine.MessageType, System.Object>.Send(ef_Obj.gameObject, "TargetMessageType", GameDefine.MessageType.MSG_CREAFESKILLEFFECT, _efinfo, vp_TargetEventOptions.DontRequireReceiver);
        m_EffectList.Add(ef_Obj);
        return ef_Obj;
    }

    public GameObject CreateEffect(SkillInfo _efinfo, Vector3 _orgPt, Vector3 _tarpt)
    {
        if (_efinfo.mres_prefab_name.Equals(string.Empty))
        {
            Debug.Log("prefab name is null !");
        }
        GameObject ef_res = Resources.Load("effect/" + _efinfo.mres_prefab_name) as GameObject;
        if (ef_res == null)
        {
            Debug.Log("ef_res is null !");
            return null;
        }
        GameObject ef_Obj = Instantiate(ef_res) as GameObject;
        if (ef_Obj == null)
        {
            Debug.Log("ef_Obj is null !");
            return null;
        }
        ef_Obj.transform.position = _orgPt;
        // For a point target, m_tarTransform is cleared so receivers use m_tarPosition.
        // m_ReleaseTransform keeps its previous value.
        _efinfo.m_tarPosition = _tarpt;
        _efinfo.m_tarTransform = null;
        vp_TargetEvent<GameDefine.MessageType, System.Object>.Send(ef_Obj.gameObject, "TargetMessageType", GameDefine.MessageType.MSG_CREAFESKILLEFFECT, _efinfo, vp_TargetEventOptions.DontRequireReceiver);
        m_EffectList.Add(ef_Obj);
        return ef_Obj;
    }
    #endregion

    #region 播放效果【开始动作】
    public void ActHitEffect(SkillInfo _efinfo,Vector3 _position)
    {
        // Phoenix and DawnLight visuals run themselves once they get MSG_INITDATA. GoldStorm
        // spawns nothing. Every other type gets a timed, repeating visual driven by
        // ActEffectByConfig.
        switch (_efinfo.m_skill_type)
        {
            case GameDefine.SkillType.E_SkillGoldStorm:
                break;
            case GameDefine.SkillType.E_PhoenixAttack:
                GameObject PhoenixObj = CreateObj("effect/" + _efinfo.mres_skill_VFX, _position);
                // SkillPhoenixHit handles this message: it reads the SkillInfo and starts its
                // flight sweeps.
                vp_TargetEvent<GameDefine.MessageType, System.Object>.Send(PhoenixObj.gameObject, "TargetMessageType", GameDefine.MessageType.MSG_INITDATA, _efinfo, vp_TargetEventOptions.DontRequireReceiver);
                break;
            case GameDefine.SkillType.E_DawnLight:
                GameObject DownLightObj = CreateObj("effect/" + _efinfo.mres_skill_VFX, _position);
                vp_TargetEvent<GameDefine.MessageType, System.Object>.Send(DownLightObj.gameObject, "TargetMessageType", GameDefine.MessageType.MSG_INITDATA, _efinfo, vp_TargetEventOptions.DontRequireReceiver);
                break;
            case GameDefine.SkillType.E_SkillLaser:
            case GameDefine.SkillType.E_DragonAttack:
            case GameDefine.SkillType.E_LightAttack:
            default:
                #region 方案 1，持续伤害（只资源捆绑单次攻击，代码实现持续伤害及时间效果）
                GameObject eff = CreateObj("effect/" + _efinfo.mres_skill_VFX, _position);               
                // m_skill_duration is the lifetime in seconds and m_damage_space is the interval
                // between particle replays.
                StartCoroutine(ActEffectByConfig(_efinfo.m_skill_duration, _efinfo.m_damage_space, eff.transform));
                #endregion
                break;
        }
    }

    /// <summary>
    /// Counts down the lifetime and the tick timer with scaled frame time. For example, a total of
    /// 2 with a tick of 0.5 replays the particles about every half second, about four times, and
    /// then destroys the object. A tick of zero or less never replays; a total of zero or less
    /// destroys the object on the first step without waiting a frame.
    /// </summary>
    IEnumerator ActEffectByConfig(float _totaltime, float _tickTime, Transform _eftran)
    {
        float _tim = _totaltime;
        float _tctim = _tickTime;
        float _deltTime = 0;
        while (_tim > 0)
        {
            _deltTime = Time.deltaTime;
            _tim -= _deltTime;
            _tctim -= _deltTime;

            if (_tctim <= 0 && _tickTime > 0)
            {
                _tctim = _tickTime;
                ActSingleEffect(_eftran);
            }
            yield return null;
        }       
        ActionComplete(_eftran);
    }

    public void ActSingleEffect(Transform _root)
    {
        // Only a direct child named ef_effect is searched. Stop and then Play, both with children,
        // restart the whole particle hierarchy from the beginning.
        Transform m_Trans = _root.Find("ef_effect");
        ParticleSystem m_ParticleSystem = null;

        if (m_Trans!=null)
        {
            m_ParticleSystem = m_Trans.GetComponent<ParticleSystem>();
        }

        if (m_ParticleSystem != null)
        {
            m_ParticleSystem.Stop(true);
            m_ParticleSystem.Play(true);
        }
        else
        {
            Debug.Log("m_ParticleSystem is null !");
        }
    }

    private void ActionComplete(Transform _root)
    {
        Destroy(_root.gameObject);
    }
    #endregion

    #region TOOLS
    private void GetOrgATarPts(GameDefine.SkillType _skillType,out List<Transform> _OrgList, out List<Transform> _TarList)
    {
        // Fresh lists are made first, so types with no case here, such as DawnLight and Laser, get
        // two empty lists.
        _OrgList = new List<Transform>();
        _TarList = new List<Transform>();

        if (m_playerdata == null)
        {
            Debug.Log("GetOrgPts m_playerdata is null !");
        }

        switch (_skillType)
        {
            case GameDefine.SkillType.E_SkillGoldStorm:
                // GoldStorm uses enemy body points as both origins and targets.
                _OrgList = EnemyBornManager.Instance.GetActiveEnemysBodyPoint();
                _TarList = EnemyBornManager.Instance.GetActiveEnemysBodyPoint();
                break;
            case GameDefine.SkillType.E_PhoenixAttack:
                _OrgList.Add(m_playerdata.m_rightHand.transform);
                _TarList.Clear();
                _TarList = EnemyBornManager.Instance.GetActiveEnemysBodyPoint();
                break;
            case GameDefine.SkillType.E_SkillLaser:
                break;
            case GameDefine.SkillType.E_DragonAttack:
                if (CameraController == null)
                {
                    Debug.Log("CameraController is null");
                }
                _OrgList.Add(CameraController.transform);
                break;
            case GameDefine.SkillType.E_LightAttack:
                _OrgList.Add(m_playerdata.m_GunFirePoint.transform);
                break;
            case GameDefine.SkillType.E_SplitBullet:
                _OrgList.Add(m_playerdata.m_GunFirePoint.transform);
                break;
            case GameDefine.SkillType.E_Chainlightning:
                _OrgList.Add(m_playerdata.m_GunFirePoint.transform);
                _TarList.Clear();
                _TarList = EnemyBornManager.Instance.GetActiveEnemysBodyPoint();
                break;
            case GameDefine.SkillType.E_BloodSucking:
                _OrgList.Add(m_playerdata.m_GunFirePoint.transform);
                break;
            case GameDefine.SkillType.E_CALLUAV:
                _TarList.Clear();
                _TarList = EnemyBornManager.Instance.GetActiveEnemysBodyPoint();
                break;
        }
    }

    /// <summary>
    /// Takes the world positions at call time; later movement of the transforms does not show in
    /// the result.
    /// </summary>
    private List<Vector3> TransToPoint(List<Transform> _tranList)
    {
        List<Vector3> Points = new List<Vector3>();
        for(int i=0; i<_tranList.Count; i++)
        {
            Points.Add(_tranList[i].position);
        }
        return Points;
    }

    public GameObject CreateObj(string _path,Vector3 _position)
    {
        // Returns null when the resource is missing or cannot be instantiated. The object is
        // placed at the given position and keeps the prefab's own rotation.
        GameObject _hitEfRes = Resources.Load(_path) as GameObject;

        if (_hitEfRes == null)
        {
            Debug.Log("_hitEfRes is null");
            return null;
        }
        GameObject _hitEfObj = Instantiate(_hitEfRes) as GameObject;

        if (_hitEfObj == null)
        {
            Debug.Log("_hitEfObj is null");
            return null;
        }

        _hitEfObj.transform.position = _position;

        return _hitEfObj;
    }

    #endregion

    #region 获取[产生新技能]

    /// <summary>
    /// Counts down every listed skill's remaining cooldown while the game is not over, including
    /// skills of weapons not in hand, so switching back shows the time already passed. A value
    /// stops once it reaches zero or below and may end slightly negative.
    /// </summary>
    void Update()
    {
        //技能CD逻辑
        if (!PlayerDataManager.GetInstance().m_IsGameOver)
        {
            for (int i = 0; i < m_skillinfoList.Count; i++)
            {
                if (m_skillinfoList[i] != null)
                {
                    if ((float)m_skillinfoList[i].m_skill_CDTime > 0)
                        m_skillinfoList[i].m_skill_CDTime = (float)m_skillinfoList[i].m_skill_CDTime - Time.deltaTime;
                }
            }
        }
    }


    //获取技能
    public SkillInfo GetSkillinfoByList(int _skillID)
    {
        // Returns the first entry whose skill ID matches, or null. Init relies on this to avoid
        // duplicate entries.
        for (int i = 0; i < m_skillinfoList.Count; i++)
        {
            if (m_skillinfoList[i] != null)
            {
                if (_skillID == (int)m_skillinfoList[i].m_skill_ID)
                {
                    return m_skillinfoList[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Stores a remaining cooldown on the first matching entry. Returns false when the ID is not
    /// listed, in which case nothing is stored.
    /// </summary>
    public bool SetSkillinfoCDTime(int _skillID,float _time)
    {
        for (int i = 0; i < m_skillinfoList.Count; i++)
        {
            if (m_skillinfoList[i] != null)
            {
                if (_skillID == (int)m_skillinfoList[i].m_skill_ID)
                {
                    m_skillinfoList[i].m_skill_CDTime = _time;
                    return true;
                }
            }
        }
        return false;
    }
    #endregion

}

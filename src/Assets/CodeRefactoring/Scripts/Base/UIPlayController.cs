/*
 * Drives a player model shown in the UI. It sets the animator's State integer (0 idle, 1 aim, 2
 * hello), turns the model about y when it is dragged, swaps the displayed weapon model, and tweens
 * between an initial and a target position and scale. Global events registered in Awake trigger
 * most of this and are removed with the same handlers in OnDestroy. Update re-rolls the state
 * every 20 seconds. ChangePlayerModel and ResetPlayerModel switch m_isfuwei, which decides whether
 * wide screens keep easing the model back to its initial pose.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;   // 必须引用事件系统模块
using System.Text;
using DG.Tweening;

public class UIPlayerController : MonoBehaviour, IBeginDragHandler,IDragHandler,IEndDragHandler,IDropHandler
{
    private GameObject m_UIplayerGun;
    private GameObject m_gameobject;

    private GameObject m_gun;
    private Animator m_animator;
    private Vector2 m_lastpoint;//上次点击坐标用于计算uplayer的transematin

    /// <summary>
    /// Shared by dragging and state changes. Only y is ever written, so x and z stay at the zero
    /// set in Awake.
    /// </summary>
    private Vector3 m_rotation;       //角色旋转向量
    private string str_UIPlayerState = "State";
    private int m_state_Idle = 0;
    private int m_state_Aim = 1;
    private int m_state_Hello = 2;
    private float m_actionTime = 20.0f;
    /// <summary>
    /// Starts at 0, so the first Update already goes below zero and picks a state before the
    /// 20-second cycle begins.
    /// </summary>
    private float m_actionCountTime;

    private bool m_isfuwei = true;

    private Vector3 m_initPos;
    private Vector3 m_initScale;

    private Vector3 m_targetPos;
    private Vector3 m_targetScale;

    void Awake()
    {
        m_rotation = Vector3.zero;
        vp_GlobalEvent.Register(EventName.WEAPONEQUIPCHANGE, ChangeUIPlayerWeapon);
        vp_GlobalEvent.Register("ChangeUIPlayerState", ChangeUIPlayerState);
        vp_GlobalEvent<int>.Register(EventName.CHANGEUIPLAYERSTATEBYID, ChangeUIPlayerState);
        vp_GlobalEventReturn<GameObject>.Register("GetUIPlayer", GetUIPlayer);
        vp_GlobalEvent.Register(EventName.GOTOEQUIPUIMODEL, ChangePlayerModel);
        vp_GlobalEvent.Register(EventName.EXITEQUIPMODEL, ResetPlayerModel);
        vp_GlobalEvent.Register(EventName.GOTOROLE, ResetPlayerModel);
        vp_GlobalEvent.Register(EventName.GOTOROLESELECT, ChangeModelHeight);
        m_gameobject = gameObject;
        m_animator = GetComponent<Animator>();
        m_UIplayerGun = m_gameobject.transform.GetComponentInChildren<PlayerGun>().gameObject;
        InitPlayerModelInfo();
    }

    void Start()
    {
        ChangeUIPlayerWeapon();
        StartCoroutine("ChangeStateByRandom");
    }

    void ChangeStateByRandom()
    {
        m_animator = GetComponent<Animator>();
        if( m_animator == null)
            return;

        //回到Idle状态
        if (m_animator.GetInteger(str_UIPlayerState) == m_state_Idle)
        {
            // Integer Random.Range excludes its upper bound, so this yields 0 or 1. A 0 stays
            // idle; a 1 plays hello (2) and returns to idle after 0.5 s. Any non-idle state goes
            // straight back to idle.
            int getstatus = Random.Range(0, 2);
            if (getstatus == 0)
            {
                ChangeUIPlayerState(getstatus);
            }
            else
            {
                ChangeUIPlayerState(2);
                TimerUtil.In(0.5f, ActionRecover, m_animator);
            }
        }
        else
        {
            ChangeUIPlayerState(0);
        }
    }

    void ActionRecover(object ani)
    {
        Animator m_animator = (Animator)ani;
        if (m_animator == null)
            return;

        m_animator.SetInteger(str_UIPlayerState, m_state_Idle);
    }

    void Update()
    {
        m_actionCountTime -= Time.deltaTime;
        if (m_actionCountTime < 0)
        {
            m_actionCountTime = m_actionTime;
            ChangeStateByRandom();
        }

        // An aspect above 1.9 (e.g. 2340/1080 ≈ 2.17) with m_isfuwei true starts fresh half-second
        // tweens toward the initial position and scale on each frame.
        if ((float)Screen.width / (float)Screen.height > 1.9f && m_isfuwei)
        {
            m_gameobject.transform.DOLocalMove(m_initPos, 0.5f);
            m_gameobject.transform.DOScale(m_initScale, 0.5f);
        }
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.WEAPONEQUIPCHANGE, ChangeUIPlayerWeapon);
        vp_GlobalEvent.Unregister("ChangeUIPlayerState", ChangeUIPlayerState);
        vp_GlobalEvent<int>.Unregister(EventName.CHANGEUIPLAYERSTATEBYID, ChangeUIPlayerState);
        vp_GlobalEventReturn<GameObject>.Unregister("GetUIPlayer", GetUIPlayer);
        vp_GlobalEvent.Unregister(EventName.GOTOEQUIPUIMODEL, ChangePlayerModel);
        vp_GlobalEvent.Unregister(EventName.EXITEQUIPMODEL, ResetPlayerModel);
        vp_GlobalEvent.Unregister(EventName.GOTOROLE, ResetPlayerModel);
        vp_GlobalEvent.Unregister(EventName.GOTOROLESELECT, ChangeModelHeight);
    }

    private GameObject GetUIPlayer()
    {
        return m_gameobject;  
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        //拖动开始的位置
        m_lastpoint=eventData.position;
    }
    
    public void OnDrag(PointerEventData eventData)
    {        
        // Only horizontal movement counts. Dragging 30 pixels right gives y = -30, a 30-degree
        // turn about y. Storing the current x makes the next step relative to this one.
        m_rotation.y = m_lastpoint.x - eventData.position.x;
        if (m_animator)
            m_animator.transform.Rotate(m_rotation);

        m_lastpoint.x = eventData.position.x;//重置坐标
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }

    public void OnDrop(PointerEventData eventData)
    {
        m_animator.transform.Rotate(m_rotation);
    }

    private void ChangeUIPlayerState()
    {
        // Toggles between aim and idle. Leaving aim snaps the model to (0, 180, 0) through the int
        // overload, then Rotate adds 180, so it ends at 0/360 degrees about y.
        if (m_animator.GetInteger(str_UIPlayerState) == m_state_Aim)
        {
            
            ChangeUIPlayerState(m_state_Idle);//转换到 动画2

            m_rotation.y = 180;
            m_animator.transform.Rotate(m_rotation);
        }
        else
        {
            ChangeUIPlayerState(m_state_Aim);
        }
    }

    private void ChangeUIPlayerState(int _state)
    {
        m_animator.SetInteger(str_UIPlayerState, _state);

        // Idle and hello turn the model to (0, 180, 0). Aim keeps the current facing, including
        // any drag rotation.
        if (_state == m_state_Idle || _state == m_state_Hello)
        {
            m_rotation.y = 180;
            m_animator.transform.localEulerAngles = m_rotation;
        }
        
    }

    /// <summary>
    /// Loads the default weapon's prefab from Resources at "items/" plus its wpn_model and destroys
    /// the previous copy. The new copy takes the placeholder PlayerGun's parent and local
    /// transform, and the placeholder is hidden.
    /// </summary>
    public void ChangeUIPlayerWeapon()
    {
        int weaponindex = SaveManager.Instance.GetDefaultWpnidx();
        StringBuilder getgun = new StringBuilder();
        getgun.Append("items/");
        getgun.Append(PlayerDataManager.GetInstance().m_weaponData[weaponindex].wpn_model);
        if (m_gun)
        {
            Destroy(m_gun);
        }
        m_gun = Instantiate(Resources.Load(getgun.ToString())) as GameObject;
        m_gun.transform.SetParent(m_UIplayerGun.transform.parent);
        m_gun.transform.localPosition = m_UIplayerGun.transform.localPosition;
        m_gun.transform.localRotation = m_UIplayerGun.transform.localRotation;
        m_gun.transform.localScale = m_UIplayerGun.transform.localScale;
        m_UIplayerGun.SetActive(false);
    }

    void InitPlayerModelInfo()
    {
        
        // Wide screens (aspect above 1.9) place the model lower: y is -1023 instead of -985 at
        // rest, and -407.5 instead of -380 at the target scale of 360.
        if ((float)Screen.width / (float)Screen.height > 1.9f)
        {
            m_initPos = new Vector3(-145, -1023, 691);
            m_targetPos = new Vector3(-230.000f, -407.500f, 691.000f);
        }
        else
        {
            m_initPos = new Vector3(-145, -985, 691);
            m_targetPos = new Vector3(-230.000f, -380.000f, 691);
        }
        m_initScale = new Vector3(700, 700, 700);
        m_targetScale = new Vector3(360,360,360);

        DOTween.Complete(m_gameobject.transform);
    }

    public void ChangePlayerModel()
    {
        // Clearing m_isfuwei stops Update from pulling the model back to its initial pose while
        // the target pose is shown.
        m_isfuwei = false;
        if (m_gameobject==null)
        {
            m_gameobject = gameObject;
        }

        m_gameobject.transform.DOLocalMove(m_targetPos,0.5f);
        m_gameobject.transform.DOScale(m_targetScale,0.5f);
        m_gameobject.transform.DORotate(new Vector3(0, 180, 0), 1f);
    }
    
    public void ChangeModelHeight()
    {
        // Always uses the wide-screen target height, whatever the aspect. It takes effect at the
        // next ChangePlayerModel.
        m_targetPos = new Vector3(-230.000f, -407.500f, 691.000f);
    }

    public void ResetPlayerModel()
    {

        m_gameobject.transform.DOLocalMove(m_initPos,0.5f);
        m_gameobject.transform.DOScale(m_initScale,0.5f);
        // Setting the flag back lets Update hold the initial pose on wide screens again.
        m_isfuwei = true;
    }

    void OnEnable()
    {
        // The flag is consumed here, so only the first enable after it is set opens the target
        // pose.
        if (GlobalData.m_exitToEquip)
        {
            GlobalData.m_exitToEquip = false;
            ChangePlayerModel();
        }
    }
}

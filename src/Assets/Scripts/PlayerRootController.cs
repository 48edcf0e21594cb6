/*
 * Moves and orients the player root: a NavMeshAgent walks it toward the target position in player
 * data each frame, holds still while hit points are zero, and sends an arrival event after it
 * stops near the end of a completed path. Events registered in Awake enable the agent, turn the
 * root smoothly to face the battle centre, and switch the camera root to a death view. FixedUpdate
 * steps that turn and, once it ends, can pass control to the camera controller. Sniper sway runs
 * as a coroutine that restarts itself for as long as aiming stays on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class PlayerRootController : MonoBehaviour
{
    //操作
    protected bool m_IsShakeSnip = false;
    public float m_SniperShake = 1f; // rand控制角度的系数
    public float m_SniperShakeFactor = 1f; // rand偏移角度的系数（稳定性系数
    /// <summary>
    /// Stays true until arrival is reported; EventRun sets it again so the next stop can be
    /// reported.
    /// </summary>
    private bool m_beginMove = true;
    private Vector3 m_RootOrignAngle;
    public NavMeshAgent agent;
    //参数
    private Transform m_transform;
    private GameObject m_Police;
    private GameObject m_PUBGDieBox;
    private GameObject m_PUBGCameraPos;
    private GameObject m_Cameroot;
    private Vector3 m_relativePos = Vector3.zero;
    /// <summary>
    /// Destination saved when hit points reach zero; Vector3.zero doubles as "nothing saved".
    /// </summary>
    private Vector3 m_tempTarget;

    private Vector3 m_curposition;
    /// <summary>
    /// Counts frames since the last EventRun in which agent.nextPosition matched the previous
    /// frame; it is not reset when the agent moves.
    /// </summary>
    private int m_equCount = 0;
    private PlayerData m_playerdata;

    private bool m_IsSmoothRotate = false;

    private Quaternion m_targetRotation;
    private Transform m_BattleCenter;
    /// <summary>
    /// Picks the camera follow-up after the turn: 2 turns the camera to the centre, and 0 in
    /// E_Golden1 mode turns it to a fixed angle.
    /// </summary>
    public int m_RotateTag;

    protected virtual void Awake()
    {
        m_transform = this.transform;
        agent = GetComponent<NavMeshAgent>();
        // Agent rotation is off, so only the rotation code in this class sets the root's facing.
        agent.updateRotation = false;
        m_Cameroot = m_transform.Find("CameraRoot").gameObject;
        vp_GlobalEvent<bool>.Register(EventName.SNIPERAIM, EventSniperAim);
        //策划新加
        vp_GlobalEvent.Register(EventName.SLIDEBEGIN, EventSlideBegin);
        vp_GlobalEvent.Register(EventName.SLIDEEND, EventSlideEnd);
        vp_GlobalEvent.Register(GameDefine.EventName.AGENTMOVE, EventRun);
        vp_GlobalEvent<int>.Register(GameDefine.EventName.ROTATETOCENTER, this.EventRotateToCenter);
        vp_TargetEvent<GameDefine.MessageType, object>.Register(this.gameObject, "TargetMessageType", EventMessageHandle);
        vp_GlobalEvent<int>.Register(EventName.GAME_START, this.GameStart);
        vp_GlobalEvent.Register(EventName.PUBG_ROLE_FAIL, this.PUBGFailBattle);
    }


    void Start()
    {
        // Find returns null for a missing child, so reading .gameObject throws if PUBGBOX or
        // PUBGCamera is absent.
        m_PUBGDieBox = m_transform.Find("PUBGBOX").gameObject;
        m_PUBGCameraPos = m_transform.Find("PUBGCamera").gameObject;
        // Recorded once; every sway pass picks its random offset around this starting pose.
        m_RootOrignAngle = this.transform.localEulerAngles;
        // Fetched once; while it is null, Update only logs an error each frame.
        m_playerdata = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);

    }

    void OnDestroy()
    {
        vp_GlobalEvent<bool>.Unregister(EventName.SNIPERAIM, EventSniperAim);
        vp_GlobalEvent.Unregister(EventName.SLIDEBEGIN, EventSlideBegin);
        vp_GlobalEvent.Unregister(EventName.SLIDEEND, EventSlideEnd);
        vp_GlobalEvent.Unregister(EventName.PUBG_ROLE_FAIL, this.PUBGFailBattle);
        vp_GlobalEvent.Unregister(GameDefine.EventName.AGENTMOVE, EventRun);
        vp_GlobalEvent<int>.Unregister(GameDefine.EventName.ROTATETOCENTER, this.EventRotateToCenter);
        vp_TargetEvent<GameDefine.MessageType, object>.Unregister(this.gameObject, "TargetMessageType", EventMessageHandle);
        vp_GlobalEvent<int>.Unregister(GameDefine.EventName.GAME_START, this.GameStart);
    }

    void GameStart(int hide)
    {
        agent.enabled = true;
    }

    void PUBGFailBattle()
    {
        // Shows the death box and copies the PUBGCamera child's local pose onto the camera root.
        m_PUBGDieBox.SetActive(true);
        m_Cameroot.transform.localPosition = m_PUBGCameraPos.transform.localPosition;
        m_Cameroot.transform.localRotation = m_PUBGCameraPos.transform.localRotation;
    }

    public void MeshRenderShow(bool show)
    {
        // Renderers on inactive children are not returned, so they keep their current state.
        MeshRenderer[] render = this.GetComponentsInChildren<MeshRenderer>();
        foreach (var item in render)
        {
            item.enabled = show;
        }
    }

    void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
    {
        switch (_msgType)
        {
            case GameDefine.MessageType.MSG_PLAYERAGENTENABLE:
                // The argument must be a boxed bool, or the cast throws.
                agent.enabled = (bool)_arg;
                break;
        }
    }
	
    void EventRotateToCenter(int _tag)
    {
        // Tag 1 means no turn.
        if (_tag == 1) return;
        m_RotateTag = _tag;
        if (m_transform)
        {
            m_BattleCenter = vp_GlobalEventReturn<Transform>.Send(EventName.BATTLEGROUNDCENTER);
            if (m_BattleCenter)
            {
                PlayerDataManager.GetInstance().IsAssistAim = false;
                m_IsSmoothRotate = true;
                // The centre is flattened to the player's height so the turn is yaw only; this
                // moves the shared centre Transform itself.
                m_BattleCenter.position = new Vector3(m_BattleCenter.position.x, m_transform.position.y, m_BattleCenter.position.z);
                m_relativePos = m_BattleCenter.position - m_transform.position;
                // Example: player at (0,0,0), centre flattened to (0,0,10), so the relative vector
                // is (0,0,10) and the target faces +Z.
                m_targetRotation = Quaternion.LookRotation(m_relativePos);
                BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_CameraRoot);
            }
        }
    }

    void FixedUpdate()
    {
        if (m_IsSmoothRotate)
        {
            // Each step covers 5×deltaTime of the remaining gap, for example 10% when deltaTime is
            // 0.02, so the turn slows near the end.
            m_transform.rotation = Quaternion.Lerp(this.transform.rotation, m_targetRotation, Time.deltaTime * 5.0f);
            if (Vector3.Distance(m_transform.rotation.eulerAngles, m_targetRotation.eulerAngles) < 1)
            {
                m_IsSmoothRotate = false;
                if (m_RotateTag == 2)
                {
                    var cameraController = vp_GlobalEventReturn<CameraRootController>.Send(EventName.GETCAMARE);
                    cameraController.RotateToCenter();
                }
                else if (m_RotateTag == 0 && GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden1)
                {
                    var cameraController = vp_GlobalEventReturn<CameraRootController>.Send(EventName.GETCAMARE);
                    cameraController.RotateToTarget(new Vector3(5, -30, 0));
                }
            }
            // Touch input is disabled on every step of the turn, including the last one.
            BattleUIManager.Instance.SetTouchEnable(false);
        }
    }

    void EventRun()
    {
        m_equCount = 0;
        m_beginMove = true;
    }

    protected virtual void EventSlideBegin() { }

    IEnumerator SlowSpeed(float _value)
    {
        float count = _value;
        Vector3 sp = this.agent.velocity;
        while (count > 0.1f)
        {
            // Velocity halves each frame, for example 8, 4, 2, 1.
            sp /= 2;
            this.agent.velocity = sp;
            yield return null;
        }
    }
    
    protected virtual void EventSlideEnd() { }

    protected virtual void EventSniperAim(bool _value)
    {
        // Aiming off only clears the flag, which ends the sway loop after its current pass.
        var data = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        m_IsShakeSnip = _value;
        if (m_IsShakeSnip)
        {
            m_IsShakeSnip = _value;                 // 设置为精确瞄准
            // The sway amplitude comes from the weapon's stability angle.
            m_SniperShake = (float)data.WeaponData.stability_angle;

            SniperShake();
        }
    }


    void Update()
    {

        // At game over the agent is stopped and every other step is skipped.
        if (PlayerDataManager.GetInstance().m_IsGameOver)
        {
            if (this.agent.isActiveAndEnabled)
            {
                this.agent.Stop(true);
            }
            return;
        }

        // On the first frame at zero hit points, the destination is saved and the agent is parked
        // where it stands; revival restores it once.
        if (m_playerdata != null && m_playerdata.Hero_CurHP == 0 && m_tempTarget == Vector3.zero)
        {
            m_tempTarget = agent.destination;
            agent.SetDestination(this.transform.position);
        }
        else if (m_playerdata != null && m_playerdata.Hero_CurHP > 0 && m_tempTarget != Vector3.zero)
        {
            agent.SetDestination(m_tempTarget);
            m_tempTarget = Vector3.zero;
        }

        if (m_playerdata != null && m_playerdata.Hero_CurHP > 0)
        {
            if (!this.agent.isActiveAndEnabled)
            { 
                return;
            }
            // Rewritten every frame from m_TargetPos, so while alive this replaces any restored
            // destination.
            agent.destination = m_playerdata.m_TargetPos;
            // Arrival needs the flag set, more than five unchanged frames, a complete path and at
            // most 0.5 units remaining.
            if (m_beginMove && m_curposition == agent.nextPosition)
            {

                this.m_equCount++;
                if (m_equCount > 5)
                {
                    if (agent.pathStatus == NavMeshPathStatus.PathComplete && agent.remainingDistance <= 0.5)
                    {
                        vp_GlobalEvent.Send(EventName.REACHTARGET);
                        m_beginMove = false;
                        return;
                    }
                }
            }
            // Saved after the check so the next frame compares against this one.
            this.m_curposition = agent.nextPosition;
        }
        else if (m_playerdata == null)
        {
            LogSystem.Logger.LogError("playerdata is null");
        }
    }


    /// <summary>
    /// Example: (7, 5, -5) returns 5 and (-9, 5, -5) returns -5. The upper bound is tested first,
    /// so it wins if the bounds are reversed.
    /// </summary>
    float limitValue(float curvalue, float limitvalueup, float limitvaluedown)
    {
        if (curvalue > limitvalueup)
        {
            return limitvalueup;
        }
        else if (curvalue < limitvaluedown)
        {
            return limitvaluedown;
        }
        return curvalue;
    }

    public void SniperShake()
    {
        // Started by name so it can be stopped by name; each pass lasts 2 seconds.
        base.StartCoroutine("SniperShakeFrame", 2f);
    }
    IEnumerator SniperShakeFrame(float duration)
    {
        // 记录原始的角度值
        Vector3 angles = m_RootOrignAngle;
        // After the original angle is subtracted, each offset lies within ±m_SniperShake; for
        // example, 1.5 gives offsets in [-1.5, 1.5].
        float shakeX = UnityEngine.Random.Range(m_RootOrignAngle.x - m_SniperShake, m_RootOrignAngle.x + m_SniperShake);
        float shakeY = UnityEngine.Random.Range(m_RootOrignAngle.y - m_SniperShake, m_RootOrignAngle.y + m_SniperShake);
        // 计算当前要偏移的量
        shakeX -= angles.x;
        // 由于是角度，可以做一个差值min选出更合适的摇摆方向
        if (shakeX > 180f) shakeX -= 360f;
        if (shakeX < -180f) shakeX += 360f;
        shakeY -= angles.y;
        float tim = duration;
        
        // Offsets beyond twice the amplitude are dropped: the pass waits one frame without
        // rotating.
        if (Mathf.Abs(shakeY) > m_SniperShake * 2f || Mathf.Abs(shakeX) > m_SniperShake * 2f)
        {
            shakeX = 0; shakeY = 0; tim = 0;
            yield return null;
        }
        // deltaTime is read once and reused on every frame. With duration 2 and pre 0.02, 100
        // frames each rotate 1% of the offset about local X, then Y.
        float pre = Time.deltaTime;
        while (tim > 0)
        {
            yield return null;
            tim -= pre;
            transform.Rotate(Vector3.right, pre / duration * shakeX);
            transform.Rotate(Vector3.up, pre / duration * shakeY);
        }
        if (m_IsShakeSnip)          // 持续摇摆
        {
            // Each new pass picks a fresh offset, and rotations from earlier passes stay applied.
            SniperShake();
        }
        yield break;
    }
}

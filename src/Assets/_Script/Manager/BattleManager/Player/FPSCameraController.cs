/*
 * Drives the player camera: field-of-view changes between first- and third-person aiming, weapon
 * recoil and its recovery, explosion shake, a sideways shoulder shift, a victory FOV pulse, and a
 * slow-motion camera that rides along a fired bullet. Awake and OnDestroy register and unregister
 * the global events that trigger these effects. Start records the camera's starting local angle
 * and position, which the recoil, explosion and bullet-camera effects later return to. Recoil
 * works in two halves: ShootFire starts the Shake coroutine, which clears m_IsBackToNormal so that
 * UpdateShakeBack eases the angle back to m_OrignAngle in later frames. Update runs all per-frame
 * steps in a fixed order and then the FOV transition flagged by m_ChangeCamera.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class FPSCameraController : MonoBehaviour
{
    /// <summary>
    /// minFov and maxFov are overwritten by the aim methods. They act as the clamp bounds for the
    /// Update FOV transition and the victory coroutines.
    /// </summary>
    public float minFov = 15f;
    public float maxFov = 45f;
    /// <summary>
    /// Start and end FOVs used to compute the per-frame steps of the victory zoom.
    /// </summary>
    private float m_VectoryFovBegin = 40f;
    private float m_vectoryFovEnd = 50f;

    private const string Player = "Police";
    private Transform m_parentTransform;
    public Transform followTarget;

    public Transform m_transform;//相机参考物体

    /// <summary>
    /// Current angles mapped into roughly -180..180 so they can be compared with m_OrignAngle.
    /// </summary>
    public Vector3 m_CurAngle;
    public Vector3 m_OrignAngle;
    public Vector3 m_OrignPosition;
    public Vector3 m_LeftPosition;
    public Vector3 m_RightPosition;

    public Vector3 m_TargetPosition;

    public float sensitivity = 0.25f;

    public float m_MaxupValue = 3.0f;  //定义最大后坐（镜射量）
    public float m_upValue = 0.3f;
    public float m_dowmValue = 0.1f;
    public float m_shakeValue = 0.3f;
    protected float m_curshakeTime = 2.5f;//抖动时间
    public float m_back_speed = 0.25f;//回复速度
    /// <summary>
    /// While false, UpdateShakeBack pulls the camera back toward m_OrignAngle every frame.
    /// </summary>
    private bool m_IsBackToNormal = true;

    private Vector3 m_moveper_value;
    private bool m_IsCameraMove;


    public bool m_ChangeCamera;
    public bool IsFirst;
    public float smooth;

    private bool m_IsRPG = false;

    public float m_recoil;

    /// <summary>
    /// Local position captured by BeginDetlaShack; the offset in m_deltaPos is added to it while
    /// m_IsDeltaShack is set.
    /// </summary>
    public Vector3 m_deltaShackOrgPos;
    public Vector3 m_deltaOrgRotation;
    public Vector3 m_deltaPos = Vector3.zero;
    public bool m_IsDeltaShack = false;

    private bool m_isExplosion = false;
    private Vector3 shakeRotate;
    private Vector3 shakeBaseRotate;
    private float m_preValue;
    private float m_limitTime;

    /// <summary>
    /// Starting amplitudes for explosion shake: event type 1 uses maxShake and type 2 uses
    /// axeShake.
    /// </summary>
    float maxShake = 0.75f;   //手雷后坐力参数
    float axeShake = 1f;    //撞击后坐力参数

    private float ShakeValue = 0;

    /// <summary>
    /// On each reversal, the explosion amplitude is scaled by m_ShakeFactor and the step velocity
    /// by m_preFactor.
    /// </summary>
    private float m_ShakeFactor = 0.7f;
    private float m_preFactor = 0.7f; 

    private bool m_IsLastBullet = false;
    private PlayerData m_playerdata;
    private Transform m_bulllet;
    private Transform m_bullletCameraRoot;

    private Vector3 m_bulletPosiotion;

    private float m_BulletTargetDis;
    private int RotateDir;
    private float RotateSpeef;
    private float RotateY;

    private Shoot m_shoot;

    public void SetIsFirst(bool _value)//SetIsFirst(bool）函数里加参判断是否是第一人称
    {
        IsFirst = _value;

    }
    public void SetSmooth(float _value)
    {
        sensitivity = _value;
    }
    public float GetSmooth()
    {
        return sensitivity;
    }
    /// <summary>
    /// Constant 0.5, independent of the current sensitivity.
    /// </summary>
    public float GetSmoothUnit()//中间强度
    {
        return 0.5f;
    }
    public float GetFovUnit()
    {
        return 10;
    }
    void Awake()
    {
        RegisterAll();
    }
    void OnDestroy()
    {
        UnregisterAll();
    }
    void RegisterAll()
    {
        vp_GlobalEvent<int>.Register(EventName.MOVEDIR,EventCameraMove);
        vp_GlobalEvent.Register(EventName.GAMESUCESS, EventGameSucess);
        vp_GlobalEvent<int,Vector3>.Register(EventName.SHAKECAMERA, EventExplosionShake);
        vp_GlobalEvent<GameDefine.MessageType, object>.Register("GlobalMessageType", EventMessageHandle);
        vp_GlobalEvent<float>.Register(EventName.BULLETTARGETDIS, EventTargetDis);
        vp_GlobalEvent<float>.Register(EventName.BULLETCLOSE,EventGetClose);
    }
    void UnregisterAll()
    {
        vp_GlobalEvent<int>.Unregister(EventName.MOVEDIR, EventCameraMove);
        vp_GlobalEvent.Unregister(EventName.GAMESUCESS, EventGameSucess);
        vp_GlobalEvent<int,Vector3>.Unregister(EventName.SHAKECAMERA, EventExplosionShake);
        vp_GlobalEvent<GameDefine.MessageType, object>.Unregister("GlobalMessageType", EventMessageHandle);
        vp_GlobalEvent<float>.Unregister(EventName.BULLETTARGETDIS, EventTargetDis);
        vp_GlobalEvent<float>.Unregister(EventName.BULLETCLOSE, EventGetClose);

    }

    /// <summary>
    /// The object named CameraRoot becomes both the follow target and the parent that is restored
    /// after the bullet camera ends.
    /// </summary>
    void Start()
    {
        GameObject _camera_root = GameObject.Find("CameraRoot");
        if(_camera_root != null)
        {
            followTarget = _camera_root.transform;
            m_parentTransform = followTarget;
        }  

        m_OrignAngle = transform.localEulerAngles;
        m_OrignAngle = AngleCorrect(m_OrignAngle);
        m_OrignPosition = transform.localPosition;
        // Vector3.left * 1.3 shifts x by -1.3, so the "right" shoulder target lies 1.3 units along
        // local negative x from the start.
        m_RightPosition = m_OrignPosition + Vector3.left * 1.3f;
        m_LeftPosition = m_OrignPosition;
        m_TargetPosition = m_LeftPosition;
        m_CurAngle = m_OrignAngle;


        m_transform = transform;

        smooth = 0.25f;
        maxFov = 45f;
        Camera.main.fieldOfView = maxFov;

        shakeRotate = new Vector3(5f, 0f, 0f);

        m_isExplosion = false;
        RotateDir = -1;
        RotateSpeef = 0.01f;

        m_bulletPosiotion = new Vector3(0, -0.005f, -0.6f);

        m_shoot = GetComponent<Shoot>();
    }

    /// <summary>
    /// Unity reports euler angles in 0..360. This converts each axis to a signed angle, for example
    /// 350 becomes -10, so offsets around zero compare correctly.
    /// </summary>
    Vector3 AngleCorrect(Vector3 _orgAngles)
    {
        _orgAngles.x = AngleReset(_orgAngles.x);
        _orgAngles.y = AngleReset(_orgAngles.y);
        _orgAngles.z = AngleReset(_orgAngles.z);
        return _orgAngles;
    }

    /// <summary>
    /// Only one 360 correction is applied, which is enough for inputs between -540 and 540.
    /// </summary>
    float AngleReset(float _value)
    {
        if (_value > 180f)
        {
            _value -= 360f;
        }

        if (_value < -180f)
        {
            _value += 360f;
        }
        return _value;
    }

    public void CameraMoveVectory()
    {
    }

    /// <summary>
    /// Type 0 clears the RPG flag, type 1 sets it and zooms to a fixed FOV of 15, and type 2 does
    /// nothing.
    /// </summary>
    public void CameraMoveFirst(int _type)
    {
        switch(_type)
        {
            case 0:
                m_IsRPG = false;
                break;
            case 1:
                m_IsRPG = true;
                CameraMoveFirst();
                break;
            case 2:
                break;
        }
    }

    /// <summary>
    /// Aborts with an error unless PlayerData has a positive aim_fov. If the camera is already
    /// first person, a coroutine animates the FOV. Otherwise m_ChangeCamera is set so that Update
    /// narrows the FOV from 45 to the aim FOV.
    /// </summary>
    public void CameraMoveFirst()
    {
        m_playerdata = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        if(m_playerdata == null || m_playerdata.WeaponData == null || m_playerdata.WeaponData.aim_fov <= 0)
        {
            LogSystem.Logger.LogError("CameraMoveFirst Failed,Data is null !");
            return;
        }     
        if (IsFirst)//是第一人称时
        {
            m_ChangeCamera = false;
            float targetview = (float)m_playerdata.WeaponData.aim_fov;
            if (m_IsRPG)
            {
                targetview = 15;
            }

            float _nowval = Camera.main.fieldOfView;

            float _value = 1.5f;
            minFov = 0;
            maxFov = 0;
			
			if(_nowval > targetview)
            {
                // Example: current FOV 45 and aim FOV 30 give a speed of -1.5*15 = -22.5 with
                // bounds 30..45. Spread over the coroutine's 0.5 s, that is -45 per second, so the
                // FOV hits the clamp at 30 after about 0.33 s.
                _value *= -1;
                minFov = targetview;
                maxFov = _nowval;
            }
			else
			{
                minFov = _nowval;
                maxFov = targetview;
            }

            _value *=(maxFov - minFov);

            StartCoroutine(CameraMoveFov(targetview, _value, 0.5f, minFov,maxFov,0.25f));        
        }
        else
        {
			
            m_ChangeCamera = true;
            minFov = (float)m_playerdata.WeaponData.aim_fov;
            if (m_IsRPG == true)
            {
                minFov= 15;
            }
            maxFov = 45f;
        }
        // Whichever branch ran, the camera ends in first person and broadcasts "IsFirst". The RPG
        // flag is reset so it applies to this call only.
        IsFirst = true;

        vp_GlobalEvent<bool>.Send("IsFirst",IsFirst);
        m_IsRPG = false;

    }

    /// <summary>
    /// Only maxFov changes here. Update then widens the FOV from its current value toward 45, with
    /// minFov left over from the last aim as the lower clamp.
    /// </summary>
    public void CameraMoveThird()
    {
        m_IsRPG = false;
        m_ChangeCamera = true;
        maxFov = 45f;
        IsFirst = false;
        vp_GlobalEvent<bool>.Send("IsFirst", IsFirst);

    }

    IEnumerator CameraMoveFov(float _targetFov, float _speed, float _time, float _down,float _up, float _delay)
    {
        float fov = Camera.main.fieldOfView;
        // The start delay applies only when narrowing, i.e. when zooming in.
        if (fov > _targetFov)
        {
            float delay = _delay;
            while (delay > 0)
            {
                delay -= Time.deltaTime;
                yield return null;
            }
        }
        float tim = _time;
        while (tim > 0)
        {
            tim -= Time.deltaTime;
            fov += _speed * Time.deltaTime/_time;
            fov = Mathf.Clamp(fov, _down, _up);
            Camera.main.fieldOfView = fov;
            yield return null;
        }
        // Snaps to the exact target after the timed loop, whatever the clamped value was.
        Camera.main.fieldOfView = _targetFov;
    }

    /// <summary>
    /// Recoil parameters are reloaded from the weapon data on every shot, so a weapon change takes
    /// effect on the next shot. The shot count is incremented after firing and gates the horizontal
    /// sway in Shake.
    /// </summary>
    public void ShootFire()
    {
        PlayerData _playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        m_MaxupValue = (float)_playerData.WeaponData.max_value;
        m_back_speed =(float)_playerData.WeaponData.back_speed;
        m_dowmValue = (float)_playerData.WeaponData.down_value;
        m_upValue = (float)_playerData.WeaponData.up_value;
        m_shakeValue = (float)_playerData.WeaponData.shake_value;
        m_CurAngle = m_transform.localEulerAngles;
        m_recoil = (float)_playerData.WeaponData.Weapon_recoil;
        RecoilEffect();
        GetComponent<Shoot>().Fire();
        m_shoot.m_shootCount++;
    }

    public void ChangeWeapon()
    {
        GetComponent<Shoot>().InitByData();
    }


    private void CountRecover()
    {
        m_shoot.m_shootCount = 0;
    }

    public void RecoilEffect()
    {
        // Started by name so it can also be stopped by name. The argument 1.5 sets both the step
        // count and the per-step fraction in Shake.
        StartCoroutine("Shake",1.5f); 
    }
    /// <summary>
    /// Pitch kick shakeX is drawn from [down, up]. Yaw is drawn within ±shake_value around the
    /// origin yaw, except on the first three shots (count 0 to 2), which use the origin yaw
    /// exactly.
    /// </summary>
    private IEnumerator Shake(float _value)
    {
        //计算抖动范围
        float shakeX = Random.Range(m_dowmValue,m_upValue);
        float shakeY = Random.Range(m_OrignAngle.y- m_shakeValue, m_OrignAngle.y + m_shakeValue);
        if (m_shoot.m_shootCount < 3)
        {
            shakeY = m_OrignAngle.y;
        }

        if(m_transform.localEulerAngles.x > 180)
        {
            m_CurAngle.x = m_transform.localEulerAngles.x - 360;
        }
        else
        {
            if(m_transform.localEulerAngles.x < -180)
            {
                m_CurAngle.x = m_transform.localEulerAngles.x + 360;
            }
            else
            {
                m_CurAngle.x = m_transform.localEulerAngles.x;
            }
        }

        if (m_transform.localEulerAngles.y > 180)
        {
            m_CurAngle.y = m_transform.localEulerAngles.y - 360;
        }
        else
        {
            if (m_transform.localEulerAngles.y < -180)
            {
                m_CurAngle.y = m_transform.localEulerAngles.y + 360;
            }
            else
            {
                m_CurAngle.y = m_transform.localEulerAngles.y;
            }
        }

        // Once pitch has drifted from the origin by more than |origin.x - max*recoil|, further
        // shots add no pitch. Example: origin 0, max 3 and recoil 1 give a 3° limit.
        if (Mathf.Abs(Mathf.Abs(m_CurAngle.x - m_OrignAngle.x)) > Mathf.Abs(m_OrignAngle.x - m_MaxupValue*m_recoil))
        {
            shakeX = 0;
            m_IsBackToNormal = false;
        }
        
        float tim = _value;
        m_curshakeTime = tim;
        // With _value 1.5 and steps of 0.5, the loop runs three frames of 0.5/1.5 each, so the
        // full shakeX is applied over three frames.
        while (tim > 0)
        {
            yield return null;
            tim -= 0.5f;
            m_curshakeTime = tim;
            m_transform.Rotate(Vector3.left, (0.5f / _value) * shakeX);
            m_transform.Rotate(Vector3.up, (0.5f / _value) * shakeY);
        }

        // Starts recovery. UpdateShakeBack runs in the same frames as the kick, not only after it.
        m_IsBackToNormal = false;
    }

    public float GetShakeTime()
    {
        return 2.5f;
    }
    void Update () 
	{
        // Order matters: the FOV transition below reads Camera.main.fieldOfView after all
        // positional and angular effects have run this frame.
        UpdateRLMove();

        BulletCameraUpdate();

        UpdateExplosion();
        UpdateShakeBack();
        UpDateposition();

        if(m_ChangeCamera)
        {
            if(IsFirst)
            {
                float _nowval = Camera.main.fieldOfView;
                if(_nowval <= minFov)
                {
                    m_ChangeCamera = false;
                }

                // The rate is |max-min|/sensitivity degrees per second, so sensitivity is the time
                // for a full sweep. Example: 45 to 30 with 0.25 gives 60°/s and takes 0.25 s. The
                // stop check runs before the step, so one more clamped frame runs after the bound
                // is reached.
                _nowval -= Mathf.Abs(maxFov - minFov)/sensitivity * Time.deltaTime; 
                _nowval = Mathf.Clamp(_nowval,minFov,maxFov);
                Camera.main.fieldOfView = _nowval;
            }
            else
            {
                float _nowval = Camera.main.fieldOfView;
                if(_nowval >= maxFov)
                {
                    m_ChangeCamera = false;
                }

                _nowval += Mathf.Abs(maxFov - minFov)/sensitivity * Time.deltaTime; 
                _nowval = Mathf.Clamp(_nowval,minFov,maxFov);
                Camera.main.fieldOfView = _nowval;
            }
        }
    }

    /// <summary>
    /// Ticks the ShockScreenCtrl singleton every frame. While a delta shake is active, the local
    /// position is the saved origin plus the offset supplied by AddDetlaPos.
    /// </summary>
    public void UpDateposition()
    {
        ShockScreenCtrl.Instance.Update();
        if(m_IsDeltaShack)
        {
            m_transform.localPosition = m_deltaShackOrgPos + m_deltaPos;
        }
        

    }

    /// <summary>
    /// Captures the pose to restore later and switches the common event mask through
    /// HideEventMask(false, ...).
    /// </summary>
    public void BeginDetlaShack()
    {
        BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
        m_IsDeltaShack = true;
        m_deltaPos = Vector3.zero;
        m_deltaShackOrgPos = m_transform.localPosition;
        m_deltaOrgRotation = m_transform.eulerAngles;
    }

    public void AddDetlaPos(Vector3 _pos)
    {
        m_deltaPos = _pos;
    }

    /// <summary>
    /// Restores the saved position only if a shake was actually started.
    /// </summary>
    public void EndDetlaShack()
    {
        BattleUIManager.Instance.HideEventMask(true, BattleUIManager.HideMaskType.E_commom);
        if (m_IsDeltaShack)
        {
            m_deltaPos = Vector3.zero;
            m_transform.localPosition = m_deltaShackOrgPos;
        }
        m_IsDeltaShack = false;
    }

    private void UpdateShakeBack()
    {
        if(!m_IsBackToNormal)
        {
            float _minVal = 0.08f;
            // Step in degrees per frame. Example: back_speed 0.25 at dt 0.016 gives 0.4° per
            // frame. Each axis more than 0.08° from the origin moves one step toward it, and z is
            // forced to 0.
            float _flow = m_back_speed * Time.deltaTime * 100f;
            if (m_transform.localEulerAngles.x > 180)
            {
                m_CurAngle.x = m_transform.localEulerAngles.x - 360;
            }
            else
            {
                if (m_transform.localEulerAngles.x < -180)
                {
                    m_CurAngle.x = m_transform.localEulerAngles.x + 360;
                }
                else
                {
                    m_CurAngle.x = m_transform.localEulerAngles.x;
                }
            }

            if (m_transform.localEulerAngles.y > 180)
            {
                m_CurAngle.y = m_transform.localEulerAngles.y - 360;
            }
            else
            {
                if (m_transform.localEulerAngles.y < -180)
                {
                    m_CurAngle.y = m_transform.localEulerAngles.y + 360;
                }
                else
                {
                    m_CurAngle.y = m_transform.localEulerAngles.y;
                }
            }

            if (m_CurAngle.x - m_OrignAngle.x > _minVal)
            {
                m_transform.localEulerAngles = new Vector3(m_transform.localEulerAngles.x - _flow, m_transform.localEulerAngles.y, 0);
            }
            if (m_CurAngle.x - m_OrignAngle.x < -_minVal)
            {
                m_transform.localEulerAngles = new Vector3(m_transform.localEulerAngles.x + _flow, m_transform.localEulerAngles.y, 0);
            }
            if (m_CurAngle.y - m_OrignAngle.y > _minVal)
            {
                m_transform.localEulerAngles = new Vector3(m_transform.localEulerAngles.x, m_transform.localEulerAngles.y - _flow, 0);
            }
            if (m_CurAngle.y - m_OrignAngle.y < -_minVal)
            {
                m_transform.localEulerAngles = new Vector3(m_transform.localEulerAngles.x, m_transform.localEulerAngles.y + _flow, 0);
            }
            // Within 0.08° on both axes, the camera snaps exactly to the origin and ends recovery.
            // The shot count is reset only after a burst of more than three shots.
            if (Mathf.Abs(m_CurAngle.y - m_OrignAngle.y) < _minVal && Mathf.Abs(m_CurAngle.x - m_OrignAngle.x) < _minVal)
            {
                m_IsBackToNormal = true;
                m_transform.localEulerAngles = m_OrignAngle;
                if (m_shoot.m_shootCount > 3)
                {
                    m_shoot.m_shootCount = 0;
                }
            }
        }
    }

    /// <summary>
    /// Applies only in third person. A negative value selects the start (left) position; any other
    /// value selects the right one. UpdateRLMove then eases toward the chosen position.
    /// </summary>
    void EventCameraMove(int _value)
    {
        int _type = _value;
        m_moveper_value = Vector3.zero;
        if (IsFirst == false)
        {
            if (_type < 0)
            {
                m_TargetPosition = m_LeftPosition;
            }
            else
            {
                m_TargetPosition = m_RightPosition;
            }
            m_IsCameraMove = true;
        }
    }

    /// <summary>
    /// Moves a tenth of the remaining x gap each frame. The direction comes from the sign of the
    /// target x, not from where the camera currently is.
    /// </summary>
    IEnumerator MoveCamera(Vector3 _value)
    {
        while (Mathf.Abs(m_transform.localPosition.x - _value.x) > 0.05f)
        {
            Vector3 per_value;

            if (_value.x > 0)
            {
                per_value.x = Mathf.Abs(m_transform.localPosition.x - _value.x) / 10;
                per_value.y = 0;
                per_value.z = 0;
                m_transform.localPosition += per_value;
            }

            else
            {
                per_value.x = Mathf.Abs(m_transform.localPosition.x - _value.x) / 10;
                per_value.y = 0;
                per_value.z = 0;
                m_transform.localPosition -= per_value;

            }
            yield return null;
        }

        m_transform.localPosition = _value;
    }

    /// <summary>
    /// Each frame covers a tenth of the remaining gap, an exponential ease. A 1.3 gap needs about
    /// 31 frames to fall under 0.05, and the remainder is left without snapping.
    /// </summary>
    void UpdateRLMove()
    {
        if (m_IsCameraMove)
        {
            m_moveper_value.x = Mathf.Abs(m_transform.localPosition.x - m_TargetPosition.x) / 10;
            m_moveper_value.y = 0;
            m_moveper_value.z = 0;

            if (m_TargetPosition.x > m_transform.localPosition.x)
            {

                m_transform.localPosition += m_moveper_value;
            }

            else
            {

                m_transform.localPosition -= m_moveper_value;

            }


            if (Mathf.Abs(m_transform.localPosition.x - m_TargetPosition.x) < 0.05f)
            {
                m_IsCameraMove = false;
            }
        }
    }

    /// <summary>
    /// When zoomed in below 30 FOV, the victory zoom waits 0.4 s instead of 0.1 s.
    /// </summary>
    void EventGameSucess()
    {
        float _FoV = Camera.main.fieldOfView;
        if(_FoV < 30)
        {
            TimerUtil.In(0.4f, GameSucess); 
        }
        else
        {
            TimerUtil.In(0.1f, GameSucess); 
        }
    }

    void GameSucess()
    {
        float _FoV = Camera.main.fieldOfView;
        // The per-frame step is computed once from this frame's deltaTime. Example: FOV 45 at dt
        // 0.02 gives (45-40)*0.02 = +0.1 per frame for one second, clamped to minFov..maxFov.
        // GameSucessEnd then steps by (40-50)*dt.
        float _speed = (_FoV - m_VectoryFovBegin) * Time.deltaTime / 1f;
        StartCoroutine("GameSucessBegin", _speed);
    }

    IEnumerator GameSucessBegin(float _value)
    {
        float tim = 1f;
        while (tim > 0)
        {
            tim -= Time.deltaTime;
            float fov = Camera.main.fieldOfView;
            fov += _value;
            fov = Mathf.Clamp(fov, minFov, maxFov);
            Camera.main.fieldOfView = fov;
            yield return null;
        }

        float prefov = (m_VectoryFovBegin - m_vectoryFovEnd) * Time.deltaTime / 1f;
        StartCoroutine("GameSucessEnd", prefov);
    }

    IEnumerator GameSucessEnd(float _value)
    {
        float tim = 1f;
        while (tim > 0)
        {
            tim -= Time.deltaTime;
            float fov = Camera.main.fieldOfView;
            fov += _value;
            fov = Mathf.Clamp(fov, minFov, maxFov);
            Camera.main.fieldOfView = fov;
            yield return null;
        }
    }

    void EventExplosionShake(int _type,Vector3 pos)
    {

        // Explosions more than 25 units from CameraRoot are ignored.
        if (m_parentTransform && Vector3.Distance(m_parentTransform.position, pos) > 25) return;
        shakeRotate = Vector3.zero;
        shakeBaseRotate = m_transform.localEulerAngles;
        m_isExplosion = true;
        if (_type == 1)
        {
            ShakeValue = maxShake;
        }
        else if (_type == 2)
        {
            ShakeValue = axeShake;
        }
        else
        {
            return;
        }
        // m_preValue is the per-step velocity and ShakeValue the current amplitude. Type 1 starts
        // with velocity 0.75*0.7 = 0.525.
        m_preValue = ShakeValue * m_preFactor;
        
    }

    /// <summary>
    /// Damped pitch oscillation. The offset advances by velocity each frame, and crossing
    /// ±amplitude flips the sign and shrinks both by 0.7. Type 1 amplitudes run 0.75, 0.525,
    /// 0.3675, 0.257, 0.18, and the shake stops and snaps to the origin angle once amplitude falls
    /// below 0.25 or velocity below 0.08.
    /// </summary>
    void UpdateExplosion()
    {
        if(m_isExplosion)
        {
            if(Mathf.Abs(ShakeValue) < 0.25f || Mathf.Abs(m_preValue) < 0.08f)
            {
                m_transform.localEulerAngles = m_OrignAngle;
                m_isExplosion = false;
                return;
            }
            else if(shakeRotate.x > 0 && ShakeValue > 0)
            {
                if(shakeRotate.x > ShakeValue )
                {
                    if(ShakeValue > 0)
                    {
                        ShakeValue = Mathf.Abs(ShakeValue) * m_ShakeFactor;
                    }
                    else
                    {
                        ShakeValue = -Mathf.Abs(ShakeValue) * m_ShakeFactor;
                    }

                    ShakeValue = -1f * Mathf.Abs(ShakeValue);
                    m_preValue = -1f * Mathf.Abs(m_preValue) * m_preFactor;
                }
            }
            else if(shakeRotate.x < 0 && ShakeValue < 0)
            {
                if(shakeRotate.x < ShakeValue )
                {
                    if(ShakeValue > 0)
                    {
                        ShakeValue = Mathf.Abs(ShakeValue) * m_ShakeFactor;
                    }
                    else
                    {
                        ShakeValue = -Mathf.Abs(ShakeValue) * m_ShakeFactor;
                    }
                    ShakeValue = Mathf.Abs(ShakeValue);
                    m_preValue = Mathf.Abs(m_preValue) * m_preFactor;
                }
            }
            // Capping dt at 0.008 limits a step to 0.8 times the velocity. Slow frames therefore
            // lengthen the shake instead of overshooting the amplitude.
            m_limitTime = Time.deltaTime;
            if(m_limitTime > 0.008f)
            {
                m_limitTime = 0.008f;
            }
            shakeRotate.x += m_preValue*m_limitTime*100f;
            // Keeps the offset near zero if it crosses 300.
            if(shakeRotate.x>300)
            {
                shakeRotate.x -= 360;
            }
            m_transform.localEulerAngles = shakeRotate + shakeBaseRotate;
        }
    }

    /// <summary>
    /// Looks up the bullet's BulletCameraRoot, zooms to FOV 15, slows time to 0.01, pauses effects
    /// and stops firing. The camera is then reparented under the bullet and lerped to a point just
    /// behind it. When the lerp finishes, BeginRotate enables the orbit in BulletCameraUpdate.
    /// </summary>
    void EventLastbullet()
    {
        if (m_bulllet == null || m_bulllet == null)
        {
            m_bulllet = vp_GlobalEventReturn<Transform>.Send(EventName.GETBULLET);
            if (m_bulllet != null)
            {
                m_bullletCameraRoot = m_bulllet.FindChild("BulletCameraRoot");
            }
            else
            {
                LogSystem.Logger.LogError("m_bulllet is null");
                return;
            }
        }
        Camera.main.fieldOfView = 15f;
        Time.timeScale = 0.01f;
        AudioMusicManager.PauseAllEffect();
        vp_GlobalEvent.Send(EventName.GIVEUPFIRE);
        RotateSpeef = 0.05f;
        RotateY = 0;
        m_bullletCameraRoot.localRotation = Quaternion.Euler(Vector3.zero);
        gameObject.transform.SetParent(m_bullletCameraRoot);
        gameObject.transform.localEulerAngles = m_OrignAngle;
        GameCommomHandle.GetInstance().LerpPosition(gameObject.transform,m_bulletPosiotion,0.05f,0.0001f,BeginRotate);

		
	vp_GlobalEvent<GameDefine.E_EffectType>.Send(EventName.ROLEEFFECT, GameDefine.E_EffectType.E_BulletLine);
       
        // The orbit direction follows which side of the bullet the camera ended up on after
        // reparenting.
        if (gameObject.transform.localPosition.x < 0)
        {
            RotateDir = -1;
        }
        else
        {
            RotateDir = 1;
        }
    }

    private void ResetTimescale()
    {
        Time.timeScale = 0.01f;
    }

    private void BeginRotate()
    {
        m_IsLastBullet = true;
    }

    void EventTargetDis(float _value)
    {
        m_BulletTargetDis = _value;
        // Speed scales inversely with distance. Example: a target 10 units away gives 0.05 per
        // frame.
        RotateSpeef = 0.5f / m_BulletTargetDis;
        EventLastbullet();


    }

    void EventGetClose(float _value)
    {
            // Only a value of exactly 0 switches the orbit to the fast rate of 0.5.
            if (_value != 0)
            {
                return;
            }
            RotateSpeef = 0.5f;
    }

    /// <summary>
    /// Advances per frame rather than by deltaTime, so the orbit keeps its pace under the 0.01
    /// timescale. It stops once |RotateY| exceeds 6; at 0.5 per frame that takes 13 frames.
    /// </summary>
    public void BulletCameraUpdate()
    {
        if(m_IsLastBullet)
        {
            if(Mathf.Abs(RotateY) > 6)
            {
                return;
            }
            RotateY += RotateSpeef * RotateDir;
            m_bullletCameraRoot.localRotation = Quaternion.Euler(0,RotateY,0);
        }
    }

    private void EventMessageHandle(GameDefine.MessageType _msgType, System.Object _arg)
    {
        switch (_msgType)
        {
            case GameDefine.MessageType.MSG_LASTBULLETRECOVER:
                EventLastbulletEnd();
                break;
            default:
                break;
        }
    }



    /// <summary>
    /// Cancels the approach lerp, stops the orbit and returns the camera to CameraRoot at 0.2
    /// timescale. EventTimeRecor then finishes the restore 0.14 s later.
    /// </summary>
    void EventLastbulletEnd()
    {
        GameCommomHandle.GetInstance().CancelLerpPosition();
        Time.timeScale = 0.2f;
        m_IsLastBullet = false;
        gameObject.transform.SetParent(m_parentTransform);
        TimerUtil.In(0.14f, EventTimeRecor);

        vp_GlobalEvent<GameDefine.E_EffectType>.Send(EventName.ROLEEFFECTCLOSE, GameDefine.E_EffectType.E_BulletLine);
    }

    void EventTimeRecor()
    {
        // Returns to the current shoulder target position and the origin angle, then restores
        // normal time.
        gameObject.transform.localPosition = m_TargetPosition;
        gameObject.transform.localRotation = Quaternion.Euler(m_OrignAngle);
        Time.timeScale = 1.0f;
        AudioMusicManager.Play3DEffectByID("fight_yes",GetComponent<AudioSource>(), false);

    }
}

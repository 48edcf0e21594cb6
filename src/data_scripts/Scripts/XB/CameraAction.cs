/*
 * Drives a secondary camera through a shot configured by a CameraConfig row. It starts from the
 * main camera's pose, then moves, rotates and zooms toward a target after separate delays, and can
 * fade a full-screen image. Awake copies the main camera's position, angles and field of view.
 * InitCamera loads a row and prepares the camera disabled, and PlayAction enables it and schedules
 * the delayed move, rotate and FOV steps through TimerUtil. When m_Enable is -1, InitCamera and
 * PlayAction both return early; m_AcmeraAcionOver signals when the shot has ended.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LogSystem;
using UnityEngine.UI;

public class CameraAction : MonoBehaviour
{
    Camera m_camera;

    int m_ID;
    int m_Enable;
    int m_targetObj;
    float m_moveSpeed;
    int m_moveType;
    float m_moveDelay;
    float m_TargetFOV;
    float m_ChangeTime;
    int m_ChangeType;
    float m_ChangeDelay;
    float m_rotateSpeed;
    int m_rotateType;
    float m_rotateDelay;
    float m_FadeIn;
    float m_FadeOut;
    float m_disenableTime;

    GameObject m_TarGameObject;
    Quaternion m_targetRotation;

    Color m_color;

    Image m_backImage;

    /// <summary>
    /// Sign of the per-frame alpha step: 1 raises alpha toward opaque and -1 lowers it.
    /// </summary>
    int m_FadeDir = 1;
    /// <summary>
    /// Image alpha carried from one fade to the next; it starts at 0, so the first fade-in begins
    /// from transparent.
    /// </summary>
    float m_curFadeAlpha;

    /// <summary>
    /// False while a timed shot runs; true once Disablecamera fires, or at once when no time limit
    /// is configured.
    /// </summary>
    public bool m_AcmeraAcionOver;

    void Awake()
    {
        m_camera = GetComponentInChildren<Camera>();
        m_camera.transform.eulerAngles = Camera.main.transform.eulerAngles;
        m_camera.transform.position = Camera.main.transform.position;
        m_camera.fieldOfView = Camera.main.fieldOfView;

        m_backImage = GetComponentInChildren<Image>();

		// Keeps the GUI tint so that fades reuse its RGB and change only the alpha.
		m_color = GUI.color;
    }
	
	void OnDestroy()
	{

	}

    // Use this for initialization
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {

    }

    void LoadCameraConfig(int _ID)
    {
        // Every column is looked up by the ID converted to a string, so the row key must match the
        // ID's text.
        m_Enable = CameraConfig.Instance().getIntById(_ID.ToString(), "Enable");
        m_targetObj = CameraConfig.Instance().getIntById(_ID.ToString(), "targetObj");
        m_moveSpeed = CameraConfig.Instance().getFloatById(_ID.ToString(), "moveSpeed");
        m_moveType = CameraConfig.Instance().getIntById(_ID.ToString(), "moveType");
        m_moveDelay = CameraConfig.Instance().getFloatById(_ID.ToString(), "moveDelay");
        m_TargetFOV = CameraConfig.Instance().getFloatById(_ID.ToString(), "TargetFOV");
        m_ChangeTime = CameraConfig.Instance().getFloatById(_ID.ToString(), "ChangeTime");
        m_ChangeType = CameraConfig.Instance().getIntById(_ID.ToString(), "ChangeType");
        m_ChangeDelay = CameraConfig.Instance().getFloatById(_ID.ToString(), "ChangeDelay");
        m_rotateType = CameraConfig.Instance().getIntById(_ID.ToString(), "rotateType");
        m_rotateSpeed = CameraConfig.Instance().getFloatById(_ID.ToString(), "rotateSpeed");
        m_rotateDelay = CameraConfig.Instance().getFloatById(_ID.ToString(), "rotateDelay");
        m_FadeIn = CameraConfig.Instance().getFloatById(_ID.ToString(), "FadeIn");
        m_FadeOut = CameraConfig.Instance().getFloatById(_ID.ToString(), "FadeOut");
        m_disenableTime = CameraConfig.Instance().getFloatById(_ID.ToString(), "disenableTime");

        // Chooses the target: -1 leaves it unset, 0 uses the main camera and 1 looks up a scene
        // object named "Cam_" plus targetObj. With a null target, the move and rotate steps later
        // return without acting.
        switch (m_Enable)
        {
            case -1:
                {
                    break;
                }
            case 0:
                {
                    m_camera.transform.eulerAngles = Camera.main.transform.eulerAngles;
                    m_TarGameObject = Camera.main.transform.gameObject;
                    break;
                }
            case 1:
                {
                    m_TarGameObject = GameObject.Find("Cam_" + m_targetObj.ToString());
                    if (m_TarGameObject == null)
                    {
                        Logger.LogWarning("get Cam_ failed !");
                    }
                    break;
                }
        }
    }

    public void InitCamera(int _ID)
    {
        LoadCameraConfig(_ID);

        switch (m_Enable)
        {
            case -1:
                {
                    Logger.LogWarning("DisAble !");
                    return;
                }
            case 0:
                {
                    m_camera.transform.eulerAngles = Camera.main.transform.eulerAngles;
                    break;
                }
            case 1:
                {
                    break;
                }
        }

        // The FOV is set to the target here, before PlayAction runs, and the camera stays off
        // until then.
        m_camera.fieldOfView = m_TargetFOV;
        m_camera.enabled = false;
        // A negative value in both fade columns hides the backing image for this shot.
        if (m_FadeIn < 0 && m_FadeOut < 0)
        {
            m_backImage.enabled = false;
        }
    }
    void Disablecamera()
    {
        m_camera.enabled = false;
        m_AcmeraAcionOver = true;
    }

    public void PlayAction()
    {
        switch (m_Enable)
        {
            case -1:
                {
                    Logger.LogWarning("DisAble !");
                    return;
                }
            case 0:
                {
                    break;
                }
            case 1:
                {
                    break;
                }
        }

        // A positive disenableTime hands Disablecamera to TimerUtil.In with that time. A zero or
        // negative value leaves the camera on and reports the action as over straight away.
        if (m_disenableTime > 0)
        {
            m_AcmeraAcionOver = false;
            TimerUtil.In(m_disenableTime, Disablecamera);
        }
        else
        { 
            m_AcmeraAcionOver = true;
        }

        m_camera.enabled = true;
      
        // The three steps are scheduled independently, so their delays can overlap or fire in any
        // order.
        TimerUtil.In(m_moveDelay, DelayMoveAction);
        TimerUtil.In(m_rotateDelay, DelayRotateAction);
        TimerUtil.In(m_ChangeDelay, DelayFovAction);

    }

    void DelayMoveAction()
    {
        if (m_TarGameObject == null)
        {
            return;
        }
        MoveToTarget(m_TarGameObject.transform.position, m_moveType, m_moveSpeed);
    }

    void DelayRotateAction()
    {
        if (m_TarGameObject == null)
        {
            return;
        }
        RotateToTarget(m_TarGameObject.transform, m_rotateType, m_rotateSpeed);
    }

    void DelayFovAction()
    {
        FovToTarget(m_TargetFOV, m_ChangeType, m_ChangeTime);
    }

    /// <summary>
    /// Type 1 eases toward the target over several frames, type 2 snaps to it and any other type
    /// does nothing.
    /// </summary>
    public void MoveToTarget(Vector3 _target, int _type, float _time = 0.0f)
    {
        switch (_type)
        {
            case 1://摄像机移动
                {
                    StartCoroutine(MoveCamera(_target, _time));
                    break;
                }
            case 2://复位
                {
                    m_camera.transform.position = _target;
                    break;
                }
        }
    }

    IEnumerator MoveCamera(Vector3 _targetPosition, float _time)
    {
        // Lerp uses deltaTime * _time as its fraction, so _time acts as a rate. At 2 and 60 frames
        // per second, each frame covers about 3.3% of the remaining gap, slowing as the camera
        // nears and stopping within 0.05 units.
        while (Vector3.Distance(_targetPosition, m_camera.transform.position) > 0.05f)
        {
            m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, _targetPosition, Time.deltaTime * _time);
            yield return null;
        }
    }

    /// <summary>
    /// Type 0 leaves the camera as it is, type 1 eases toward the target's rotation and type 2
    /// copies its angles at once.
    /// </summary>
    public void RotateToTarget(Transform _target, int _type, float _time = 0.0f)
    {
        switch (_type)
        {
            case 0://人物旋转
                {
                    break;
                }
            case 1://摄像机移动
                {
                    StopCoroutine("RorateCamera");
                    StartCoroutine(RorateCamera(_target, _time));
                    break;
                }
            case 2://复位
                {
                    m_camera.transform.eulerAngles = _target.eulerAngles;
                    break;
                }
        }
    }


    IEnumerator RorateCamera(Transform _target, float _time)
    {
        // The target's rotation is read every frame, so a turning target is followed; the loop
        // ends once the camera is within one degree.
        while (Quaternion.Angle(m_camera.transform.rotation, _target.rotation) > 1.0f)
        {
            m_camera.transform.rotation = Quaternion.Lerp(m_camera.transform.rotation, _target.rotation, Time.deltaTime * _time);
            yield return null;
        }
    }

    public void CameraFadeIn()
    {
        m_FadeDir = 1;
        StartCoroutine(FadeCamera(1.0f));
    }
    public void CameraFadeOut()
    {
        m_FadeDir = -1;
        StartCoroutine(FadeCamera(0.0f));
    } 
    
    /// <summary>
    /// Moves alpha by 0.1 per frame in the m_FadeDir direction until it is within 0.05 of _target,
    /// so 0 to 1 takes about ten frames at any frame rate. CameraFadeIn and CameraFadeOut each pair
    /// a direction with its target.
    /// </summary>
    IEnumerator FadeCamera(float _target)
    {
        while (Mathf.Abs(m_curFadeAlpha - _target) > 0.05f)
        {

            // RGB is refreshed from GUI.color every frame, while the alpha comes from
            // m_curFadeAlpha.
            m_color = GUI.color;
            m_curFadeAlpha += m_FadeDir * 0.1f;
			m_color.a = m_curFadeAlpha;
            m_backImage.color = m_color;
            yield return null;
        }
    }

    void FovToTarget(float _TargetFOV, int _ChangeType, float _ChangeTime = 0.0f)
    {
        float _lowFov;
        float _hightFov;
        float k = 1.0f;
        if (_TargetFOV > m_camera.fieldOfView)
        {
            _hightFov = _TargetFOV;
            _lowFov = m_camera.fieldOfView;
        }
        else
        {
            _hightFov = m_camera.fieldOfView;
            _lowFov = _TargetFOV;
            k = -1.0f;
        }
        // k is the signed rate in degrees per second. From 60 to 40 over 2 seconds, high 60 and
        // low 40 give k = -10.
        k *= (_hightFov - _lowFov) / _ChangeTime;

        // Type 1 animates, type 2 snaps, and type 0 or any other value leaves the FOV unchanged.
        switch (_ChangeType)
        {
            case 0 :
                {
                    break;
                }
            case 1://FOV推近
                {
                    StartCoroutine(CameraMoveFov(_TargetFOV, k, _ChangeTime, _lowFov, _hightFov, 0.0f));
                    break;
                }
            case 2://FOV复位
                {
                    m_camera.fieldOfView = _TargetFOV;
                    break;
                }
        }
    }

    //摄像头Fov动画插值
    IEnumerator CameraMoveFov(float _targetFov, float _speed, float _time, float _down, float _up, float _delay)
    {
        float _fov = m_camera.fieldOfView;
        // The wait applies only when narrowing the FOV; FovToTarget passes 0, so no wait happens
        // on that path.
        if (_fov > _targetFov)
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
            _fov += _speed * Time.deltaTime;
            // Clamping to the low and high bounds stops the last frame from overshooting the
            // target.
            _fov = Mathf.Clamp(_fov, _down, _up);
            m_camera.fieldOfView = _fov;
            yield return null;
        }
        // Snapping at the end removes any gap left by frame timing.
        m_camera.fieldOfView = _targetFov;
    }
}

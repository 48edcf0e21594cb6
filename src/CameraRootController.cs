/*
 * Rotates the camera root from drag input, steers it toward visible enemies as aim assist, and
 * plays a pullback shot when the game is won. Awake loads the saved touch sensitivity and
 * registers global event handlers, which OnDestroy removes. Start records the starting local
 * angles, and every limit below is an offset from them. UpDateCameraRoot, MoveAim and the smooth
 * rotation in UpdateToCenter all write m_RootAngle and report its offset from the start angles.
 * Update runs the assist states: Detect finds a target and switches to Move, and Move returns to
 * Detect each frame until the aim is done, then None waits a quarter second before detecting
 * again.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraRootController : MonoBehaviour
{

    #region Variable

    public float m_cameraSpeedFactor;
    public float m_cameraSpeedFactorCsv;
    /// <summary>
    /// Last applied local Euler angles of the root; drag deltas are added to this value rather than
    /// read back from the transform.
    /// </summary>
    Vector3 m_RootAngle;


    /// <summary>
    /// Built from world axes at Awake: one unit back, 0.45 down and 0.25 left of the facing at that
    /// moment. It is used later as a local-position target.
    /// </summary>
    Vector3 m_vectoyPosition;

    Vector3 m_vectoyRotation;
    /// <summary>
    /// Signed degrees per axis that the victory rotation undoes over one second.
    /// </summary>
    Vector3 m_RotationDis;

    Vector3 m_PUBGRotationDis;
    Vector3 m_PUBGTransalteDis;


    Transform m_transform;

    /// <summary>
    /// Local Euler angles captured in Start. Every clamp and every reported angle is relative to
    /// these.
    /// </summary>
    Vector3 m_limitOrgAngles;
    public Vector3 m_limitAnglesUp;
    public Vector3 m_limitAnglesDown;


    public float m_DownAngle;
    public float m_UpAngle;

    float m_cameraMoveSpeed = 50f;

	public float yFactor = 0.5f;

	/// <summary>
	/// The setter stores the value truncated to an int in player info and saves it, so 57.8 stays
	/// 57.8 now but reloads as 57 on the next Awake.
	/// </summary>
	public float CameraMoveSpeed
    {
        get { return m_cameraMoveSpeed; }
        set
        {
            PlayerDataManager.GetInstance().P_playerinfo.m_TouchSen = (ObscuredInt)(int)value;
            m_cameraMoveSpeed = value;
            SaveManager.Instance.SavePlayerData(PlayerDataManager.GetInstance().P_playerData);
        }
    }

    public Vector3 RootAngle
    {
        set { m_RootAngle = value; }
    }

    private FPSCameraController CameraController;

    private enum AssistAimStatus
    {
        None = 0,
        Detect,
        Move,
         Finish,
    }

    AssistAimStatus aimStatus = AssistAimStatus.Detect;

    #endregion

    #region Function

     void Awake() {
        m_transform = transform;
        // A saved sensitivity of zero or less keeps the default of 50.
        if((int)PlayerDataManager.GetInstance().P_playerinfo.m_TouchSen > 0) {
             m_cameraMoveSpeed = (int)PlayerDataManager.GetInstance().P_playerinfo.m_TouchSen;
        }
        m_vectoyPosition = - transform.forward + (- transform.up)* 0.45f+(-transform.right)* 0.25f;
        m_vectoyRotation = new Vector3(-8f, 0f, 0f);

        m_RotationDis = new Vector3(0f, 0f, 0f);

        m_PUBGRotationDis = new Vector3(0f, 0f, 0f);
        m_PUBGTransalteDis = new Vector3(0f, 0f, 0f);
        RegisterAll();
    }

    /// <summary>
    /// Registers the same handler methods that UnregisterAll removes, so the global events stop
    /// calling this instance once it is destroyed.
    /// </summary>
    void RegisterAll()
    {
        vp_GlobalEvent<int>.Register(EventName.SIGHTENEMY, Aimed);
        vp_GlobalEventReturn<CameraRootController>.Register(EventName.GETCAMARE, GetCameraFunction);
        vp_GlobalEvent.Register(EventName.GAMESUCESS, EventGameSucess);
        vp_GlobalEvent.Register(EventName.PLAY_HELICOPTER_FLASH, EventPlayFlash);
    }

    void OnDestroy()
    {
        UnregisterAll();
    }

    void UnregisterAll()
    {
        vp_GlobalEvent<int>.Unregister(EventName.SIGHTENEMY, Aimed);
        vp_GlobalEventReturn<CameraRootController>.Unregister(EventName.GETCAMARE, GetCameraFunction);
        vp_GlobalEvent.Unregister(EventName.GAMESUCESS, EventGameSucess);
        vp_GlobalEvent.Unregister(EventName.PLAY_HELICOPTER_FLASH, EventPlayFlash);
    }

    GameObject m_flashBullet;
    /// <summary>
    /// The flash object is created under the main camera on the first call only. Later calls reuse
    /// it and just re-enable its animation script.
    /// </summary>
    void EventPlayFlash()
    {
        if (m_flashBullet == null)
        {
            m_flashBullet = (GameObject)Instantiate(Resources.Load("effect/FlashBullet"));
            m_flashBullet.transform.SetParent(transform.FindChild( "Main Camera"));
            m_flashBullet.transform.localPosition = new Vector3(0f, 0f, 0.78f);
            m_flashBullet.transform.localEulerAngles = new Vector3(270, 0, 0);

        }
        m_flashBullet.GetComponent<HelicopterFlashAnimation>().SetScriptEnable(true);

    }
    public void PUBGRoleFailure() {
    }

    /// <summary>
    /// Answers GETCAMARE requests with this instance.
    /// </summary>
    public virtual CameraRootController GetCameraFunction()
    {
        return this;
    }
    void Start() {
        m_RootAngle = transform.localEulerAngles;
        m_limitOrgAngles = transform.localEulerAngles;
        // Negates the inspector's down limits. The mode branches below overwrite them, so this
        // value survives only when no mode matches.
        m_limitAnglesDown = new Vector3(-m_limitAnglesDown.x, -m_limitAnglesDown.y, 0);
        LoadConfig();

        CameraController = GameObject.Find("Main Camera").GetComponent<FPSCameraController>();
        m_cameraSpeedFactor = CameraController.minFov / CameraController.maxFov;


        m_ScrennCenter = new Vector3(Screen.width / 2f, Screen.height / 2f, UnityEngine.Camera.main.transform.position.z);

        m_playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);


        // PvE example with a starting yaw of 0: yaw may range from -95 to 65 and pitch from -20 to
        // 15.
        if (GlobalLevelData.Instance.IsPve())
        {
             m_limitAnglesUp = new Vector3(15f, 65f, 0f);
             m_limitAnglesDown = new Vector3(-20f , -95f, 0f);
        }
        else if (GlobalLevelData.Instance.IsPvp())
        {
             m_limitAnglesUp = new Vector3(15f, 70f, 0f);
             m_limitAnglesDown = new Vector3(-20f , -75f, 0f);
         }
        else if (GlobalLevelData.Instance.IsPUBG())
        {
            m_limitAnglesUp = new Vector3(15, 45, 0f);
            m_limitAnglesDown = new Vector3(-20f, -45f, 0f);
        }

    }

    List<GameObject> EnemList = new List<GameObject>();
    float SphereRadius = 2f;
    float detectDistance = 300;
    float aimAssistSpeed = 20f;
    Transform m_TargetTransform;
    Quaternion targetRot = Quaternion.identity;
    Vector3 targetAngle = Vector3.zero;

    Transform m_bodyPosTr;

    bool m_IsSmoothRotate;

    Vector3 m_ScrennCenter = Vector3.zero;

    Vector3 m_targetRotation;


    /// <summary>
    /// update
    /// </summary>
    void Update()
    {
        // Assist runs only when the player option is on, robot mode is off and
        // GameModeManager.GameMode is not 3.
        if (PlayerDataManager.GetInstance().IsAssistAim && !GlobalLevelData.Instance.IsRobotMode()
            && GameModeManager.GameMode != 3)
        {

            switch (aimStatus)
            {
                case AssistAimStatus.Detect:
                    AimDetect();

                    break;
                case AssistAimStatus.Move:
                    MoveAim();
                    break;
                case AssistAimStatus.None:
                    // The once flag starts a single tick coroutine per wait, so the frames that
                    // pass while waiting do not stack timers.
                    if (!once)
                    {
                        targetRot = Quaternion.identity; ;
                        once = true;
                        StartCoroutine(tick());
                    }
                    break;

                default:
                    break;
            }
        }
    }

    bool once = false;
    IEnumerator tick()
    {
        yield return new WaitForSeconds(0.25f);
        aimStatus = AssistAimStatus.Detect;
        once = false;
    }


    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the smoothing rate does not
    /// depend on frame rate.
    /// </summary>
    void FixedUpdate()
    {
        UpdateToCenter();
    }


    public void RotateToCenter()
    {
        m_IsSmoothRotate = true;
        m_targetRotation = new Vector3(5f, 0, 0);
    }

    public void RotateToTarget(Vector3 _target)
    {
        m_IsSmoothRotate = true;	
        m_targetRotation = _target;
    }


    /// <summary>
    /// With a 0.02 s step, each call closes 20% of the remaining angle, and touch stays disabled.
    /// The rotation stops within 4.5 degrees without snapping. It then resyncs m_RootAngle so the
    /// next drag starts from the real angle, and re-enables assist aim if the saved setting is on.
    /// </summary>
    void UpdateToCenter()
    {
        if (m_IsSmoothRotate)
        {
            BattleUIManager.Instance.SetTouchEnable(false);
            m_transform.localRotation = Quaternion.Lerp(m_transform.localRotation, Quaternion.Euler(m_targetRotation), Time.deltaTime * 10f);

            if (Quaternion.Angle(m_transform.localRotation, Quaternion.Euler(m_targetRotation)) < 4.5f)
            {
                BattleUIManager.Instance.HideEventMask(true, BattleUIManager.HideMaskType.E_CameraRoot);
                BattleUIManager.Instance.SetTouchEnable(true);
                m_IsSmoothRotate = false;
                m_RootAngle = m_transform.localEulerAngles;

                m_playerData.m_cureentOrAngles = m_RootAngle - m_limitOrgAngles;

                if (SaveManager.Instance.GetAssistAim())
                {
                    PlayerDataManager.GetInstance().IsAssistAim = true;
                }
            }
        }
    }

    /// <summary>
    /// Releasing the drag sends assist to None, so detection resumes after the 0.25 s tick.
    /// </summary>
    public void OnDrop(PointerEventData eventData)
    {
        m_bDraging = false;
        aimStatus = AssistAimStatus.None;
    }


    bool m_bDraging;
    /// <summary>
    /// A drag drops the current target, and AimDetect returns early until OnDrop.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        m_bDraging = true;
        m_TargetTransform = null;
    }

    bool m_IsAimed = false;
    bool m_IsArrTarget = false;
    PlayerData m_playerData;


    float minWeight;
    float curWeight;
    float curAngle;
    float maxAngle;
    Vector3 curDir;
    EnemyModel curAgent;
    GameObject HitPoint;
    RaycastHit hit;


    /// <summary>
    /// Picks the living enemy whose hit point has the smallest angle from the camera's forward,
    /// under 10 degrees, and that an 80-unit AutoAim raycast reaches directly. For example, visible
    /// enemies at 3 and 7 degrees give 3, and an enemy at 12 degrees is never considered.
    /// </summary>
    void AimDetect()
    {
        if (m_bDraging) {
            return;
        }

        if (!AimMoveEnable())
        {
            return;
        }

        Transform cameraTrans = UnityEngine.Camera.main.transform;

        Ray ray = new Ray(cameraTrans.position, cameraTrans.forward);

        List<EnemyModel> enems = EnemyBornManager.Instance.GetEnemAll();

        // The weight is simply the angle, so the starting value of 999 accepts the first candidate
        // that passes.
        minWeight = 999;
        curWeight = 999;

        curAngle = 45;
        maxAngle = 10;
        curAgent = null;
        HitPoint = null;

        m_TargetTransform = null;

        for (int i = 0; i < enems.Count; i++)
        {
            curAgent = enems[i];

            if (curAgent != null && (float)enems[i].Enemy_CurrentHp > 0)
            {
                curDir = curAgent.HitPoint.transform.position - cameraTrans.position;

                curAngle = Vector3.Angle(cameraTrans.forward, curDir);

                curWeight = curAngle;

                // The angle test comes before the raycast, so only candidates that could win cost
                // a raycast.
                if (curAngle < maxAngle && curWeight < minWeight)
                {
                    ray.direction = curDir;
                    ray.origin = cameraTrans.position;
                    
                    if (Physics.Raycast(ray, out hit, 80, Layers.Mask.AutoAim))
                    {
                        Transform t = hit.collider.transform;

                        // A hit on anything that is not the enemy or one of its children means the
                        // enemy is blocked.
                        if (t == curAgent.transform|| t.transform.IsChildOf(curAgent.transform))
                        {
                            minWeight = curWeight;
                            m_TargetTransform = curAgent.transform;
                            HitPoint = curAgent.HitPoint.gameObject;
                        }
                    }
                }
            }
        }

        if (m_TargetTransform != null) {

            if (HitPoint)
            {
                Vector3 dir = HitPoint.transform.position - UnityEngine.Camera.main.transform.position;

                targetRot = Quaternion.LookRotation(dir);

                // The target is stored as the look rotation's Euler angles minus the camera's
                // local Euler angles. MoveAim then treats this value as a world rotation.
                Vector3 targetAngleTemp = targetRot.eulerAngles - UnityEngine.Camera.main.transform.localEulerAngles;

                targetAngle = targetAngleTemp;

                aimStatus = AssistAimStatus.Move;

                m_IsArrTarget = false;
            }
        }
    }

    /// <summary>
    /// Each Move frame slerps by aimAssistSpeed times deltaTime, about 0.32 of the gap at 60 fps.
    /// Assist finishes only when SIGHTENEMY last reported 1 and the root is within 0.1 degrees of
    /// the target. Otherwise the state goes back to Detect, so the target is recomputed every other
    /// frame.
    /// </summary>
    void MoveAim()
    {
        if (!AimMoveEnable() && m_bDraging)
        {
            aimStatus = AssistAimStatus.None;
            return;
        }

        if (m_IsAimed && 0.1f > Quaternion.Angle(transform.rotation, Quaternion.Euler(targetAngle)))
        {
            aimStatus = AssistAimStatus.None;
            m_IsArrTarget = true;
            m_TargetTransform = null;
            targetAngle = transform.rotation.eulerAngles;
        }
        else {
            aimStatus = AssistAimStatus.Detect;
        }

        m_RootAngle = transform.localEulerAngles;
		// The offset is sent before the slerp, so listeners get the angle from before this frame's
		// step.
		vp_GlobalEvent<Vector3>.Send("CurAngle",m_RootAngle-m_limitOrgAngles);
        transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.Euler(targetAngle), Time.deltaTime * aimAssistSpeed);
    }


    /// <summary>
    /// Holding mouse button 0, or moving any touch, blocks assist. Stationary touches do not.
    /// </summary>
    bool AimMoveEnable()
    {
        bool flag = true;

        if (Input.GetMouseButton(0))
        {
            flag = false;
        }
        else if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Moved)
                {
                    flag = false;
                }
            }
        }

        return flag;
    }




    /// <summary>
    /// A value of 1 marks the enemy as in the sights, and any other value clears it.
    /// </summary>
    void Aimed(int _value) {
        if (_value == 1)
        {
            m_IsAimed = true;
        }
        else {
            m_IsAimed = false;
        }
    }

    /// <summary>
    /// Fixed values; nothing is read from a file.
    /// </summary>
    void LoadConfig()
    {
        m_DownAngle = 45f;
        m_UpAngle = 100f;
    }

    public float GetAngleUnit()
    {
        return 10.0f;
    }

    public float GetSpeedUnit()
    {
        return 10.0f;
    }
    public Vector3 GetAnglesUpUnit()
    {
        return new Vector3(10, 20, 0);
    }
    public Vector3 GetAnglesDownUnit()
    {
        return new Vector3(-10, -20, 0);
    }

    /// <summary>
    /// The main drag handler. The base angle is the weapon's aim_angle when m_IsFirst is set, and
    /// m_UpAngle (100) otherwise. A zero delta changes nothing.
    /// </summary>
    public void UpDateCameraRoot(Vector2 _value)
    {
        if (PlayerDataManager.GetInstance().m_IsGameOver)
        {
            return;
        }

        float angle_value = 0;

        if (m_playerData.m_IsFirst)
        {

            m_cameraSpeedFactor = 1.0f;

            m_DownAngle = m_playerData.WeaponData.aim_angle;
			angle_value = m_DownAngle;

        }
        else
        { 
           
            m_cameraSpeedFactor = 1.0f;
            angle_value = m_UpAngle;
        }

        if (_value != Vector2.zero) {

			float angle_YFactor = 50f;
			float angle_XFactor = 50f;

			// Smaller deltas get a larger divisor, so sensitivity has less effect on them. At
			// speed 50, |x| = 0.0005 gives a factor of 2^0.5 ≈ 1.41, while |x| = 0.005 gives 2^1 =
			// 2.
			float x_value =  Mathf.Abs(_value.x);
			if(x_value<0.001f){
				angle_XFactor = 100f;

			}else if(x_value<0.002f)
			{
				angle_XFactor =80f;
			}

			float y_value = Mathf.Abs(_value.y);
			if(y_value<0.001f){
				angle_YFactor = 100f;

			}else if(y_value<0.002f)
			{
				angle_YFactor =80f;
			}

            // Example: y = 0.01, base 100, speed 50 and divisor 50 give 0.01 × 100 × 2 × 0.5 = 1
            // degree. It is subtracted, so a positive y lowers the pitch angle.
            float tan_temp = _value.y * (angle_value * Mathf.Pow(2, m_cameraMoveSpeed / angle_YFactor)) * yFactor;

            float tanValue = m_RootAngle.x - tan_temp;


            // Horizontal movement has no yFactor, so at the default 0.5 it turns twice as fast as
            // vertical.
            float horz_temp = _value.x * (angle_value * Mathf.Pow(2, m_cameraMoveSpeed / angle_XFactor));

            float horzValue = m_RootAngle.y + horz_temp;

            // Both axes are clamped to the start angle plus the mode's offsets. In PvP with a
            // start pitch of 0, the pitch stays between -20 and 15.
            tanValue = limitValue(tanValue, m_limitAnglesUp.x + m_limitOrgAngles.x, m_limitAnglesDown.x + m_limitOrgAngles.x, m_limitOrgAngles.x);
            horzValue = limitValue(horzValue, m_limitAnglesUp.y + m_limitOrgAngles.y, m_limitAnglesDown.y + m_limitOrgAngles.y, m_limitOrgAngles.y);

            m_RootAngle = new Vector3(tanValue, horzValue, 0);

            transform.localEulerAngles = m_RootAngle;
            m_playerData.m_cureentOrAngles = m_RootAngle - m_limitOrgAngles;

        }


    }


    /// <summary>
    /// Clamps curvalue into [limitvaluedown, limitvalueup] while allowing for 360-degree wrap. A
    /// value more than 180 past limitOrg is retried shifted by 360, and the retried result is kept
    /// if it lands within 0.5 of the range. With origin 0 and range [-20, 15], 350 retries as -10
    /// and returns -10. 200 retries as -160, which clamps to -20, so 200 returns -20 rather than
    /// 15.
    /// </summary>
    float limitValue(float curvalue, float limitvalueup, float limitvaluedown, float limitOrg)
    {
        if (curvalue > limitvalueup) {
            if (curvalue > (limitOrg + 180))
            {

                float temp = limitValue(curvalue - 360.0f, limitvalueup, limitvaluedown, limitOrg);

                if (temp <= limitvalueup + 0.5f && temp >= limitvaluedown - 0.5f)
                {
                    return temp;
                }

            }
              return limitvalueup;
        }   
        if (curvalue < limitvaluedown)
        {
            if (curvalue <(limitOrg - 180))
            {
                float temp = limitValue(curvalue + 360, limitvalueup, limitvaluedown, limitOrg);

                if( temp <= limitvalueup + 0.5f && temp >= limitvaluedown  - 0.5f)
                {
                    return temp;
                }

            }
            return limitvaluedown;
        }
        return curvalue;

    }

    
    /// <summary>
    /// Chooses the shorter signed way to the target on each axis. Pitch is measured against -8 and
    /// yaw against the start yaw. For example, a pitch of 350 gives 358 against -2, so -2 is used.
    /// The pullback starts 0.6 s later.
    /// </summary>
    public  void EventGameSucess()
    {
         Vector3 temp = transform.localEulerAngles;

        if (Mathf.Abs(temp.x- m_vectoyRotation.x) < Mathf.Abs(temp.x - m_vectoyRotation.x -360))
         {
             m_RotationDis.x = temp.x- m_vectoyRotation.x;
         }
         else
         {
             m_RotationDis.x = temp.x - m_vectoyRotation.x-360;
         }

        if (Mathf.Abs(temp.y - m_limitOrgAngles.y) < Mathf.Abs(temp.y - m_limitOrgAngles.y - 360))
        {
            m_RotationDis.y = temp.y - m_limitOrgAngles.y;
        }
        else
        {
            m_RotationDis.y = temp.y - m_limitOrgAngles.y - 360;
        }

       
        // Roll is recorded without wrap. lerpRotation cancels the live roll instead.
        m_RotationDis.z = temp.z -m_limitOrgAngles.z;
        TimerUtil.In(0.6f, GameSucessDelay);
    }

     


    void GameSucessDelay()
     {
        StartCoroutine("lerpRotation", 1.0f);

        StartCoroutine(InterpolationChange(gameObject, m_vectoyPosition,Vector3.zero, 3f));
    }

    /// <summary>
    /// Each frame rotates by the recorded distance × deltaTime / _value, so over _value seconds the
    /// total rotation is about -m_RotationDis. The z term removes the current roll every frame.
    /// </summary>
    IEnumerator lerpRotation(float _value)
    {
       float  tim = _value;
        while (tim > 0)
        {

            tim -= Time.deltaTime;
            transform.Rotate(new Vector3(-m_RotationDis.x* Time.deltaTime/ _value, -m_RotationDis.y * Time.deltaTime / _value, -transform.localEulerAngles.z));

            yield return null ;
        }

    }

    /// <summary>
    /// Each frame moves a fraction _time × deltaTime toward m_vectoyPosition, about 4.8% at 3 s and
    /// 60 fps, for _time seconds. _position only decides whether the move happens at all.
    /// </summary>
    IEnumerator InterpolationChange(GameObject _gameobject, Vector3 _position, Vector3 _rotation,float _time)
    {
        float tim = _time;
        while (tim > 0)
        {
          

            if(_position != Vector3.zero)
            {
                transform.localPosition = Vector3.Lerp(transform.localPosition, m_vectoyPosition, _time * Time.deltaTime);
            }
          
            tim -= Time.deltaTime;
            yield return null;
        }

    }

    #endregion

}

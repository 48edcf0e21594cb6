/*
 * Drives full-screen camera shake with three fixed priority slots, big, medium and small, whose
 * effect objects are children of the main camera. AddShock and RemoveShock mark slots started or
 * finished. Update is not a Unity message here, so an owner must call it each frame; it expires
 * slots after lastTime and, when a refresh is pending, switches to the lowest-index started slot.
 * The chosen slot's effect object is restarted, and its local position is fed each frame to the
 * camera controller as an offset. Camera, effect objects and controller are bound lazily by Init
 * on first CameraObject access.
 */
using UnityEngine;




/// <summary>
/// 首屏震动效果
/// </summary>
public class ShockScreenCtrl
{
    /// <summary>
    /// One shake slot; its array index is the shock type and doubles as priority, lower meaning
    /// stronger and preferred.
    /// </summary>
    public class ShockData
    {
        public uint id;
        public float beginTime;
        public float lastTime;
        public eShockState state;
        public GameObject shakeObject;
        public string strShockName;
        public ShockData()
        {
            this.id = 0;
            this.beginTime = 0;
            this.lastTime = 0;
            this.state = eShockState.eNone;
            this.strShockName = string.Empty;
        }
    }
    //震动特效
    private GameObject m_cameraObject = null;
    /// <summary>
    /// Effect object of the slot currently playing, or null; its local position is what
    /// UpdateCameraPos forwards.
    /// </summary>
    private GameObject m_shakeObject = null;
    /// <summary>
    /// Set when the playing slot may need to change; consumed by the next Update, whose loop calls
    /// Shock for the first started slot it reaches.
    /// </summary>
    private bool m_bRefreshShock = false;

    private FPSCameraController m_tpcm = null;
    private static ShockScreenCtrl ms_shockScreenCtrl = null;

    private string[] m_fileNameGrp = { "BigShake", "MidShake", "SmallShake" };
    private string m_prefabsPath = "Camera/CameraEffect";
    /// <summary>
    /// Index of the playing slot, -1 when none plays.
    /// </summary>
    private int m_index = -1;
    private ShockData[] m_shock = new ShockData[3];

    public GameObject CameraObject
    {
        get
        {
            // Init runs again on every access while no object named Main Camera exists, so this
            // can stay null.
            if (m_cameraObject == null)
            {
                Init();
            }
            return m_cameraObject;
        }
    }

    public string PrefabsPath
    {
        get
        {
            return m_prefabsPath;
        }
    }
    // 单实例
    public static ShockScreenCtrl Instance
    {
        get
        {
            if (ms_shockScreenCtrl == null)
            {
                ms_shockScreenCtrl = new ShockScreenCtrl();
            }

            return ms_shockScreenCtrl;
        }
    }

    public ShockScreenCtrl()
    {
        for (int i = 0; i < m_shock.Length; i++)
        {
            m_shock[i] = new ShockData();
            m_shock[i].strShockName = m_fileNameGrp[i];
            // Every slot lasts 2.5 seconds from its latest AddShock.
            m_shock[i].lastTime = 2.5f;
        }
    }

    // 首屏震动的开始状态
    private void Shock(int ShockType)
    {
        if (CameraObject == null)
            return;

        // An equal or lower index replaces the playing one, e.g. type 0 while type 1 plays; a
        // weaker type leaves the current shake running.
        if (ShockType <= m_index || m_index < 0)
        {
            m_index = ShockType;
            m_shakeObject = m_shock[ShockType].shakeObject;//转换成对应的shake类型
            if (m_shakeObject != null)
            {
                // Toggling off then on restarts the effect even when it is already active.
                m_shakeObject.SetActive(false);
                m_shakeObject.SetActive(true);
            }
        }

        // Cleared even when the type was not taken, so one refresh is spent on the first started
        // slot reached.
        m_bRefreshShock = false;
    }

    // 首屏震动的结束状态
    private void FinishShock(int shockTpye)
    {
        if (shockTpye < 0 || shockTpye >= m_shock.Length)
            return;

        // Runs before the reset: ending the playing or a stronger slot requests a refresh, so
        // later in the same Update loop a still-started slot takes over, e.g. big ends while
        // medium is started and medium begins playing.
        CheckRefresh(shockTpye);
        if (m_index == shockTpye)
        {
            if (m_shakeObject)
            {
                m_shakeObject.SetActive(false);
            }

            m_shakeObject = null;

            m_index = -1;
        }

        m_shock[shockTpye].state = eShockState.eNone;
    }

    private void CheckRefresh(int index)
    {
        if (m_index == -1 || index <= m_index)
        {
            m_bRefreshShock = true;
        }
    }

    //Object->震动效果->是否需要震动类
    public void RemoveShock(uint id)
    {
        // Only the first slot carrying this id is finished; a later AddShock on the same type
        // overwrites the id, so the earlier id no longer matches.
        for (int i = 0; i < m_shock.Length; i++)
        {
            if (m_shock[i].id == id)
            {
                FinishShock(i);
                break;
            }
        }

        // The controller is told to end its offset whether or not a slot matched.
        if (m_tpcm != null)
            m_tpcm.EndDetlaShack();
    }

    public void AddShock(uint id, int shockType)
    {
        if (CameraObject == null)
            return;

        // A new shock on an already started type restarts its timer rather than stacking.
        if (shockType >= 0 && shockType < m_shock.Length)
        {
            m_shock[shockType].id = id;
            m_shock[shockType].beginTime = Time.time;
            m_shock[shockType].state = eShockState.eStart;
        }

        CheckRefresh(shockType);
    }

    //更新震动时间，是否停止震动，是否更新摄像机
    public void Update()
    {
        float timeBgn = Time.time;
        for (int i = 0; i < m_shock.Length; i++)
        {
            if (m_shock[i].state == eShockState.eStart)
            {
                // E.g. added at 10.0 s with lastTime 2.5, the slot finishes on the first Update
                // after 12.5 s.
                if (m_shock[i].beginTime + m_shock[i].lastTime < timeBgn)
                {
                    FinishShock(i);
                }
                else
                {
                    if (m_bRefreshShock)
                        Shock(i);
                }
            }
        }
        UpdateCameraPos();
    }

    // 初始化
    private void Init()
    {
        //获取到返回的值
        m_cameraObject = GameObject.Find("Main Camera");

        if (m_cameraObject == null)
            return;

        // Reuses an existing CameraEffect child; otherwise loads the prefab from Resources at
        // m_prefabsPath and parents the instance under the camera.
        Transform camera_Effect_effect = m_cameraObject.transform.Find("CameraEffect");
        if (camera_Effect_effect == null)
        {
            //加载特效
            UnityEngine.Object obj = Resources.Load(m_prefabsPath);
            GameObject game = (GameObject)GameObject.Instantiate(obj);
            if (game == null)
                return;

            //initPrefab
            game.name = RemoveCloneString(game.name);
            // The name has (Clone) stripped first, so a later Init finds the child as CameraEffect
            // instead of loading a second copy.
            game.transform.parent = m_cameraObject.transform;

            camera_Effect_effect = game.transform;
        } 
        
        // Looked up among the camera's children; when absent, shake still plays but no offset
        // reaches the camera.
        m_tpcm = CameraObject.GetComponentInChildren<FPSCameraController>();

        {
            for (int i = 0; i < m_shock.Length; i++)
            {
                m_shock[i].state = eShockState.eNone;
                m_shock[i].strShockName = m_fileNameGrp[i];
                // Slots whose named child is missing keep a null shakeObject, so selecting them
                // moves nothing.
                Transform shock_effect = camera_Effect_effect.transform.Find(m_fileNameGrp[i]);
                if (shock_effect != null)
                {
                    m_shock[i].shakeObject = shock_effect.gameObject;
                }

            }

        }
    }


    private void UpdateCameraPos()
    {
        if (m_shakeObject != null && m_tpcm != null)
        {
            // The camera follows whatever motion the effect object's local position goes through.
            Vector3 pos = m_shakeObject.transform.localPosition;
            m_tpcm.AddDetlaPos(pos);
        }
    }

    public string RemoveCloneString(string name)
    {
        int index = name.IndexOf("(Clone)");
        // Only a match after the first character is cut, e.g. CameraEffect(Clone) becomes
        // CameraEffect; a name beginning with (Clone) is returned unchanged.
        if (index > 0)
        {
            name = name.Substring(0, index);
        }
        return name;
    }

    public enum eShockState
    {
        eNone = 0,
        eReady = 1,
        eStart = 2
    }
}

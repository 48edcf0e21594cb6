/*
 * Drives a turret that sweeps, picks the nearest active enemy, checks it against an attack sector
 * and then aims and fires at it. Awake attaches a gunfire effect under the RightHand child and
 * then loads the default item through CreateWeapon. That item supplies the attack angle, the range
 * and the weapon data that the Shooter reads back from this cannon. Callers step the cannon
 * through ChangeCannonState. S_Scan stores a target in m_scanTarget, and S_Aim and S_Fire act only
 * while that field is non-null, so a scan must come before them.
 */
using System.Collections.Generic;
using UnityEngine;

public class Cannon : MonoBehaviour
{
    public Transform m_transform;

	public Transform m_CannonTransform;
	public Transform m_Turrettransform;
	public Transform m_Targettransform;

    public Transform m_scanTarget;

	/// <summary>
	/// Yaw limits in degrees for the sweep: x is the lowest and y the highest local Y angle.
	/// </summary>
	public Vector3 m_ScanLimitUD;
	public Vector3 m_ScanLimitLF;
	public float m_CurScanAngle;
    private GameDefine.CannonState m_state;

    public bool m_IsCheckedtarget;

    private float m_atkAngle;
    private float m_atkDis;

    private Shooter m_shooter;
    private WeaponData m_weaponData;

    private bool m_loaded;
    private LaserOwer m_laserOwner;

    private RightHand m_rhand;

    private ItemUseData m_itemData;

    private int m_cannonType;

    /// <summary>
    /// When true, each UpdateTurret call turns the turret one degree in m_ScanDir before looking
    /// for a target.
    /// </summary>
    private bool m_IsScanTurret = true;

    /// <summary>
    /// Sweep direction, +1 or -1; it is flipped whenever a step passes a limit in m_ScanLimitLF.
    /// </summary>
    private int m_ScanDir = 1;

    public List<Transform> m_AllTargets = new List<Transform>();

    private static string DEFAULT_ITEMID = "801";

    public bool Loaded
    {
        get { return m_loaded; }
        set { m_loaded = value; }
    }

    public WeaponData WeaponData
    {
        get { return m_weaponData; }
        set { m_weaponData = value; }
    }

    public ItemUseData ItemData
    {
        get { return m_itemData; }
        set { m_itemData = value; }
    }

    public int CannonType
    {
        get { return m_cannonType; }
        set { m_cannonType = value; }
    }

    private void Awake()
    {
        m_transform = transform;
        // The cannon type is taken from the GameObject's layer number.
        m_cannonType = gameObject.layer;
        m_rhand = GetComponentInChildren<RightHand>();
        if (m_rhand)
        {
            var laser = Instantiate(Resources.Load("effect/ef_gunfire"), m_rhand.transform.position,
                        m_rhand.transform.rotation) as GameObject;
            laser.transform.SetParent(m_rhand.transform);
            laser.transform.localPosition = new Vector3(0f, -0.679f, 0.09f);
            laser.transform.localRotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
            laser.transform.localScale = Vector3.one;
            m_laserOwner = laser.GetComponentInChildren<LaserOwer>();
            m_shooter = GetComponentInChildren<Shooter>();
        }
        m_CannonTransform = transform;
        // The turret is a fixed child path, and every scan, aim and sector check turns or reads
        // this transform.
        m_Turrettransform = m_CannonTransform.FindChild("m010_cannon/up");
       
        m_Targettransform = null;
		SetBehavior();
		// CreateWeapon comes after the effect and Shooter lookups because it hands the laser
		// transform and this cannon to them.
		CreateWeapon();
    }
	
	private void CreateWeapon() 
	{
        m_loaded = true;
        m_itemData = new ItemUseData();
        // Attack angle and range are read from the item_use table by the item's ID. The weapon ID
        // comes from that row's "shot_wpn" column.
        m_itemData.LoadDataById(DEFAULT_ITEMID);
        m_atkAngle = item_use.Instance().getFloatById(m_itemData.Item_ID, "atk_angle");
        m_atkDis = item_use.Instance().getFloatById(m_itemData.Item_ID, "item_range");
        if (m_rhand)
		{
			m_weaponData = new WeaponData();
			m_weaponData.LoadDataById(item_use.Instance().getById(m_itemData.Item_ID.ToString(),"shot_wpn"));
			// m_weaponData must be loaded before this call, since the Shooter is passed this
			// cannon and reads the weapon through it.
			m_shooter.SetWeaponData(this);
            m_weaponData.CreateLaser(gameObject, m_laserOwner.transform);
        }
	}

    /// <summary>
    /// Reuses the ItemUseData and WeaponData objects built in CreateWeapon, so it can only run
    /// after Awake. It does not create a new laser.
    /// </summary>
    public void SetNewWeapon(string itemId)
    {
        m_loaded = true;
        m_itemData.LoadDataById(itemId);
        m_atkAngle = item_use.Instance().getFloatById(m_itemData.Item_ID, "atk_angle");
        m_atkDis = item_use.Instance().getFloatById(m_itemData.Item_ID, "item_range");
        if (m_rhand)
        {
            m_weaponData.LoadDataById(item_use.Instance().getById(m_itemData.Item_ID.ToString(), "shot_wpn"));
            m_shooter.SetWeaponData(this);
        }
    }

	private void SetBehavior()
	{
		
	}

    public void ChangeCannonState(GameDefine.CannonState _state)
    {
        GameDefine.CannonState state = _state;
		switch (state)
        {
			case GameDefine.CannonState.S_Lock:
				m_IsScanTurret = false;
				break;
			case GameDefine.CannonState.S_UnLock:
				break;
			// The sweep is switched off before UpdateTurret runs, so this path only picks and
			// range-checks a target without turning the turret.
			case GameDefine.CannonState.S_Scan:
                m_IsScanTurret = false;
                m_scanTarget = UpdateTurret();
				break;
			case GameDefine.CannonState.S_Idle:
				break;
			case GameDefine.CannonState.S_Fire:
                if (m_scanTarget != null)
                {
                    m_shooter.Fire();
                    m_shooter.ShowEffect(0);
                }
				break;
			case GameDefine.CannonState.S_Aim:
                if (m_scanTarget != null)
                {
                    AimToTarget(m_scanTarget.position);
                }
				break;
			case GameDefine.CannonState.S_Die:
				break;

			default:
				break;
		
		}
    }

    public void SetIsScan(bool _value)
    {
		m_IsScanTurret = _value;
    }

    public int getValueByName(string name)
    {
        return item_use.Instance().getIntById(m_itemData.Item_ID, name);
    }

    /// <summary>
    /// True when the last GetScanTarget call returned a non-empty enemy list, even if its entries
    /// were null.
    /// </summary>
    public bool GetCheckResoult()
    {
        if (m_AllTargets.Count > 0)
        {
            return true;
        }
        return false;
    }

	Transform UpdateTurret()
	{
        if (m_IsScanTurret)
        {
            // Example with limits x=150, y=210: at yaw 209.5 with direction +1 the angle becomes
            // 210.5. That passes y, so the direction flips to -1 and the clamp sets 210.
            m_CurScanAngle =   1.0f * m_ScanDir + m_Turrettransform.localRotation.eulerAngles.y;
            if (m_CurScanAngle > m_ScanLimitLF.y || m_CurScanAngle < m_ScanLimitLF.x)
            {
                m_ScanDir = -m_ScanDir;
            }
            m_CurScanAngle = Mathf.Clamp(m_CurScanAngle, m_ScanLimitLF.x, m_ScanLimitLF.y);
			m_Turrettransform.localRotation = Quaternion.Euler(m_Turrettransform.localRotation.eulerAngles.x, m_CurScanAngle, m_Turrettransform.localRotation.eulerAngles.z);
        }

        m_Targettransform = GetScanTarget();


        // A target outside the attack sector is dropped, so the result is either the nearest enemy
        // inside the sector or null.
        if (m_Targettransform != null && CheckTargetInTriangleArea(m_Turrettransform, m_Targettransform.position, m_atkAngle, m_atkDis))
        {

        }
        else
        {
			m_Targettransform = null;
        }
		
		return m_Targettransform;
	}

    /// <summary>
    /// Refreshes m_AllTargets from the enemy manager and returns the nearest non-null entry by
    /// distance from the cannon. Only enemies nearer than 10000 units can replace index 0, which is
    /// returned when none qualifies. An empty list gives null.
    /// </summary>
    public Transform GetScanTarget()
    {
        m_AllTargets = EnemyBornManager.Instance.GetActiveEnemys();

        int target = 0;
        float distance = 10000f;
        float xteratge = 0.0f;
        if (m_AllTargets.Count > 0)
        {
            for (int i = 0; i < m_AllTargets.Count; i++)
            {
                if (m_AllTargets[i] != null)
                {
                    xteratge = Vector3.Distance(m_transform.position,m_AllTargets[i].transform.position);
                    if (xteratge < distance)
                    {
                        target = i;
                        distance = xteratge;
                    }
                }
            }
            return m_AllTargets[target].transform;
        }
        return null;
    }

	void StartStopScan(bool _value)
	{
		m_IsScanTurret = _value;
	}
	void BackToNormal()
	{
		m_Turrettransform.localRotation = Quaternion.Euler(0f, 180f, 0f);
	}

    public void AimToTarget(Vector3 _target)
    {
        // LookAt points local forward at the target. Turning -90 degrees about local X then moves
        // that direction onto local down, the axis CheckTargetInTriangleArea treats as the firing
        // direction.
        m_Turrettransform.LookAt(_target);
        m_Turrettransform.Rotate(-90, 0, 0);
    }

	/// <summary>
	/// Approximates the attack sector on the XZ plane with two triangles that share the turret
	/// position and the tip v0 at full range straight ahead. v1 and v2 are the edges turned by
	/// minus and plus half the angle in yaw. For example, an angle of 60 gives edges at -30 and +30
	/// degrees. The Debug lines draw the outline in the editor.
	/// </summary>
	bool CheckTargetInTriangleArea(Transform _self, Vector3 _target,float _angle, float _distance)
	{
		Vector3 v0 = _self.position + _self.rotation*Vector3.down*_distance;
        Debug.DrawLine(_self.position, v0, Color.red);
		Quaternion rot = _self.rotation;
		Quaternion rot1 = Quaternion.Euler(_self.rotation.eulerAngles.x, _self.rotation.eulerAngles.y - _angle / 2, _self.rotation.eulerAngles.z);
		Quaternion rot2 = Quaternion.Euler(_self.rotation.eulerAngles.x, _self.rotation.eulerAngles.y + _angle / 2, _self.rotation.eulerAngles.z);

		Vector3 v1 = _self.position + rot1 * Vector3.down * _distance;
		Vector3 v2 = _self.position + rot2 * Vector3.down * _distance;
        Debug.DrawLine(_self.position, v1, Color.red);
        Debug.DrawLine(_self.position, v2, Color.red);
        Debug.DrawLine(v0, v1, Color.red);
        Debug.DrawLine(v0, v2, Color.red);
        if (CheckPointInTriangle(_target, _self.position, v0, v2) || CheckPointInTriangle(_target, _self.position, v1, v0)) 
        {
            return true;
        }

        return false;
	}

    /// <summary>
    /// Drops the Y coordinates and asks GameCommomHandle for a 2D point-in-triangle test on the X
    /// and Z values.
    /// </summary>
    bool CheckPointInTriangle(Vector3 _target, Vector3 _P0,Vector3 _P1,Vector3 _P2)
    {
        Vector2 P = new Vector2(_target.x, _target.z);
        Vector2 P0 = new Vector2(_P0.x, _P0.z);
        Vector2 P1 = new Vector2(_P1.x, _P1.z);
        Vector2 P2 = new Vector2(_P2.x, _P2.z);
        if (GameCommomHandle.GetInstance().CheckPointInTriangle(P, P0, P1, P2))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shoelace formula: half the absolute cross sum. For (0,0), (2,0) and (0,2) the sum is 4,
    /// which gives an area of 2.
    /// </summary>
    float triangleArea(float v0x, float v0y, float v1x, float v1y, float v2x, float v2y)
    {
        return Mathf.Abs((v0x * v1y + v1x * v2y + v2x * v0y - v1x * v0y - v2x * v1y - v0x * v2y) / 2.0f);
    }
}

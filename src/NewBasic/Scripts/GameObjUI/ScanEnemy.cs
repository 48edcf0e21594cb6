/*
 * Puts a marker in the world over one enemy and drives the shared ScanEnemyUI while the player
 * aims at that enemy. ENEMY_SCAN_CREATE binds the enemy, finds child planes, and fetches player
 * data and the ScanEnemyUI through global return events. It then listens for the enemy's
 * SIGHTENEMY. Aiming with weapon type 2 while m_IsFirst is set starts a ScanTime timer. Its
 * ScanDone marks enemy type 9 as the target and any other type as not the target. LateUpdate keeps
 * the marker above the head facing the camera and hides it once the enemy dies.
 */
using UnityEngine;

public class ScanEnemy : MonoBehaviour
{
	/// <summary>
	/// Members follow the same order as ScanEnemyUI.EnemyType, because Aimed casts this value
	/// across by number; reordering either enum changes which panel is shown.
	/// </summary>
	private enum EnemyType
	{
		T_None,
		T_Scaning,
		T_NotTarget,
		T_Target,
		T_Dead
	}

	private enum ShowType
	{
		T_Scaning,
		T_NotTarget,
		T_ComfireTarget,
		T_None
	}

	private Transform m_TScaningPlane;

	private Transform m_TNotTarget;

	private Transform m_TComfireTarget;

	private Transform m_head;

	private EnemyModel m_enemyModel;

	private Transform m_transform;

	private int m_lastAimed;

	private float ScanTime;

	/// <summary>
	/// Latches true after the first completed scan, so later aiming only replays the stored result.
	/// </summary>
	private bool m_IsScanDone;

	private ScanEnemyUI m_ScanUI;

	public PlayerData m_PlayerData;

	private EnemyType m_enemyType;

	private void Awake()
	{
		vp_TargetEvent<EnemyModel>.Register(base.gameObject, EventName.ENEMY_SCAN_CREATE, CreateScanPlane);
		m_transform = base.transform;
	}

	private void OnDestroy()
	{
		vp_TargetEvent<EnemyModel>.Unregister(base.gameObject, EventName.ENEMY_SCAN_CREATE, CreateScanPlane);
		if ((bool)m_enemyModel)
		{
			vp_TargetEvent<int>.Unregister(m_enemyModel.gameObject, EventName.SIGHTENEMY, Aimed);
		}
	}

	private void InitUI()
	{
		// Runs again on each ENEMY_SCAN_CREATE, so player data and child references are fetched
		// fresh every time.
		m_PlayerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
		m_TScaningPlane = base.transform.FindChild("ScaningPlane");
		m_TNotTarget = base.transform.FindChild("NotTarget");
		if ((bool)m_TNotTarget)
		{
			m_TNotTarget.gameObject.SetActive(false);
		}
		m_TComfireTarget = base.transform.FindChild("ComfireTarget");
		if ((bool)m_TComfireTarget)
		{
			m_TComfireTarget.gameObject.SetActive(false);
		}
		Transform transform = vp_GlobalEventReturn<Transform>.Send(EventName.SCANENEMYTYPE);
		// If no transform comes back, m_ScanUI stays unset; every use of it is checked.
		if ((bool)transform)
		{
			m_ScanUI = transform.GetComponent<ScanEnemyUI>();
		}
	}

	private void InitEvent()
	{
		if ((bool)m_enemyModel)
		{
			vp_TargetEvent<int>.Register(m_enemyModel.gameObject, EventName.SIGHTENEMY, Aimed);
		}
	}

	private void CreateScanPlane(EnemyModel _enmy)
	{
		InitUI();
		ScanTime = 2f;
		m_IsScanDone = false;
		m_enemyType = EnemyType.T_None;
		m_enemyModel = _enmy;
		m_head = m_enemyModel.HitPoint.transform;
		ShowPlaneByType(ShowType.T_Scaning);
		InitEvent();
	}

	private void ShowPlaneByType(ShowType _type)
	{
		switch (_type)
		{
		case ShowType.T_Scaning:
			if ((bool)m_TScaningPlane)
			{
				m_TScaningPlane.gameObject.SetActive(false);
			}
			if ((bool)m_TNotTarget)
			{
				m_TNotTarget.gameObject.SetActive(false);
			}
			if ((bool)m_TComfireTarget)
			{
				m_TComfireTarget.gameObject.SetActive(false);
			}
			break;
		case ShowType.T_NotTarget:
			if ((bool)m_TScaningPlane)
			{
				m_TScaningPlane.gameObject.SetActive(false);
			}
			if ((bool)m_TNotTarget)
			{
				m_TNotTarget.gameObject.SetActive(true);
			}
			if ((bool)m_TComfireTarget)
			{
				m_TComfireTarget.gameObject.SetActive(false);
			}
			break;
		case ShowType.T_ComfireTarget:
			if ((bool)m_TScaningPlane)
			{
				m_TScaningPlane.gameObject.SetActive(false);
			}
			if ((bool)m_TNotTarget)
			{
				m_TNotTarget.gameObject.SetActive(false);
			}
			if ((bool)m_TComfireTarget)
			{
				m_TComfireTarget.gameObject.SetActive(true);
			}
			break;
		case ShowType.T_None:
			if ((bool)m_TScaningPlane)
			{
				m_TScaningPlane.gameObject.SetActive(false);
			}
			if ((bool)m_TNotTarget)
			{
				m_TNotTarget.gameObject.SetActive(false);
			}
			if ((bool)m_TComfireTarget)
			{
				m_TComfireTarget.gameObject.SetActive(false);
			}
			break;
		}
	}

	protected void Aimed(int aimed)
	{
		// Any other weapon, or m_IsFirst being false, clears the shared panel and returns before
		// m_lastAimed is stored.
		if (m_PlayerData.WeaponData.wpn_type != 2 || !m_PlayerData.m_IsFirst)
		{
			if ((bool)m_ScanUI)
			{
				m_ScanUI.ShowScanUI(ScanEnemyUI.EnemyType.T_None);
			}
			return;
		}
		// Once the enemy is classified or dead, aiming only shows that stored state (aimed == 1)
		// or clears the panel.
		if (m_enemyType == EnemyType.T_NotTarget || m_enemyType == EnemyType.T_Target || m_enemyType == EnemyType.T_Dead)
		{
			if ((bool)m_ScanUI)
			{
				if (aimed == 1)
				{
					m_ScanUI.ShowScanUI((ScanEnemyUI.EnemyType)m_enemyType);
				}
				else
				{
					m_ScanUI.ShowScanUI(ScanEnemyUI.EnemyType.T_None);
				}
			}
			return;
		}
		if (aimed == 1)
		{
			if ((bool)m_ScanUI)
			{
				m_ScanUI.ShowScanUI(ScanEnemyUI.EnemyType.T_Scaning);
			}
		}
		else if ((bool)m_ScanUI)
		{
			m_ScanUI.ShowScanUI(ScanEnemyUI.EnemyType.T_None);
		}
		m_lastAimed = aimed;
		// While still unscanned, each aim event with value 1 marks the enemy as scanning and
		// schedules ScanDone ScanTime seconds later. Losing aim calls CancelAll with "ScanDone".
		if (m_lastAimed == 1)
		{
			if (!m_IsScanDone)
			{
				m_enemyType = EnemyType.T_Scaning;
				TimerUtil.In(ScanTime, ScanDone);
			}
		}
		else
		{
			TimerUtil.CancelAll("ScanDone");
		}
	}

	private void ScanDone()
	{
		m_IsScanDone = true;
		// Only enemy type 9 becomes the confirmed target.
		if (m_enemyModel.enemy_type == 9)
		{
			m_enemyType = EnemyType.T_Target;
			ShowPlaneByType(ShowType.T_ComfireTarget);
		}
		else
		{
			m_enemyType = EnemyType.T_NotTarget;
			ShowPlaneByType(ShowType.T_NotTarget);
		}
	}

	private void Update()
	{
	}

	protected void LateUpdate()
	{
		UpdatePlane();
		// Before the scan completes, both T_Scaning and T_None hide all three planes, so the
		// marker in the world stays blank while scanning.
		if (!m_IsScanDone)
		{
			if (m_lastAimed == 1)
			{
				ShowPlaneByType(ShowType.T_Scaning);
			}
			else if (m_lastAimed == 0)
			{
				ShowPlaneByType(ShowType.T_None);
			}
		}
		// Death overrides any earlier result. Later aim events then take the stored-state branch
		// and pass T_Dead, which ScanEnemyUI treats like T_None.
		if ((bool)m_enemyModel && m_enemyModel.Enemy_CurrentHp <= 0f)
		{
			m_enemyType = EnemyType.T_Dead;
			ShowPlaneByType(ShowType.T_None);
		}
	}

	private void UpdatePlane()
	{
		if ((bool)m_head)
		{
			// Keeps the marker half a unit above the head, with its forward axis aimed at the main
			// camera.
			base.transform.position = m_head.transform.position + Vector3.up * 0.5f;
			m_transform.LookAt(Camera.main.transform.position);
		}
	}
}

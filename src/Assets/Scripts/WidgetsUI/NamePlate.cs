/*
 * Attaches a floating name plate to one enemy once an ENEMY_NAME_CREATE event hands it an
 * EnemyModel. Create caches the plate's child widgets, hides both the full plate and the small
 * icon background, and subscribes to the enemy's aim (SIGHTENEMY) and health (CHANGEENEMYHP)
 * events. Health events only change the blood bar. LateUpdate, about ten times a second, keeps the
 * object above the enemy's hit point facing the main camera. Outside DARK_KILL it swaps between
 * plate and icon from the aim flag and health fraction. Nothing in LateUpdate acts until Create
 * has bound a loaded model.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class NamePlate : MonoBehaviour
{
	private EnemyModel m_enemyModel;

	private Transform m_namePlate;

	private Text m_nameT;

	private Text m_levelT;

	private Image m_bloodImg;

	private Transform m_head;

	/// <summary>
	/// Last value from SIGHTENEMY; any non-zero value forces the full plate. It stays 0 in
	/// DARK_KILL because Aimed ignores events there.
	/// </summary>
	private int m_lastAimed;

	private Transform m_eiconbg;

	private Vector3 m_Rotate;

	private GameModeManager.E_MODE m_CurMode;

	private Transform eiconNotTarget;

	private Transform eiconTarget;

	private EnemyState m_enemyState;

	private enum EnemyState
	{
		T_None,
		T_Scaning,
		T_NotTarget,
		T_Target,
		T_Dead
	}

	/// <summary>
	/// Earliest Time.time at which the next ScheduleShow may run.
	/// </summary>
	private float m_time;

	private void Awake()
	{
		m_time = Time.time;
		// Setup waits for an event sent to this transform, so every other handler depends on that
		// event having arrived.
		vp_TargetEvent<EnemyModel>.Register(base.transform, EventName.ENEMY_NAME_CREATE, Create);
	}

	private void Create(EnemyModel e)
	{
		m_CurMode = (GameModeManager.E_MODE)GameModeManager.GameMode;
		m_enemyState = EnemyState.T_None;
		m_enemyModel = e;
		m_head = m_enemyModel.HitPoint.transform;
		// Both the plate and the icon background start hidden; ScheduleShow decides later which
		// one appears.
		m_namePlate = base.transform.FindChild("namePlate");
		m_namePlate.gameObject.SetActive(false);
		m_eiconbg = base.transform.FindChild("EiconbgCav");
		m_eiconbg.gameObject.SetActive(false);
		Transform transform = m_namePlate.transform.FindChild("Panel/name");
		m_nameT = transform.GetComponent<Text>();
		Transform transform2 = m_namePlate.transform.FindChild("Panel/level");
		m_levelT = transform2.GetComponent<Text>();
		Transform transform3 = m_namePlate.transform.FindChild("Panel/blood");
		m_bloodImg = transform3.GetComponent<Image>();
		m_bloodImg.fillAmount = 1f;
		Transform transform4 = m_namePlate.transform.FindChild("EiconbgPanel");
		ShowIcon(transform4);
		// In DARK_KILL the plate's icon panel is forced on, even for enemy types that ShowIcon
		// just hid.
		if (m_CurMode == GameModeManager.E_MODE.DARK_KILL)
		{
			transform4.gameObject.SetActive(true);
		}
		eiconNotTarget = transform4.FindChild("eiconNotTarget");
		eiconTarget = transform4.FindChild("eiconTarget");
		Transform transform5 = m_eiconbg.transform.FindChild("EiconbgPanel");
		ShowIcon(transform5);
		vp_TargetEvent<int>.Register(m_enemyModel.gameObject, EventName.SIGHTENEMY, Aimed);
		vp_TargetEvent<float>.Register(m_enemyModel.gameObject, EventName.CHANGEENEMYHP, ChangeHP);
		m_nameT.text = m_enemyModel.enemy_name;
		m_levelT.text = "等级" + m_enemyModel.enemy_LV;
		// Applied after LookAt in UpdatePR, which aims the object's forward axis at the camera;
		// the extra 180° yaw turns the object round after that.
		m_Rotate = new Vector3(0f, 180f, 0f);
		if ((bool)GlobalLevelData.Instance.IsBase() && m_enemyModel.enemy_type == 27)
		{
			m_namePlate.localScale = Vector3.one * 4f;
		}
		// && binds tighter than ||, so type 28 hides the object in any level, while a boss is
		// hidden only in story or PvE levels. A hidden object also stops LateUpdate's refresh.
		if (((bool)GlobalLevelData.Instance.IsStory() || (bool)GlobalLevelData.Instance.IsPve()) && e.IsBoss() || m_enemyModel.enemy_type == 28)
		{
			base.gameObject.SetActive(false);
		}
		else
		{
			base.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Types 2, 3, 4 and 6 show the panel and enable the child named after the type, e.g. type 3
	/// enables "eicon3". Other children are left as they are. Every other type hides the panel.
	/// </summary>
	private void ShowIcon(Transform eiconbgPanel)
	{
		switch (m_enemyModel.enemy_type)
		{
		case 2:
		case 3:
		case 4:
		case 6:
		{
			eiconbgPanel.gameObject.SetActive(true);
			Transform transform = eiconbgPanel.FindChild("eicon" + m_enemyModel.enemy_type);
			transform.gameObject.SetActive(true);
			break;
		}
		default:
			eiconbgPanel.gameObject.SetActive(false);
			break;
		}
	}

	private void ChangeHP(float _hp)
	{
		// Fill is current over maximum HP, clamped to 0–1: 45 of 150 gives 0.3, and overheal or
		// negative HP stays within the bar.
		m_bloodImg.fillAmount = Mathf.Min(1f, Mathf.Max(0f, _hp / (float)(int)m_enemyModel.enemy_HP));
	}

	private void LateUpdate()
	{
		if (base.gameObject.activeSelf)
		{
			if (Time.time > m_time)
			{
				// Throttles refreshes to one per 0.1 s; at 60 fps roughly every sixth frame runs
				// ScheduleShow.
				m_time = Time.time + 0.1f;
				ScheduleShow();
			}
		}
	}

	protected void ScheduleShow()
	{
		if ((bool)m_enemyModel && (bool)m_enemyModel.Loaded)
		{
			UpdatePR(base.transform);
			if (m_CurMode != GameModeManager.E_MODE.DARK_KILL)
			{
				UpdatePlateNorType();
			}
			// Sent on every refresh while HP is in (0, 30], so listeners get it repeatedly, about
			// ten times a second.
			if (m_enemyModel.Enemy_CurrentHp <= 30f && m_enemyModel.Enemy_CurrentHp > 0f)
			{
				vp_GlobalEvent.Send(EventName.PVP_LOWBLOOD);
			}
			// A living enemy stops here; a dead one has both widgets hidden.
			if (!(m_enemyModel.Enemy_CurrentHp <= 0f))
			{
				return;
			}
			if (m_eiconbg.gameObject.activeSelf)
			{
				m_eiconbg.gameObject.SetActive(false);
			}
			if (m_namePlate.gameObject.activeSelf)
			{
				m_namePlate.gameObject.SetActive(false);
			}
		}
	}

	private void UpdatePlateNorType()
	{
		// When not aimed at, the health fraction chooses the widget. For example, 20/100 = 0.2 is
		// above 0.15 and shows only the icon. 10/100 is at or below 0.15 and shows the full plate
		// unless the enemy is a robot.
		if (m_lastAimed == 0)
		{
			if (m_enemyModel.Enemy_CurrentHp / (float)(int)m_enemyModel.enemy_HP > 0.15f)
			{
				if (m_namePlate.gameObject.activeSelf)
				{
					m_namePlate.gameObject.SetActive(false);
				}
				if (!m_eiconbg.gameObject.activeSelf)
				{
					m_eiconbg.gameObject.SetActive(true);
				}
			}
			else if (m_enemyModel.Enemy_CurrentHp > 0f)
			{
				if (!m_namePlate.gameObject.activeSelf && !EnemyModel.isRobot(m_enemyModel.enemy_type))
				{
					m_namePlate.gameObject.SetActive(true);
				}
				if (m_eiconbg.gameObject.activeSelf)
				{
					m_eiconbg.gameObject.SetActive(false);
				}
			}
		}
		else if (!m_namePlate.gameObject.activeSelf)
		{
			m_namePlate.gameObject.SetActive(true);
			m_eiconbg.gameObject.SetActive(false);
		}
	}

	private void UpdatePR(Transform t)
	{
		// Types 13, 14 and 21 sit 1.2 units above the hit point; all others sit 0.55 units above
		// it.
		if (m_enemyModel.enemy_type == 13 || m_enemyModel.enemy_type == 14 || m_enemyModel.enemy_type == 21)
		{
			t.position = m_head.position + Vector3.up * 1.2f;
		}
		else
		{
			t.position = m_head.position + Vector3.up * 0.55f;
		}
		// Without a main camera the LookAt is skipped, but the 180° turn is still applied to the
		// current rotation.
		if ((bool)Camera.main)
		{
			t.LookAt(Camera.main.transform.position);
		}
		t.Rotate(m_Rotate);
	}

	protected void Aimed(int aimed)
	{
		if (m_CurMode != GameModeManager.E_MODE.DARK_KILL)
		{
			m_lastAimed = aimed;
		}
	}

	protected void OnDestroy()
	{
		vp_TargetEvent<EnemyModel>.Unregister(base.transform, EventName.ENEMY_NAME_CREATE, Create);
		// The model is unset if Create never ran, so the enemy-side events are unregistered only
		// when it exists.
		if ((bool)m_enemyModel)
		{
			vp_TargetEvent<int>.Unregister(m_enemyModel.gameObject, EventName.SIGHTENEMY, Aimed);
			vp_TargetEvent<float>.Unregister(m_enemyModel.gameObject, EventName.CHANGEENEMYHP, ChangeHP);
		}
	}
}

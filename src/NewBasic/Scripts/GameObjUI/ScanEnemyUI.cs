/*
 * Acts as the on-screen scan panel that every ScanEnemy shares; it answers SCANENEMYTYPE with its
 * own transform so they can find it. ShowScanUI chooses one of the scanning, not-target or target
 * panels. While scanning, LateUpdate widens a progress bar from zero to its full width over 2
 * seconds. On each ENEMYDEAD it recomputes a "killed/total" counter for enemy type 9. Awake
 * registers the events and Start caches the children, so a SCANENEMYTYPE request handled before
 * Start gets a transform whose widgets are still unset.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class ScanEnemyUI : MonoBehaviour
{
	public enum EnemyType
	{
		T_None,
		T_Scaning,
		T_NotTarget,
		T_Target,
		T_Dead
	}

	private EnemyModel m_enemyModel;

	private Transform m_transform;

	private Transform m_TScaningPlane;

	private Transform m_TNotTarget;

	private Transform m_TComfireTarget;

	private Transform m_TWarning;

	private Transform m_TKillNum;

	private Text m_KillNumText;

	private int m_KillTotalNum;

	private int m_KillCurNum;

	private Image progressBar;

	private bool m_ScanRun;

	/// <summary>
	/// The current bar width in UI units, from 0 up to m_ScanTotalWidth; it is not a 0–1 fraction.
	/// </summary>
	private float m_ScanPrecent;

	/// <summary>
	/// The bar's width as laid out in the prefab, read in Start; this is the width of a full bar.
	/// </summary>
	private float m_ScanTotalWidth;

	private StringBuilder m_killTextStr;

	private EnemyType m_enemyType;

	private void Awake()
	{
		vp_GlobalEvent<EnemyModel>.Register(EventName.ENEMYDEAD, EventEnemyDead);
		vp_GlobalEventReturn<Transform>.Register(EventName.SCANENEMYTYPE, GetScanUI);
		m_transform = base.transform;
	}

	private void OnDestroy()
	{
		vp_GlobalEvent<EnemyModel>.Unregister(EventName.ENEMYDEAD, EventEnemyDead);
		vp_GlobalEventReturn<Transform>.Unregister(EventName.SCANENEMYTYPE, GetScanUI);
	}

	private Transform GetScanUI()
	{
		if ((bool)m_transform)
		{
			return m_transform;
		}
		// Reached only once this component's transform is destroyed.
		return null;
	}

	public void UpdateProgressByTime(float _time)
	{
		if ((bool)progressBar && m_ScanRun)
		{
			// Each frame adds the full width divided by the number of frames in _time. For
			// example, width 200, _time 2 and deltaTime 0.02 make 100 frames of +2, so the bar
			// fills in 2 seconds. The clamp stops it at full width.
			m_ScanPrecent += m_ScanTotalWidth / (_time / Time.deltaTime);
			if (m_ScanPrecent > m_ScanTotalWidth)
			{
				m_ScanPrecent = m_ScanTotalWidth;
			}
			progressBar.rectTransform.sizeDelta = new Vector2(m_ScanPrecent, progressBar.rectTransform.sizeDelta.y);
		}
	}

	/// <summary>
	/// Takes a width in the same units as m_ScanTotalWidth, not a percentage, and writes it
	/// directly without clamping.
	/// </summary>
	public void UpdateProgressByPrecent(float _prcent)
	{
		if ((bool)progressBar && m_ScanRun)
		{
			progressBar.rectTransform.sizeDelta = new Vector2(_prcent, progressBar.rectTransform.sizeDelta.y);
		}
	}

	private void Start()
	{
		m_killTextStr = new StringBuilder();
		m_TScaningPlane = base.transform.FindChild("Scaning");
		if ((bool)m_TScaningPlane)
		{
			Transform transform = m_TScaningPlane.FindChild("progressBar");
			progressBar = transform.GetComponent<Image>();
			// The width is captured before the panel is hidden; the bar keeps its layout width
			// until the first update writes m_ScanPrecent.
			m_ScanTotalWidth = progressBar.rectTransform.sizeDelta.x;
			m_TScaningPlane.gameObject.SetActive(false);
		}
		m_TNotTarget = base.transform.FindChild("NotTarget");
		if ((bool)m_TNotTarget)
		{
			m_TNotTarget.gameObject.SetActive(false);
		}
		m_TComfireTarget = base.transform.FindChild("Target");
		if ((bool)m_TComfireTarget)
		{
			m_TComfireTarget.gameObject.SetActive(false);
		}
		m_TWarning = base.transform.FindChild("EscapeWarning");
		if ((bool)m_TWarning)
		{
			m_TWarning.gameObject.SetActive(false);
		}
		m_TKillNum = base.transform.FindChild("TargetKillNum");
		if ((bool)m_TKillNum)
		{
			Transform transform2 = m_TKillNum.FindChild("TextKillNum");
			m_KillNumText = transform2.GetComponent<Text>();
			m_TKillNum.gameObject.SetActive(false);
		}
		// The total is the level's target count for ESCAPEENMEY enemies and sets the denominator
		// of the counter.
		m_KillTotalNum = GameModeManager.Instance.GetLevelTarget(EnemyModel.E_ENEMY_TYPE.ESCAPEENMEY);
		SetTargetNum(0);
	}

	public void ShowKillNum(bool _value = true)
	{
		if ((bool)m_TKillNum)
		{
			m_TKillNum.gameObject.SetActive(_value);
		}
	}

	public void ShowWarning(bool _value = true)
	{
		if ((bool)m_TWarning)
		{
			m_TWarning.gameObject.SetActive(_value);
		}
	}

	private void EventEnemyDead(EnemyModel e)
	{
		// Any enemy death recounts the targets: the total minus the type-9 enemies still counted.
		// With 5 in total and 2 left, the counter shows 3/5.
		m_KillCurNum = m_KillTotalNum - vp_GlobalEventReturn<int, int>.Send(EventName.ENEMY_TYPE_COUNT, 9);
		SetTargetNum(m_KillCurNum);
	}

	/// <summary>
	/// Formats m_KillCurNum over m_KillTotalNum, e.g. "3/5", clearing and reusing one
	/// StringBuilder.
	/// </summary>
	private void SetTargetNum(int _value)
	{
		if ((bool)m_KillNumText)
		{
			m_killTextStr.Remove(0, m_killTextStr.Length);
			m_killTextStr.Append(m_KillCurNum.ToString());
			m_killTextStr.Append("/");
			m_killTextStr.Append(m_KillTotalNum.ToString());
			m_KillNumText.text = m_killTextStr.ToString();
		}
	}

	/// <summary>
	/// Sets the current count directly, then formats it the same way as SetTargetNum.
	/// </summary>
	public void SetKillNum(int _value)
	{
		m_KillCurNum = _value;
		if ((bool)m_KillNumText)
		{
			m_killTextStr.Remove(0, m_killTextStr.Length);
			m_killTextStr.Append(m_KillCurNum.ToString());
			m_killTextStr.Append("/");
			m_killTextStr.Append(m_KillTotalNum.ToString());
			m_KillNumText.text = m_killTextStr.ToString();
		}
	}

	/// <summary>
	/// T_Scaning is the only state that lets the bar run, and only when the scanning plane exists.
	/// Every other state resets the width to 0, so the next scan starts from an empty bar. T_Dead
	/// is handled like T_None.
	/// </summary>
	public void ShowScanUI(EnemyType _type)
	{
		m_enemyType = _type;
		switch (m_enemyType)
		{
		case EnemyType.T_None:
		case EnemyType.T_Dead:
			m_ScanRun = false;
			m_ScanPrecent = 0f;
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
		case EnemyType.T_NotTarget:
			m_ScanRun = false;
			m_ScanPrecent = 0f;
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
		case EnemyType.T_Scaning:
			if ((bool)m_TScaningPlane)
			{
				m_TScaningPlane.gameObject.SetActive(true);
				m_ScanRun = true;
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
		case EnemyType.T_Target:
			m_ScanRun = false;
			m_ScanPrecent = 0f;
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
		}
	}

	private void LateUpdate()
	{
		// The 2 seconds matches the ScanTime that ScanEnemy waits before ScanDone, so the bar
		// fills as the scan completes. Frames with m_ScanRun false change nothing.
		UpdateProgressByTime(2f);
	}
}

/*
 * Flies this object along an arc to a point when it receives DOPATHHANDLE. DoParabolicMove plays a
 * throw sound, measures the starting distance and starts a coroutine. Each frame the coroutine
 * aims at the target, pitches the nose up in proportion to the distance still left, and steps
 * forward. Once within 0.5 units it runs the optional callback and passes the object to
 * ResoucesLoading.Remove.
 */
using UnityEngine;

public class PathHandle : MonoBehaviour
{
	public delegate void Callback();

	public delegate void ArgCallback(object args);

	public struct PathHandleinfo
	{
		public Vector3 m_target;

		public float m_speed;
	}

	private Callback m_CallBack;

	private ArgCallback m_ArgCallBack;

	private Transform m_transform;

	private void Awake()
	{
		m_transform = base.transform;
		vp_TargetEvent<PathHandleinfo, ArgCallback, object>.Register(base.gameObject, EventName.DOPATHHANDLE, DoParabolicMove);
	}

	private void OnDestroy()
	{
		vp_TargetEvent<PathHandleinfo, ArgCallback, object>.Unregister(base.gameObject, EventName.DOPATHHANDLE, DoParabolicMove);
	}

	private void Start()
	{
	}

	public void DoParabolicMove(PathHandleinfo _info, ArgCallback _call = null, object args = null)
	{
		AudioMusicManager.PlayEffectByID("Zombie_Throw_Att1", base.audio);
		float dis = Vector3.Distance(m_transform.position, _info.m_target);
		StartCoroutine(ParabolicMove(_info, dis, _call, args));
	}

	private System.Collections.IEnumerator ParabolicMove(PathHandleinfo _info, float _dis, ArgCallback _call, object args = null)
	{
		bool move = true;
		while (move)
		{
			Vector3 targetPos = _info.m_target;
			m_transform.LookAt(targetPos);
			// The tilt shrinks as the object nears the target. With a start of 10 and 5 left, the
			// tilt is 0.5 × 25 = 12.5°, and the negative X rotation pitches it upward. The target
			// is read from the struct copy, so it does not follow a moving object.
			float angle = Mathf.Min(1f, Vector3.Distance(m_transform.position, targetPos) / _dis) * 25f;
			m_transform.rotation *= Quaternion.Euler(Mathf.Clamp(0f - angle, -42f, 42f), 0f, 0f);
			float currentDist = Vector3.Distance(m_transform.position, _info.m_target);
			// The flag is cleared before the move, so one last step still runs; that step is
			// capped at the remaining distance.
			if (currentDist < 0.5f)
			{
				move = false;
			}
			m_transform.Translate(Vector3.forward * Mathf.Min(_info.m_speed * Time.deltaTime, currentDist));
			yield return null;
		}
		if (_call != null)
		{
			_call(args);
		}
		OnDestroyByCustom();
	}

	public void OnDestroyByCustom()
	{
		ResoucesLoading.Instance.Remove(base.transform);
	}
}

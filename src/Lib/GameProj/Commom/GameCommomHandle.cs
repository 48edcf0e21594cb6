/*
 * Keeps one shared instance that runs a single position or rotation tween at a time, plus a
 * triangle hit test and an image graying helper. The LerpPosition and CTLerpRotation overloads
 * store the transform, goal, count and step in fields, then pass PositionUpdate or RotationUpdate
 * to TimerUtil.InSchedule. Each tick lerps toward the goal, runs the stored callbacks once the
 * goal is close, takes the step off the count, and cancels its timer when the count reaches zero.
 * All tweens share these fields, so starting a new one overwrites the state of the one already
 * running.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCommomHandle {
	public delegate void Callback();

	/// <summary>
	/// 该值的类型Object必须是可以被序列化的类型
	/// </summary>
	public delegate void ArgCallback(object args);

	private Transform m_TargetTransform = null;
	private Vector3 m_targetVector3 = Vector3.zero;
	private float m_TimeCount;
	private float m_PreTime;
	private Callback m_CallBack;
	private ArgCallback m_ArgCallBack;
	private object m_Arguments;

	private Quaternion m_TargetRotation;
	private Quaternion m_PreRotation;

	private static Material m_GrayMaterial = null;


	private GameCommomHandle () {}

	private Vector2 _TA;
	private Vector2 _TB;
	private Vector2 _TC;
	private static GameCommomHandle m_GameHandle = null;

	/// <summary>
	/// The instance is created on first call.
	/// </summary>
	public static GameCommomHandle GetInstance() {
		if (m_GameHandle == null) {
			m_GameHandle = new GameCommomHandle();		
		} 

		return m_GameHandle;
	}

	/// <summary>
	/// 该方法不再推荐使用
	/// </summary>
	public void LerpPosition(Transform _transform,Vector3 _target,float time,float _pretime,Callback func) {
		m_CallBack = func;
		m_TargetTransform = _transform;
		m_targetVector3 = _target;
		m_TimeCount = time;
		m_PreTime = _pretime;
		// TimerUtil.CancelAll is later called with the same name as this method.
		TimerUtil.InSchedule(0,PositionUpdate,m_PreTime);
	}

	/// <summary>
	/// 该功能不再推荐使用
	/// </summary>
	public void LerpPosition(Transform _transform,Vector3 _target,float time,float _pretime,ArgCallback func,object arguments) {
		m_ArgCallBack = func;
		m_Arguments = arguments;
		m_TargetTransform = _transform;
		m_targetVector3 = _target;
		m_TimeCount = time;
		m_PreTime = _pretime;
		TimerUtil.InSchedule(0,PositionUpdate,m_PreTime * Time.timeScale);
	}

	/// <summary>
	/// 该功能不再推荐使用
	/// </summary>
	public void LerpPosition(Transform _transform,Vector3 _target,float time,float _pretime) {
		// This overload picks the Callback version, so the tween runs with no callback.
		LerpPosition (_transform, _target, time, _pretime, null);
	}

	public void CancelLerpPosition() {
		TimerUtil.CancelAll("PositionUpdate");
	}

	private void PositionUpdate() {
		if (m_TargetTransform == null) {
			TimerUtil.CancelAll("PositionUpdate");
			return;			
		}

		// The lerp factor is the remaining count, so it shrinks every tick. With time 1 and step
		// 0.25 the factors are 1, 0.75, 0.5 and 0.25, and then the timer stops. Vector3.Lerp
		// clamps the factor, so a factor of 1 or more jumps straight to the target.
		m_TargetTransform.localPosition = Vector3.Lerp(m_TargetTransform.localPosition,m_targetVector3,m_TimeCount);
		if(Vector3.Distance(m_TargetTransform.localPosition, m_targetVector3) < 0.5f) {
			// The argument callback runs only if arguments were passed.
			if(m_Arguments != null && m_ArgCallBack != null) {
				m_ArgCallBack(m_Arguments);
			}
			
			if(m_CallBack != null)
				m_CallBack();

			// Clearing both callbacks means they run at most once, even though ticks continue
			// until the count runs out.
			m_ArgCallBack = null;
			m_CallBack = null;
		}
		
		m_TimeCount -= m_PreTime;
		if(m_TimeCount <= 0) {
			TimerUtil.CancelAll("PositionUpdate");
		}
	}

	/// <summary>
	/// 点T是否在三角形ABCd里面？
	/// </summary>
	public bool CheckPointInTriangle(Vector2 _T,Vector2 _A,Vector2 _B,Vector2 _C) {
		_TA = _T - _A;
		_TB = _T - _B;
		_TC = _T - _C;

		// T is inside when all three cross products have the same sign, in either winding order. A
		// point on an edge gives zero and returns false. For A(0,0), B(1,0), C(0,1) and
		// T(0.25,0.25), the products are 0.25, 0.5 and 0.25, so the result is true.
		if(CrossVector2(_TA,_TB) > 0 && CrossVector2(_TB,_TC) > 0 && CrossVector2(_TC,_TA) > 0
			|| CrossVector2(_TA,_TB) < 0 && CrossVector2(_TB,_TC) < 0 && CrossVector2(_TC,_TA) < 0) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// 求矢量i与j的叉积 | i j k |
	/// 								  | _v0.x _v0.y 0 |
	/// 								  | _v1.x _v1.y 0 | 
	/// </summary>
	private float CrossVector2(Vector2 _v0,Vector2 _v1) {	
		// This is the z part of the 3D cross product with z set to 0.
		return _v0.x*_v1.y - _v0.y*_v1.x;	
	}

	/// <summary>
	/// 灰化图片
	/// </summary>
	public static void GrayImage(Image _image) {
		if(_image) {
			if(m_GrayMaterial == null) {
				// The material is loaded once, kept in a static field, and shared by every grayed
				// image.
				m_GrayMaterial = Resources.Load("GrayMaterial") as Material;
			}

			_image.material = m_GrayMaterial;      
		}
	}

	public void CTLerpRotation(Transform _transform,Quaternion _target,float time,float _pretime) {
		CTLerpRotation (_transform,_target,time, _pretime, null);
	}

	public void CTLerpRotation(Transform _transform,Quaternion _target,float time,float _pretime,ArgCallback func) {
		CTLerpRotation (_transform,_target,time, _pretime, func, null);
	}

	public void CTLerpRotation(Transform _transform,Quaternion _target,float time,float _pretime,ArgCallback func,object arguments) {
		// Clears any leftover position callback so it can't fire when the rotation ends.
		m_CallBack = null;
		m_ArgCallBack = func;
		m_Arguments = arguments;
		m_TargetTransform = _transform;
		m_TargetRotation = _target;
		m_TimeCount = time;
		m_PreTime = _pretime;
		TimerUtil.InSchedule(0,RotationUpdate,m_PreTime * Time.timeScale);
	}


	private void RotationUpdate() {
		m_TargetTransform.localRotation = Quaternion.Lerp(m_TargetTransform.localRotation,m_TargetRotation,m_TimeCount);
		if(Vector3.Distance(m_TargetTransform.localRotation.eulerAngles, m_TargetRotation.eulerAngles) < 1) {
			// Unlike PositionUpdate, this runs the callback even when arguments is null.
			if(m_ArgCallBack != null) {
				m_ArgCallBack(m_Arguments);
			}

			if(m_CallBack != null)
				m_CallBack();

			m_ArgCallBack = null;
			m_CallBack = null;
		}

		m_TimeCount -= m_PreTime;
		if(m_TimeCount <= 0) {
			TimerUtil.CancelAll("RotationUpdate");
		}
	}
}

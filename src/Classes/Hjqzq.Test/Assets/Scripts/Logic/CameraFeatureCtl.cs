/*
 * Camera close-up effect. CAMERA_FEATURE_BEGIN aims the main camera at a point m_hoffset above the
 * given target and narrows the field of view to 20. CAMERA_FEATURE_END snaps back to the local
 * rotation captured in Awake with a fixed field of view of 45, then destroys this component.
 * LateUpdate moves through the states RotTo, then Wait, and RotFrom, then None.
 */
using UnityEngine;

public class CameraFeatureCtl : MonoBehaviour
{
    public float m_hoffset = 3.0f;
    public float m_rSpeed = 5.0f;
    public float m_fovSpeed = 1.0f;
    public float m_Aspeed = 5.0f;

    private Quaternion m_tarRot;
    private Transform m_mainCam;

    float m_fovTo = 20.0f;
    float m_fovFrom = 45.0f;

    Vector3 m_localEuler = Vector3.zero;

    enum RoteType
    {
        None,
        RotTo,
        Wait,
        RotFrom,
    }
    int rotate = (int)RoteType.None;

	void Awake () 
    {
        vp_GlobalEvent<Vector3>.Register(EventName.CAMERA_FEATURE_BEGIN, new vp_GlobalCallback<Vector3>(FeatureBegin));
        vp_GlobalEvent.Register(EventName.CAMERA_FEATURE_END, new vp_GlobalCallback(FeatureEnd));
        m_mainCam = Camera.main.transform;
        m_localEuler  = Camera.main.transform.localEulerAngles;
	}

    void OnDestroy()
    {
        vp_GlobalEvent<Vector3>.Unregister(EventName.CAMERA_FEATURE_BEGIN, new vp_GlobalCallback<Vector3>(FeatureBegin));
        vp_GlobalEvent.Unregister(EventName.CAMERA_FEATURE_END, new vp_GlobalCallback(FeatureEnd));
    }

    void FeatureBegin( Vector3 target )
    {
        // For a target at (0,0,10), a camera at (0,3,0) and the default offset of 3, dir is
        // (0,0,10), so the camera looks straight ahead.
        Vector3 dir = target + new Vector3(0, m_hoffset, 0) - m_mainCam.position;
        m_tarRot = Quaternion.LookRotation(dir);
        rotate = (int)RoteType.RotTo;
    }

    void FeatureEnd()
    {
        rotate = (int)RoteType.RotFrom;
    }

	void LateUpdate () 
    {
        if (rotate == (int)RoteType.RotTo)
        {
            //角度的转换
            float angle = Quaternion.Angle(m_mainCam.rotation, m_tarRot);
            if (angle > 0.1f)
            {
                // Each frame covers a share m_rSpeed*deltaTime of the remaining angle, which is
                // about 0.08 at 60 fps. The turn eases out and snaps once it is within 0.1
                // degrees.
                m_mainCam.rotation = Quaternion.Slerp(m_mainCam.rotation, m_tarRot, m_rSpeed * Time.deltaTime);
            }
            else
            {
                m_mainCam.rotation = m_tarRot;
            }
            //视觉大小的变换
            float fovdiff = Mathf.Abs(Camera.main.fieldOfView - m_fovTo);
            if(fovdiff > 0.1f)
            {
                // The zoom accelerates: after 1 s at the defaults, the lerp rate has grown from 1
                // to 6 per second.
                m_fovSpeed += m_Aspeed * Time.deltaTime;
                Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, m_fovTo, m_fovSpeed * Time.deltaTime);
            }
            else
            {
                Camera.main.fieldOfView = m_fovTo;
            }
            
            
            //结束对应状态
            if(angle <= 0.1f && fovdiff <= 0.1f)
            {
                // Wait has no branch, so the camera holds its close-up until FeatureEnd.
                rotate = (int)RoteType.Wait;
            }
        }
        else if (rotate == (int)RoteType.RotFrom)
        {
            // The return happens in one frame with no easing.
            Camera.main.transform.localEulerAngles = m_localEuler;
            Camera.main.fieldOfView = m_fovFrom;
            rotate = (int)RoteType.None;
            // Only this component is destroyed, not its GameObject, and OnDestroy then unregisters
            // both callbacks.
            GameObject.Destroy(this);
        }
	}
}

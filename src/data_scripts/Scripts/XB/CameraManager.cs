/*
 * A lazily created singleton that owns the active camera, its CameraAction and the orbit-camera
 * animation root. CreateCamera either instantiates a config camera prefab from Resources once or
 * adopts a given camera by attaching a CameraAction, then initialises that action with an ID.
 * playCameraAction starts the action and GetActionIsOver polls it. PlayCamAnimation spawns a root
 * prefab at a transform and starts its OrbitCamera, which StopCamAnimation halts. ChangeCamera
 * swaps between the current camera and one set earlier with SetRecoverCamera.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraManager
{
    private static CameraManager m_instance;
    public GameObject m_cameraObj;

    public Camera m_curCamera;

    public Camera m_recoverCamera;

    public CameraAction m_cameraAction;

    public OrbitCamera m_OrbitCamera;

    GameObject m_CameraAnimationRoot;


    public List<Transform> m_CameraTrans = new List<Transform>();

    public static CameraManager GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new CameraManager();
        }
        return m_instance;
    }

    //创建Camera出来
    public void CreateCamera(int _ID, Camera _camera = null)
    {
        if (_camera == null)
        {
            // The prefab is instantiated only on the first call, but the CameraAction is looked up
            // again on every call.
            if (m_cameraObj == null)
            {
                GameObject _prefab = Resources.Load("actor/common/ConfigCamera") as GameObject;
                m_cameraObj = GameObject.Instantiate(_prefab) as GameObject;
                m_curCamera = m_cameraObj.GetComponentInChildren<Camera>();
            }
            m_cameraAction = m_cameraObj.GetComponentInChildren<CameraAction>();
        }
        else
        {
            m_curCamera = _camera;
            _camera.gameObject.AddComponent<CameraAction>();
            m_cameraAction = _camera.gameObject.GetComponent<CameraAction>();
        }

        if (m_cameraAction == null)
        {
            LogSystem.Logger.LogError("m_cameraAction is null !!");
        }

        initCameraAction(_ID);
    }

    //摄像机动画
    public void initCameraAction(int _ID)
    {
        m_cameraAction.InitCamera(_ID);
    }

    public void playCameraAction()
    {
        m_cameraAction.PlayAction();
    }

    public bool GetActionIsOver()
    {
        bool isOver = false;
        // No animation root means "over", but a non-null CameraAction's flag overrides that
        // result.
        if (m_CameraAnimationRoot == null)
        {
            isOver = true;
        }
        if (m_cameraAction != null)
        {
            isOver = m_cameraAction.m_AcmeraAcionOver;
        }

        return isOver;
    }

    public void ChangeCamera()
    {
        // Swaps enabled states: with the current camera enabled, the recover camera becomes
        // enabled and the current one disabled, and the next call reverses this.
        m_recoverCamera.enabled = m_curCamera.enabled;
        m_curCamera.enabled = !m_curCamera.enabled;
    }
    public void SetRecoverCamera(Camera _camera)
    {
        m_recoverCamera = _camera;
    }

    public void PlayCamAnimation(string name, Transform _Trapos, string enemyid)
    {
        // Only one root is tracked, and it is destroyed first even when _Trapos is null.
        if (m_CameraAnimationRoot != null)
        {
            GameObject.Destroy(m_CameraAnimationRoot);
        }

        if (_Trapos != null)
        {
            GameObject _prefab = Resources.Load("Camera/CameraAnimationRoot") as GameObject;
            m_CameraAnimationRoot = GameObject.Instantiate(_prefab) as GameObject;
            m_CameraAnimationRoot.transform.position = _Trapos.position;
            m_CameraAnimationRoot.transform.eulerAngles = _Trapos.eulerAngles;
            m_OrbitCamera = m_CameraAnimationRoot.GetComponent<OrbitCamera>();
            m_OrbitCamera.PlayAni(name, enemyid);
        }
    }
    public void StopCamAnimation()
    {
        // Needs an earlier PlayCamAnimation with a non-null transform to have set m_OrbitCamera.
        m_OrbitCamera.StopAni();
    }

    public GameObject PlayCamAnimation(string id)
    {
        // This local hides the field, so this overload leaves the tracked root alone and the
        // caller owns the returned object, which is null when id is null.
        GameObject m_CameraAnimationRoot = null;

        if (id != null)
        {
            GameObject _prefab = Resources.Load(id) as GameObject;
            m_CameraAnimationRoot = GameObject.Instantiate(_prefab) as GameObject;
        }
        return m_CameraAnimationRoot;
    }
}

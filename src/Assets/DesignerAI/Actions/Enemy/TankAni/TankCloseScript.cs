/*
 * Runs a tank close-up camera. The action instantiates a camera prefab from Resources and hands it
 * the owner and a delay. StartCloseUp places the camera 2 units above the transform returned by
 * GetEnemyTarget, hides "sceneUI" and sets the start flag. FixedUpdate then narrows the field of
 * view from 60 to 15, waits m_delayTime through Invoke, and widens it back to 60. At the end it
 * restores the UI and deactivates the camera object, while Update keeps easing the view toward the
 * target.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/TankAi")]
	public class TankCloseCameraAction : Action
	{
		[SerializeField] private float m_delayTime;
	
		public override void OnAwake()
		{
		}

		public override void OnStart()
		{
		
		}

		public override TaskStatus OnUpdate()
		{
            GameObject camera = UnityEngine.Object.Instantiate(Resources.Load("actor/common/TankCloseCam")) as GameObject;
            camera.SetActive(true);
			camera.GetComponent<TankCloseCameraScript>().StartCloseUp(Owner.transform, m_delayTime);

			return TaskStatus.Success;
		}
	}
}

//----------------------------分割线-------------------------------------------

public class TankCloseCameraScript : MonoBehaviour
{
	Transform m_mainCamera;//主摄像机
	Camera m_closeUpCamera;//特写摄像机

	GameObject m_sceneUI;//场景UI
	Transform m_closeUpObject;//特写目标

	float m_updateTime;//系统计算更新时间
    bool m_isStartCloseUp;//开始特写
    bool m_isEndCloseUp;//结束特写
    float m_delayTime;//时间的延迟长度

    void Start()
	{
	
	}

	internal void StartCloseUp(Transform closeUpObject, float delay)
	{
		// With a null transform nothing is set up, and neither zoom flag is raised.
		if (closeUpObject)
		{
			m_delayTime = delay;
			vp_GlobalEvent.Send(EventName.GIVEUPFIRE);
			m_closeUpObject = closeUpObject;

			//获取主摄像机位置
			m_mainCamera = GameModeManager.Instance.GetEnemyTarget(2,25, EnemyModel.E_TEAM.None);

			transform.position = new Vector3(m_mainCamera.position.x, m_mainCamera.position.y + 2, m_mainCamera.position.z);

			m_closeUpCamera = transform.Find("Camera").GetComponent<Camera>();
			m_closeUpCamera.transform.LookAt(m_closeUpObject);
			m_closeUpCamera.transform.Rotate(-4, 0, 0);
			m_sceneUI = GameObject.Find("sceneUI");
			m_sceneUI.SetActive(false);
			m_updateTime = 0;
            m_isStartCloseUp = true; 
		}
	}
	
	void Update()
	{
		// Runs every frame the object is active and relies on StartCloseUp having set both the
		// camera and the target.
		Quaternion quationOffset = Quaternion.LookRotation(m_closeUpObject.position - m_closeUpCamera.transform.position);
		m_closeUpCamera.transform.rotation = Quaternion.Lerp(m_closeUpCamera.transform.rotation, quationOffset, Time.deltaTime*10);		//视角平滑过渡
	}

	/// <summary>
	/// 执行摄像头特写过程
	/// </summary>
    void CloseUpAction(int orginField, int targetField)
    {
        m_updateTime += Time.deltaTime;
        // Lerp clamps t at 1, so after 0.5 seconds of accumulated time the field of view equals
        // targetField exactly, and the check below passes.
        m_closeUpCamera.fieldOfView = Mathf.Lerp(orginField, targetField, m_updateTime / 0.5f);

        if (m_closeUpCamera.fieldOfView == targetField)
        {
            if (targetField == 15)
            {
                m_isStartCloseUp = false;
                Invoke("delayReturn", m_delayTime);
            }

            if (targetField == 60)
            {
                m_isEndCloseUp = false;
                m_sceneUI.SetActive(true);

                this.gameObject.SetActive(false);
            }
        }
    }
    
    void delayReturn()
    {
        // Resetting the timer makes the widening zoom start again from t = 0.
        m_updateTime = 0;
        m_isEndCloseUp = true;
    }

    void FixedUpdate()
    {
        if (m_isStartCloseUp)
        {
            CloseUpAction(60, 15);
        }

        if (m_isEndCloseUp)
        {
            CloseUpAction(15, 60);
        }
    }


}

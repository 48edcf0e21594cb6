/*
 * Plays a one-off zoom shot on a separate camera placed above the player and pointed at a target.
 * SetTarget starts the Begin state, and LateUpdate then narrows the field of view from 60 to 15
 * over 0.75 s. After that it hides the scene UI, shows the caption and fires m_actionMiddle. Once
 * the look time has passed, the End state widens the view back to 60, restores the scene UI, fires
 * m_actionOver and destroys the object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FeatureUI : MonoBehaviour
{
    public enum ESTATE : int
    {
        None = 0,
        Begin = 1,
        End = 2
    }

    private Camera m_featureCamera;
    private Text m_featureText;

    private Transform m_targetTrans;
    private Transform m_mainCameraTrans;

    private GameObject m_sceneUI;

    private float m_totalTime;
    private float m_startLookTime;
    private float m_lookTime;

    private ESTATE m_state;

    public Action m_actionOver;

    public Action m_actionMiddle;

    private string m_descri;

    /// <summary>
    /// Shared instance handed out by Create.
    /// </summary>
    public static FeatureUI m_feature;
    private void Awake()
    {
        m_featureCamera = transform.Find("featureCamera").GetComponent<Camera>();
        m_featureText = transform.Find("featureCanvas/featureText").GetComponent<Text>();

        m_mainCameraTrans = GameObject.Find("Player").transform;
        m_sceneUI = GameObject.Find("sceneUI");

        m_targetTrans = null;

        m_totalTime = 0f;
        m_startLookTime = - 1;
        m_lookTime = 0f;

        m_state = ESTATE.None;
    }

    private void LateUpdate()
    {
        if (m_state == ESTATE.None)
        {
            return;
        }

        if (m_state == ESTATE.Begin)
        {
            BeginFeature(60, 15);
        }
        else if (m_state == ESTATE.End)
        {
            BeginFeature(15, 60);
        }
    }

    private void BeginFeature(int orginField, int targetField)
    {
        m_totalTime += Time.deltaTime;

        // Lerp clamps t at 1, so the field of view lands exactly on targetField and the equality
        // test below can succeed. For example, with 0.02 s frames, t passes 1 after 38 frames.
        m_featureCamera.fieldOfView = Mathf.Lerp(orginField, targetField, m_totalTime / 0.75f);

        if (m_featureCamera.fieldOfView == targetField)
        {
            if (targetField == 15)      //到达目标视角
            {
                // -1 marks that the hold has not started yet, so this branch runs on the first
                // frame at full zoom only.
                if (m_startLookTime <= -1)
                {
                    m_sceneUI.SetActive(false);
                    m_featureText.gameObject.SetActive(true);
                    m_startLookTime = Time.time;

                    if (m_actionMiddle != null)
                    {
                        m_actionMiddle.Invoke();
                    }
                }
                else 
                {
                    // Adds one frame of lookahead so the hold ends on the frame before lookTime
                    // would be exceeded.
                    if (Time.time + Time.deltaTime >= m_startLookTime + m_lookTime)
                    {
                        m_state = ESTATE.End;

                        m_startLookTime = 0.0f;
                        // The timer is reset so that the End zoom starts again from t=0.
                        m_totalTime = 0.0f;

                        m_featureText.gameObject.SetActive(false);

                        vp_GlobalEvent<bool>.Send(EventName.CROUCH, true);
                    }
                }
               
            }
            else if (targetField == 60)
            {
                m_sceneUI.SetActive(true);
                m_state = ESTATE.None;

				if (m_actionOver != null)
				{
					m_actionOver.Invoke();
				}

                gameObject.SetActive(false);
                Destroy(gameObject);
            }
        }
    }

    public void SetTarget(Transform target,float lookTime, string str)
    {
        m_targetTrans = target;
        if (m_targetTrans != null)
        {
            m_lookTime = lookTime;

            m_descri = str;
            m_featureText.text = m_descri;
            m_featureText.gameObject.SetActive(false);

            // The rig is placed 2 units above the "Player" object. The camera then looks at the
            // target and tilts 4 degrees upward.
            transform.position = m_mainCameraTrans.position + new Vector3(0, 2, 0);
            m_featureCamera.transform.LookAt(m_targetTrans);
            m_featureCamera.transform.Rotate(-4f, 0f, 0f);

            m_state = ESTATE.Begin;

            if (GlobalLevelData.Instance.IsBase())
            {
                m_featureText.transform.localPosition = new Vector3(-18.1F, 190f, -4);
            }
        }
    }

    /// <summary>
    /// Instantiates the Feature prefab only when no instance is held. A destroyed instance compares
    /// equal to null in Unity, so a new one is made after each finished shot.
    /// </summary>
    public static FeatureUI Create()
    {
        if (m_feature == null)
        {
            GameObject asset = Resources.Load("actor/common/Feature") as GameObject;
            asset = Instantiate(asset) as GameObject;
            m_feature = asset.GetComponent<FeatureUI>();
            return m_feature;
        }

        return m_feature;
    }
}

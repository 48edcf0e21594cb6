/*
 * Shows the success or failure panel at the end of a PVE battle. Two real-time seconds later it
 * hides itself and opens the PVE-over popup. Init starts that timer and Update polls it each
 * frame.
 */
using UnityEngine;

public class PveEndBoard : MonoBehaviour
{

    private GameObject m_success;

    private GameObject m_fail;

    private bool m_startCount;

    private float m_countTime;

    // Use this for initialization
    void Awake()
    {
        m_success = transform.Find("Success").gameObject;
 
        m_fail = transform.Find("Fail").gameObject;

    }

    public void Init(bool _isVictory)
    {
        // Called here so the child references exist even if Init runs before Unity has called
        // Awake.
        Awake();
        m_success.SetActive(_isVictory);
      

        m_fail.SetActive(!_isVictory);

        m_startCount = true;
        m_countTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        if(m_startCount)
        {
            float nowTime = Time.realtimeSinceStartup;
            if(nowTime - 2f >= m_countTime)
            {
                m_startCount = false;
                m_countTime = 0;

                this.gameObject.SetActive(false);

                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_PveOver, true);

            }
        }
    }

}

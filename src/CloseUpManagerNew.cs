/*
 * Plays the close-up. StartCloseUp places this rig two units above Player, aims its camera at the
 * target, hides sceneUI and sets time scale to 0.8. FixedUpdate then zooms the field of view from
 * 60 to 15 over half a second, shows the step text for 1.5 seconds and zooms back to 60. It
 * finishes by setting the game state to E_GamePlay and sending CloseUpOver. Both zooms share
 * m_updateTime, which is reset between them.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloseUpManagerNew : MonoBehaviour
{
    Transform m_mainCamera;
    Camera m_closeUpCamera;
    GameObject m_sceneUI;
    Transform m_closeUpObject;

    float m_updateTime;
    bool m_isStartCloseUp;
    bool m_isEndCloseUp;

    public Transform m_testObject;

	void Start () 
    {
	
	}
	
    public void StartCloseUp(Transform closeUpObject)
    {
        // A null target does nothing, and no zoom starts.
        if (closeUpObject)
        {
            vp_GlobalEvent.Send(EventName.GIVEUPFIRE);

            m_closeUpObject = closeUpObject;
            m_mainCamera = GameObject.Find("Player").transform;
            transform.position = new Vector3(m_mainCamera.position.x, m_mainCamera.position.y + 2, m_mainCamera.position.z);
            m_closeUpCamera = transform.Find("Camera").GetComponent<Camera>();
            m_closeUpCamera.transform.LookAt(m_closeUpObject);
            //相机略微调整向上
            m_closeUpCamera.transform.Rotate(-4, 0, 0);

            //隐藏掉游戏UI
            m_sceneUI = GameObject.Find("sceneUI");
            m_sceneUI.SetActive(false);

            Time.timeScale = 0.8f;
            m_updateTime = 0;
            m_isStartCloseUp = true;
        }
    }

    private void CloseUpAction(int orginField, int targetField)
    {
        m_updateTime += Time.deltaTime;
        // Lerp clamps t to 1, so once 0.5 s has accumulated the field of view equals the target
        // exactly and the equality check passes. For example, 0.25 s into the zoom-in gives
        // Lerp(60, 15, 0.5) = 37.5.
        m_closeUpCamera.fieldOfView = Mathf.Lerp(orginField, targetField, m_updateTime/0.5f);
        if (m_closeUpCamera.fieldOfView == targetField)
        {
            // Reaching 15 ends the zoom-in; the text appears, and delayReturn starts the zoom-out
            // 1.5 s later.
            if (targetField == 15)
            {
                transform.Find("closeUpCanvas/closeUpText").GetComponent<Text>().text = GuideSystem.Instance().guideAction.actionUI.guide_word;
                transform.Find("closeUpCanvas/closeUpText").gameObject.SetActive(true);
                m_isStartCloseUp = false;
                Invoke("delayReturn", 1.5f);
            }
            // Reaching 60 ends the whole close-up and gives control back to play.
            if (targetField == 60)
            {
                PlayerDataManager.GetInstance().m_gameState = GameDefine.E_GameState.E_GamePlay;
                m_isEndCloseUp = false;
                FinishGuide();
            }
        }
    }

    private void delayReturn()
    {
        transform.Find("closeUpCanvas/closeUpText").gameObject.SetActive(false);
        // Reset so the zoom-out runs its own full half second.
        m_updateTime = 0;
        m_isEndCloseUp = true;
    }

    private void FinishGuide()
    {
        m_sceneUI.SetActive(true);
        // Restores the scene UI and makes the player crouch before CloseUpOver is sent.
        GameObject.Find("crouchButton").GetComponent<CrouchButtonPress>().playerCrouch();
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "CloseUpOver",string.Empty);
    }

    private void FixedUpdate()
    {
        // The two flags are never set together: the zoom-in clears its flag before delayReturn
        // sets the zoom-out flag.
        if(m_isStartCloseUp)
        {
            CloseUpAction(60, 15);
        }
        if (m_isEndCloseUp)
        {
            CloseUpAction(15, 60);
        }

    }
}

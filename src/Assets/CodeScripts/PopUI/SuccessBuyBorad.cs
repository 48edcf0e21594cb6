/*
 * Shows the purchase-success popup. On enable it pauses the game and stops the panel animation
 * when the current scene is PlayScene_, and otherwise it plays the animation. Closing the popup
 * sends guide events and, if SetIsShowDiamond(true) was called first, opens the big diamond view.
 */
using UnityEngine;

public class SuccessBuyBorad : MonoBehaviour
{
    private bool m_isShowDiamond;
    private Animation m_anim;

    void Awake()
    {
        m_anim = transform.Find("PanelBg").GetComponent<Animation>();
    }

    void OnEnable()
    {
        if (GlobalLevelData.Instance.m_curScene.Equals("PlayScene_"))
        {
            PauseGameManager.Instance().PauseGame();
            // GetComponent returns null when the panel has no Animation, hence the null checks.
            if (m_anim != null)
            {
                m_anim.enabled = false;
            }
        }
        else
        {
            if (m_anim != null)
            {
                m_anim.enabled = true;
            }
        }
    }

    void Start()
    {
        //引导交互入口
        vp_GlobalEvent<int>.Send("GUIDE_START", 40);

    }

    void Update()
    {

    }

    public void SetIsShowDiamond(bool isShow)
    {
        m_isShowDiamond = isShow;
    }

    /// <summary> 关闭弹窗 </summary>
    public void RemoveSelf()
    {
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
        //引导交互入口
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 33);
        //引导交互入口
        vp_GlobalEvent<int>.Send("GUIDE_START", 41);
        AudioMusicManager.PlayEffectByID("UI_button");
        if (m_isShowDiamond)
        {
            vp_GlobalEvent.Send(EventName.OPEN_BIG_DIAMOND);
        }
    }
}

/*
 * Drives a mode-selection menu. Awake finds the buttons under the "Mode" child by path and checks
 * for a missing UID, OnEnable wires the click handlers, and OnDisable removes them. Each Goto
 * handler shares one 0.3 second click lock, then checks save state (mode lock, UID, nickname)
 * before sending global events or swapping menus. Every frame, Update reports the end of the entry
 * animation to the guide once and refreshes the boss-challenge lock from a stored 24-hour
 * countdown. A missing UID starts an HTTP request whose callback stores the UID, grants items,
 * uploads statistics and then asks for a nickname.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
public class SelectModeUI : MonoBehaviour
{
    /// <summary>
    /// Cached transform; every Find path in Awake is resolved relative to it.
    /// </summary>
    Transform m_caechTrans;
    public float duration;
    Animation m_anim;
    Button m_sceneButton;
    Button m_BossCLGButton;
    Button m_pvpButton, m_pveButton;
    GameObject m_BossCLGMask;
    Text m_TimeOpen;
    Animation m_ani;
    /// <summary>
    /// Set in OnEnable and cleared in Update once the animation stops, so the guide is notified
    /// once per enable.
    /// </summary>
    bool m_isStartAni;
    void Update()
    {
        // If there is no Animation component, m_ani is null and this block never runs.
        if (m_isStartAni && m_ani != null && !m_ani.isPlaying)
        {
            m_isStartAni = false;
            GuideStateManager.Instance().isSelectModeOver = true;
            GuideSystem.NoShieldTouch();
            //选完模式出去
            if (GuideSystem.Instance().getSpecialType() == 19)
            {
                // NowGuideFinish is sent only for the guide special type checked just above.
                vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "NowGuideFinish", string.Empty);
            }
        }
        // Runs every frame, so the countdown text and the lock state stay current.
        UnlockPUNG();
    }
    void Awake()
    {
        m_ani = transform.GetComponent<Animation>();
        m_caechTrans = transform;
        // Each path must exist under this object, or Awake throws when GetComponent is called on
        // the null result of Find.
        m_sceneButton = m_caechTrans.Find("Mode/SceneButton").GetComponent<Button>();
        m_anim = GetComponent<Animation>();
        m_pvpButton = m_caechTrans.Find("Mode/PvpButton").GetComponent<Button>();
        m_pveButton = m_caechTrans.Find("Mode/PveButton").GetComponent<Button>();
         m_BossCLGButton = m_caechTrans.Find("Mode/BossChanllengeButton").GetComponent<Button>();
        m_BossCLGMask = m_caechTrans.Find("Mode/BossChanllengeButton/mask").gameObject;
        m_TimeOpen = m_caechTrans.Find("Mode/BossChanllengeButton/mask/Text").GetComponent<Text>();
        // Runs once per Awake, not on each enable.
        DetectUID();
    }

    /// <summary>
    /// One flag shared by all Goto handlers, so a click on any button blocks every button for 0.3
    /// seconds.
    /// </summary>
    private bool m_click;
    void OnEnable()
    {
        m_isStartAni = true;

        m_click = false;

        // These listeners are added here and removed in OnDisable, so re-enabling the menu does
        // not stack duplicate handlers.
        m_sceneButton.onClick.AddListener(GotoSceneMode);
        m_pvpButton.onClick.AddListener(GotoPVPMode);
        m_pveButton.onClick.AddListener(GotoPveAll);
        m_BossCLGButton.onClick.AddListener(GotoBossCLG);
    }

    void OnDisable()
    {

        m_sceneButton.onClick.RemoveAllListeners();
        m_pvpButton.onClick.RemoveAllListeners();
        m_pveButton.onClick.RemoveAllListeners();
        m_BossCLGButton.onClick.RemoveAllListeners();

    }
    /// <summary>
    /// 进入传奇模式
    /// </summary>
    public void GotoSceneMode()
    {
        if (m_click)
            return;

        m_click = true;

        // Releases the lock after 0.3 seconds; clicks before then return at the check above.
        TimerUtil.In(0.3f, () =>
        {
            m_click = false;
        });

        // Any LockState other than -1 lets the click through; with -1 the click does nothing past
        // the lock.
        if (SaveManager.Instance.ModeGroup[1].LockState != -1)
        {
            GuideSystem.ShieldTouch();
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "SceneButton");
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 2);
            vp_GlobalEvent<int>.Send("GUIDE_START", 1);

            AudioMusicManager.PlayEffectByID("UI_button");
            // Records adventure mode in GlobalLevelData, then broadcasts the menu animation for
            // it.
            GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
            vp_GlobalEvent<EN_MODETYPE>.Send(EventName.MAINUI_ANIM, EN_MODETYPE.E_Adventure);
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);
        }
    }

    /// <summary>
    /// 进入boss挑战
    /// </summary>
    public void GotoBossCLG()
    {
        if (m_click)
            return;

        m_click = true;

        TimerUtil.In(0.3f, () =>
        {
            m_click = false;
        });

        // Checks in order: UID, then nickname, then entry. With UID 0 this click only requests a
        // UID, so the player must click again to enter.
        if(SaveManager.Instance.GetUID() ==0)
        {
            GetUid();
        }else
        if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
        {
            //弹出注册账号名的界面
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NikeName, true);
        }
        else
        {
            AudioMusicManager.PlayEffectByID("UI_button");
            vp_GlobalEvent<EN_MODETYPE>.Send(EventName.MAINUI_ANIM, EN_MODETYPE.E_BossChallenge);
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);
        }
    }

    /// <summary>
    /// 进入pvp模式
    /// </summary>
    public void GotoPVPMode()
    {
        if (m_click)
            return;
        m_click = true;

        TimerUtil.In(0.3f, () =>
        {
            m_click = false;
        });

        // Only the mode entry depends on the lock; the guide event below is sent either way.
        if (SaveManager.Instance.ModeGroup[201].LockState != -1)
        {
            GlobalData.m_ExitToFrom = 1;
            AudioMusicManager.PlayEffectByID("UI_button");
            vp_GlobalEvent<EN_MODETYPE>.Send(EventName.MAINUI_ANIM, EN_MODETYPE.E_PvpAsyn);
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);
        }
        // Reports the PVP click to the guide whether or not the mode is locked.
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "PVPButton");
    }

    /// <summary>
    /// 进入所有pve选择模式
    /// </summary>
    public void GotoPveAll()
    {
        if (m_click)
            return;
        m_click = true;

        TimerUtil.In(0.3f, () =>
        {
            m_click = false;
        });
        if (SaveManager.Instance.GetUID() == 0)
        {
            GetUid();
        }
        else if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
        {
            //弹出注册账号名的界面
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NikeName, true);
        }
        else
        {
            AudioMusicManager.PlayEffectByID("UI_button");
            // Creates a fresh PveAll canvas on each successful click, hides the current menu and
            // makes the new canvas current.
            MainFunc.m_PveAllCanvas = MainSceneControl.Instance.InstantiatePveAll();
            MainFunc.m_currentMenu.SetActive(false);
            MainFunc.m_currentMenu = MainFunc.m_PveAllCanvas;
            if (!MainFunc.m_currentMenu.activeInHierarchy)
            {
                MainFunc.m_currentMenu.SetActive(true);
            }
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);
        }
    }

    /// <summary>
    /// 进入pve模式
    /// </summary>
    public void GotoPveMode()
    {
        if (m_click)
            return;
        m_click = true;

        TimerUtil.In(0.3f, () =>
        {
            m_click = false;
        });
        if (SaveManager.Instance.GetUID() == 0)
        {
            GetUid();
        }
        else if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
        {
            //弹出注册账号名的界面
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NikeName, true);
        }
        else
        {
            AudioMusicManager.PlayEffectByID("UI_button");
            vp_GlobalEvent<EN_MODETYPE>.Send(EventName.MAINUI_ANIM, EN_MODETYPE.E_Pve);
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);
        }
    }

    /// <summary>
    /// 播放进入动画
    /// </summary>
    public void PlayEnterAnimation()
    {
        // A null or destroyed Animation is false here, so nothing plays.
        if (m_anim)
        {
            m_anim.Play("SelectMode");
        }
    }

    /// <summary>
    /// 播放推出动画
    /// </summary>
    public void PlayExitAnimation(TweenCallback action = null)
    {
        if (m_anim)
        {
            m_anim.Play("SelectMode_tui");
        }
    }

    private void UnlockPUNG()
    {
        // Uses local time, matching the stored string written below.
        DateTime t = System.DateTime.Now;
        // When the save flag reports true, stores now plus 24 hours as the unlock time and writes
        // 1 to that flag.
        if (SaveManager.Instance.GetPUNGBattleCountTimeBool())
        {
            DateTime _t = t.AddHours(24);
            SaveManager.Instance.SavePUNGBattleCountTime(_t.ToString());
            SaveManager.Instance.SavePUNGBattleCountTimeBool(1);
        }
        // Editor and debug builds skip the countdown and keep the button open.
        if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor||Debug.isDebugBuild)
        {
            m_BossCLGMask.SetActive(false);
            m_BossCLGButton.enabled = true;
        }else
        {
            // Unlock time minus now; for example, unlock at 20:00:00 with now 17:30:15 gives
            // 2:29:45 in the text.
            TimeSpan span = SaveManager.Instance.GetPUNGBattleCountTime() - t;
            m_TimeOpen.text = string.Format("次日登录开放，倒计时{0}:{1}:{2}", span.Hours, span.Minutes, span.Seconds);
            // At or after the unlock time, the mask is hidden and the button accepts clicks.
            if(span.TotalMilliseconds <= 0)
            {
                m_BossCLGMask.SetActive(false);
                m_BossCLGButton.enabled = true;
            }else
            {
                m_BossCLGMask.SetActive(true);
                // A disabled Button component ignores clicks, and the mask shows the countdown.
                m_BossCLGButton.enabled = false;
            }
        }
    }


   

    private void GetUid()
    {
        uint cmd = 100000u;
        // Sends an empty GetUidReq through HttpUtility with ShowUid as the callback, so the reply
        // arrives after the click handler has returned.
        pvp.GetUidReq req = new pvp.GetUidReq();
        //大厅链接
        HttpUtility.Instance.HttpRequest(3,false, true,cmd, req, ShowUid);
    }
    void ShowUid(uint cmd, byte[] content)
    {
        // A null result is reported as error -2; otherwise a nonzero status is reported as that
        // status.
        var res = Network.PackCodec.Deserialize<pvp.GetUidRes>(content);
        if(res != null && res.status == 0)
        {
            // Writes the UID straight to the PlayerPrefs key "UID".
            PlayerPrefs.SetInt("UID", res.uid);
            NetWorkUtil.Log("" + res.uid);

            //领取注册账号奖励
            ItemManager.instance.SetItemNum(404, 3);
            // Sets the counts of two items by id as the registration reward.
            ItemManager.instance.SetItemNum(8012, 2);

            //上传统计信息
            CommitStatistics();
        }else
        {
            PopUiManager.GetInstance().ShowNetError(res == null?-2:res.status);
        }
    }

    //提交统计
    private void CommitStatistics()
    {
        // RegisterName is passed as the callback to run after the upload.
        NetUtil.Instance.UploadStatistics(RegisterName);
    }

    private void RegisterName()
    {
        // Prompts for a nickname only when none is saved.
        if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NikeName, true);
        }
    }

    /// <summary>
    /// 检测是否获取到了UID
    /// </summary>
    private void DetectUID()
    {
        // Only release player builds check; this if has no braces, so both conditions must hold
        // for the warning.
        if(Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor && !Debug.isDebugBuild)//编辑器下不提示
        if (SaveManager.Instance.GetUID() == 0 && Application.internetReachability == NetworkReachability.NotReachable)
        {
            // Warns that some modes stay closed while the player is offline without a UID.
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "断网情况下无法获取ID，部分模式无法进入，请在网络连接情况下登录一次", false, 0);
        }
    }
}
